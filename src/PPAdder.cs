/*
 * Refills player life points over time. One object, made on first GetSington and kept across scene
 * loads, counts nowLifeWaitTime down while gamePP is below maxPP, adds a point at zero and
 * restarts from lifeWaitTime. gamePP is copied to PlayerPrefs "playerLife" on each frame.
 */
using UnityEngine;
using GameDataEditor;

public class PPAdder : MonoBehaviour {
	public float lifeWaitTime = 600;
	public float nowLifeWaitTime = 600;
	private static PPAdder ppAdderSington;

	public static PPAdder GetSington () {
		if (ppAdderSington == null) {
			GameObject adderObj = new GameObject ();
			adderObj.name = "PPAdder";
			DontDestroyOnLoad (adderObj);
			ppAdderSington = adderObj.AddComponent<PPAdder> ();
		}
		return ppAdderSington;
	}

	void Update () {
		GDEUserDataData userData = Main.Sington ().GetUserData ();
		if (userData.gamePP < userData.maxPP) {
			// Uses scaled time, so at the default 600 one point comes per 600 game seconds while
			// below the cap.
			nowLifeWaitTime -= Time.deltaTime;
			if (nowLifeWaitTime <= 0) {
				nowLifeWaitTime = lifeWaitTime;
				AddPlayerLife (1);
				return;
			}
		}
		PlayerPrefs.SetInt ("playerLife", userData.gamePP);
	}

	public void AddPlayerLife (int count) {
		GDEUserDataData userData = Main.Sington ().GetUserData ();
		userData.gamePP += count;
		PlayerPrefs.SetInt ("playerLife", userData.gamePP);
	}
}
