/*
 * Each frame, while the follow camera's current follow data is named "CarBack", sets the yaw of
 * its angle offset to -45 when useAngel is on and to 0 when it is off. The x and z angles are
 * kept.
 */
using UnityEngine;

public class CarBackCameraDeal : MonoBehaviour {
	SmoothFollow followcamera;
	public bool useAngel;
	// Use this for initialization
	void Start () {
		// SmoothFollow must sit on the same GameObject, because Update reads it without a null
		// check.
		followcamera=this.GetComponent<SmoothFollow>();
	}
	
	// Update is called once per frame
	void Update () {

		if (useAngel) {
						if (followcamera.nowFollowData.name == "CarBack") {
								followcamera.nowFollowData.angleOffset = new Vector3 (followcamera.nowFollowData.angleOffset.x, -45, followcamera.nowFollowData.angleOffset.z);
						}
				} else {
			if (followcamera.nowFollowData.name == "CarBack") {
				followcamera.nowFollowData.angleOffset = new Vector3 (followcamera.nowFollowData.angleOffset.x, 0, followcamera.nowFollowData.angleOffset.z);
			}
				}
	}
}
