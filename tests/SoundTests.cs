/*
 * Checks SoundSetting's static sound and music helpers against MasterAudio's playlist controller
 * and PersistentAudioSettings. The cases are the sound and music toggles, named one-shot sounds,
 * delayed music with and without the time scale, pause, resume and stop, and BGMStayCtrl switching
 * to the Cover playlist.
 */
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SoundTests : World
{
    [Theory]
    [InlineData(0f, 1f)]
    [InlineData(1f, 0f)]
    public void TogglesStartFromSavedVolumesAndSave(float mixer, float music)
    {
        PersistentAudioSettings.MixerVolume = mixer;
        PersistentAudioSettings.MusicVolume = music;
        SoundSetting setting = Make<SoundSetting>("Settings");
        setting.sound = Make<Toggle>("Sound");
        setting.music = Make<Toggle>("Music");
        Play(0.05f);
        // A toggle starts on when its saved volume is non-zero, and switching it saves the
        // opposite volume, 1 or 0.
        Assert.Equal(mixer != 0, setting.sound.isOn);
        Assert.Equal(music != 0, setting.music.isOn);
        setting.OnSound(mixer == 0);
        setting.OnMusic(music == 0);
        Assert.Equal(1 - mixer, PersistentAudioSettings.MixerVolume);
        Assert.Equal(1 - music, PersistentAudioSettings.MusicVolume);
    }

    [Fact]
    public void PlaysAndStopsSoundsAndEmptyNamePlaysNothing()
    {
        // PlaySoundWithReturn gives back the playing AudioSource with the requested pitch, 1.5
        // here.
        AudioSource horn = SoundSetting.PlaySoundWithReturn("Horn", 1.5f);
        Assert.True(horn.isPlaying);
        Assert.Equal(1.5f, horn.pitch);
        SoundSetting.StopSound("Horn");
        Assert.False(horn.isPlaying);
        SoundSetting.PlaySound("Beep");
        Assert.True(GameObject.Find("Beep").GetComponent<AudioSource>().isPlaying);
        // Null or empty names play nothing and return null; empty names in PlaySound and StopSound
        // leave no object behind.
        Assert.Null(SoundSetting.PlaySoundWithReturn(""));
        Assert.Null(SoundSetting.PlaySoundWithReturn(null));
        SoundSetting.PlaySound("");
        SoundSetting.StopSound("");
        Assert.Null(GameObject.Find(""));
    }

    /// <summary>
    /// A delay of 0 or less plays at once, while 0.5 s waits. With ignoreTimeScale the delay runs
    /// even at time scale 0 and the music starts within 0.6 s. Without it, at scale 0, the music
    /// never starts.
    /// </summary>
    [Theory]
    [InlineData(0f, true, 1f, true, true)]
    [InlineData(-1f, true, 1f, true, true)]
    [InlineData(0.5f, true, 0f, false, true)]
    [InlineData(0.5f, false, 0f, false, false)]
    public void PlayMusicAfterItsDelay(float delay, bool ignoreTimeScale, float timeScale, bool atOnce, bool later)
    {
        Time.timeScale = timeScale;
        SoundSetting.PlayMusic("Game", delay, ignoreTimeScale);
        PlaylistController playlist = MasterAudio.OnlyPlaylistController;
        Assert.Equal(atOnce, playlist.PlaylistState == PlaylistController.PlaylistStates.Playing);
        Play(0.6f);
        Assert.Equal(later, playlist.PlaylistState == PlaylistController.PlaylistStates.Playing && playlist.PlaylistName == "Game");
    }

    [Fact]
    public void PausesResumesSwitchesAndStopsMusic()
    {
        PlaylistController playlist = MasterAudio.OnlyPlaylistController;
        SoundSetting.PlayMusic("Menu", 0);
        SoundSetting.PauseMusic();
        Assert.Equal(PlaylistController.PlaylistStates.Paused, playlist.PlaylistState);
        SoundSetting.ResumeMusic();
        Assert.Equal(PlaylistController.PlaylistStates.Playing, playlist.PlaylistState);
        SoundSetting.PlayMusic("Game", 0);
        Assert.Equal("Game", playlist.PlaylistName);
        SoundSetting.StopMusic();
        Assert.Equal(PlaylistController.PlaylistStates.Stopped, playlist.PlaylistState);
    }

    /// <summary>
    /// BGMStayCtrl leaves the playlist alone for 0.05 s. Within the next 0.1 s it plays Cover,
    /// whether the playlist was stopped, playing something else or paused on Cover.
    /// </summary>
    [Theory]
    [InlineData("", PlaylistController.PlaylistStates.Stopped)]
    [InlineData("Menu", PlaylistController.PlaylistStates.Playing)]
    [InlineData("Cover", PlaylistController.PlaylistStates.Paused)]
    public void BackgroundMusicPlaysCoverAfterATenth(string before, PlaylistController.PlaylistStates state)
    {
        PlaylistController playlist = MasterAudio.OnlyPlaylistController;
        playlist.PlaylistName = before;
        playlist.PlaylistState = state;
        Make<BGMStayCtrl>("BGM");
        Play(0.05f);
        Assert.Equal((before, state), (playlist.PlaylistName, playlist.PlaylistState));
        Play(0.1f);
        Assert.Equal(("Cover", PlaylistController.PlaylistStates.Playing), (playlist.PlaylistName, playlist.PlaylistState));
    }
}
