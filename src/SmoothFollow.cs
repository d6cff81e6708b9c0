/*
 * Each LateUpdate, turns the object to the target's rotation plus angleOffset, then places it
 * distance units behind the target along that new forward, so the rotation must be set first.
 */
using UnityEngine;

[System.Serializable]
public class FollowData {
	public string name;
	public Vector3 angleOffset;
	public float distance = 10;
}

public class SmoothFollow : MonoBehaviour {
	public Transform target;
	public FollowData nowFollowData = new FollowData ();

	void LateUpdate () {
		if (!target)
			return;
		transform.rotation = target.rotation * Quaternion.Euler (nowFollowData.angleOffset);
		transform.position = target.position - transform.forward * nowFollowData.distance;
	}
}
