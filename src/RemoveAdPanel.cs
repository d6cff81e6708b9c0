/*
 * Opens the panel by instantiating the prefab loaded from Resources under "RemoveAdPanel".
 */
using UnityEngine;

public class RemoveAdPanel : MonoBehaviour {
	public static void OpenWindow () {
		Instantiate (Resources.Load ("RemoveAdPanel"));
	}
}
