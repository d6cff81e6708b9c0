/*
 * Binds the music and sound toggles to MasterAudio's persistent volumes, setting each to 0 or 1.
 * Static helpers play, stop and return sounds, and start, pause, resume or stop playlists. Start
 * turns a toggle off when its saved volume is exactly zero.
 */
using UnityEngine;
using UnityEngine.UI;
using DarkTonic.MasterAudio;
using DG.Tweening;
public class SoundSetting : MonoBehaviour {
	public Toggle music;
	public Toggle sound;
	void Start () {
		// Only exactly zero counts as off; any other saved volume leaves the toggle as it was set
		// in the scene.
		if (PersistentAudioSettings.MixerVolume == 0f) {
			sound.isOn=false;
				}
	if (PersistentAudioSettings.MusicVolume == 0f) {
						music.isOn = false;
				}
	}
	public void OnSound(bool ison)
	{
        if(ison)
		PersistentAudioSettings.MixerVolume = 1.0f;
        else
        PersistentAudioSettings.MixerVolume = 0.0f;

    }
    public void OnMusic(bool ison)
    {
        if (ison)
            PersistentAudioSettings.MusicVolume = 1.0f;
        else
            PersistentAudioSettings.MusicVolume = 0.0f;

    }

    /// <summary>
    /// 播放一个音效
    /// </summary>
    public static void PlaySound(string sType){
        // A null or empty name is ignored without a call.
        if(!string.IsNullOrEmpty(sType)){
            MasterAudio.PlaySound(sType);
        }
    }

    /// <summary>
    /// 播放一个音效，并返回AudioSource
    /// </summary>
    public static AudioSource PlaySoundWithReturn(string sType, float pitch = 1)
    {
        AudioSource result = null;

        if (!string.IsNullOrEmpty(sType))
        {
            PlaySoundResult soundResult = MasterAudio.PlaySound(sType, pitch);
            // Returns null when MasterAudio gives no result or no acting variation; otherwise
            // returns that variation's AudioSource.
            if(soundResult != null && soundResult.ActingVariation != null)
            {
                result = soundResult.ActingVariation.GetComponent<AudioSource>();
            }
            else
            {
                result = null;
            }                       
        }
        else
        {
            result = null;
        }

        return result;
    }

    /// <summary>
    /// 停止一个音效
    /// </summary>
    public static void StopSound(string sType){
        if(!string.IsNullOrEmpty(sType)){
            MasterAudio.StopAllOfSound(sType);
        }
    }

    /// <summary>
    /// 播放音乐
    /// </summary>
    public static void PlayMusic(string playlistName, float delayTime = 0.5f, bool ignoreTimeScale = true)
    {
        if(!string.IsNullOrEmpty(playlistName))
        {
            // A delay of zero or less starts the playlist at once. The default waits half a second
            // on a DOTween timer that ignores time scale, so it still fires while the game is
            // paused.
            if (delayTime <= 0)
            {
                StartPlaylist(playlistName);
            }
            else
            {
                DOVirtual.DelayedCall(delayTime, () =>
                 {
                     StartPlaylist(playlistName);
                 }, ignoreTimeScale);
            }
        }
    }

    private static void StartPlaylist(string playlistName)
    {
        // This starts the playlist when nothing is playing or when a different playlist is
        // current. When the same playlist is already playing, neither branch runs and the track is
        // not restarted.
        if (MasterAudio.OnlyPlaylistController.PlaylistState != PlaylistController.PlaylistStates.Playing)
        {
            MasterAudio.StartPlaylist(playlistName);
        }

        if (MasterAudio.OnlyPlaylistController.PlaylistName != playlistName)
        {
            MasterAudio.StartPlaylist(playlistName);
        }
    }

    /// <summary>
    /// 暂停音乐
    /// </summary>
    public static void PauseMusic()
    {
        // Pause and resume act on every playlist, not on a named one.
        MasterAudio.PauseAllPlaylists();
    }

    /// <summary>
    /// 继续播放音乐
    /// </summary>
    public static void ResumeMusic()
    {
        MasterAudio.ResumeAllPlaylists();
    }

    public static void StopMusic()
    {
        MasterAudio.StopAllPlaylists();
    }
}
