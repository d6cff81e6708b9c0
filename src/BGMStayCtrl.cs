/*
 * After a short delay, starts the configured playlist whenever the playlist controller is stopped
 * or is playing a different playlist, so matching scenes keep their music running.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class BGMStayCtrl : MonoBehaviour {

	public string MusicName = "Cover";
	// Use this for initialization
	void Start () {
		Invoke ("PlayBGM", 0.1f);
	}
	
	void PlayBGM () {
		if (MasterAudio.OnlyPlaylistController.PlaylistState != PlaylistController.PlaylistStates.Playing) {
			MasterAudio.StartPlaylist (MusicName);
		}
		if (MasterAudio.OnlyPlaylistController.PlaylistName != MusicName) {
			MasterAudio.StartPlaylist (MusicName);
		}
	}
}
