// Stand-in for Master Audio (DarkTonic.MasterAudio), written from its callers: sound groups as AudioSources, one playlist controller, no sound output.
using System.Collections.Generic;
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    public class SoundGroupVariation : MonoBehaviour
    {
    }

    public class PlaySoundResult
    {
        public SoundGroupVariation ActingVariation;
    }

    public class PlaylistController : MonoBehaviour
    {
        public enum PlaylistStates { Stopped, Playing, Paused }

        public string PlaylistName = string.Empty;
        public PlaylistStates PlaylistState = PlaylistStates.Stopped;
    }

    public static class MasterAudio
    {
        static readonly Dictionary<string, SoundGroupVariation> groups = new Dictionary<string, SoundGroupVariation>();
        static PlaylistController playlistController;

        /// <summary>
        /// Any unknown group name gets a new object with a clipless AudioSource, so PlaySound
        /// always succeeds and plays nothing. Master Audio plays only sound groups set up under its
        /// scene object.
        /// </summary>
        static SoundGroupVariation Group(string sType)
        {
            if (!groups.TryGetValue(sType, out SoundGroupVariation variation) || variation == null)
            {
                var go = new GameObject(sType);
                Object.DontDestroyOnLoad(go);
                go.AddComponent<AudioSource>();
                groups[sType] = variation = go.AddComponent<SoundGroupVariation>();
            }
            return variation;
        }

        public static PlaySoundResult PlaySound(string sType, float pitch = 1f)
        {
            SoundGroupVariation variation = Group(sType);
            AudioSource source = variation.GetComponent<AudioSource>();
            source.pitch = pitch;
            source.Play();
            return new PlaySoundResult { ActingVariation = variation };
        }

        public static void StopAllOfSound(string sType)
        {
            if (groups.TryGetValue(sType, out SoundGroupVariation variation) && variation != null)
            {
                variation.GetComponent<AudioSource>().Stop();
            }
        }

        public static PlaylistController OnlyPlaylistController
        {
            get
            {
                if (playlistController == null)
                {
                    var go = new GameObject("PlaylistController");
                    Object.DontDestroyOnLoad(go);
                    playlistController = go.AddComponent<PlaylistController>();
                }
                return playlistController;
            }
        }

        public static void StartPlaylist(string playlistName)
        {
            OnlyPlaylistController.PlaylistName = playlistName;
            OnlyPlaylistController.PlaylistState = PlaylistController.PlaylistStates.Playing;
        }

        public static void PauseAllPlaylists()
        {
            if (OnlyPlaylistController.PlaylistState == PlaylistController.PlaylistStates.Playing)
            {
                OnlyPlaylistController.PlaylistState = PlaylistController.PlaylistStates.Paused;
            }
        }

        public static void ResumeAllPlaylists()
        {
            if (OnlyPlaylistController.PlaylistState == PlaylistController.PlaylistStates.Paused)
            {
                OnlyPlaylistController.PlaylistState = PlaylistController.PlaylistStates.Playing;
            }
        }

        public static void StopAllPlaylists() { OnlyPlaylistController.PlaylistState = PlaylistController.PlaylistStates.Stopped; }
    }

    public static class PersistentAudioSettings
    {
        public static float? MixerVolume { get { return Read("MA_MixerVolume"); } set { PlayerPrefs.SetFloat("MA_MixerVolume", value.Value); } }

        public static float? MusicVolume { get { return Read("MA_MusicVolume"); } set { PlayerPrefs.SetFloat("MA_MusicVolume", value.Value); } }

        static float? Read(string key) { return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetFloat(key) : (float?)null; }
    }
}
