/*
 * Keeps the level's mission counters, and each CarParkGameRule's Awake makes it the instance
 * reached through the static single field.
 */
using UnityEngine;

[System.Serializable]
public class IngameMission {
	public int parkFailTimes;
}

public class CarParkGameRule : MonoBehaviour {
	public static CarParkGameRule single;
	public IngameMission ingameMission = new IngameMission ();

	void Awake () {
		single = this;
	}
}
