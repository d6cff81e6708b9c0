/*
 * Decides when a car is parked. The center trigger must hold a ParkCube, all four side triggers
 * must be empty, horizontal speed must be under 0.1 and, with needDir, the facing must be within
 * 45 degrees. While this holds, time grows and a progress bar shows. After completeTime seconds
 * the class sends ParkOK to this object and posts ParkCompleteSendMessge once.
 */
using UnityEngine;
public class ParkArea : MonoBehaviour {

	public ParkTriger[] Sides;
	public ParkTriger center;
	public float angle;
	public float time;
	public float progress;
	public bool succeed;
	public GameObject parkinfo;
	public bool needDir;
	public float completeTime = 2f;
	float targetSpeed;
	public ParkInfo bar;
	public string ParkCompleteSendMessge = "ParkComplete";
	void Start () {
	
	}
	public void SendParkOK()
	{
		this.gameObject.SendMessage("ParkOK",center.target.gameObject,SendMessageOptions.DontRequireReceiver);
	}
	// Update is called once per frame
	void Update () {
		if (succeed)
						return;
		if (center.hitCount>0&& !succeed) {
			// The target's parent needs a Rigidbody. Zeroing y keeps vertical motion out of the
			// speed.
			var vv = center.target.parent.GetComponent<Rigidbody>().velocity;
			vv.y = 0;
			targetSpeed=vv.magnitude;

			if (Sides[0].hitCount == 0 && Sides[1].hitCount == 0 && Sides[2].hitCount == 0 &&
								Sides[3].hitCount == 0 && center.hitCount > 0 &&targetSpeed<0.1f) {
										if (needDir) {
												angle = Vector3.Angle (transform.forward, center.target.forward);
												// Returning here leaves time untouched, so a
												// misaligned stop pauses the count instead of
												// resetting it.
												if (angle > 45)
														return;
										}
					if(!bar)
						bar = Instantiate(parkinfo).GetComponent<ParkInfo>();
												time += Time.deltaTime;
												if (time >= completeTime) {
														time = completeTime;
														succeed = true;
							if(bar)
							Destroy(bar.gameObject);
														SendParkOK ();
														NotificationCenter.DefaultCenter.PostNotification(this,ParkCompleteSendMessge);
												}
						// progress is updated after this line, so the bar shows the previous
						// frame's value. For example, time 1 with completeTime 2 gives 0.5.
						bar.SetBar(progress);
										}
										else {
												// Any side contact or movement resets the count to
												// zero.
												time = 0;
										}
										progress = time/completeTime;
				} else {
						// With the center empty, the bar is removed but time keeps its value.
						if(bar)
							Destroy (bar.gameObject);
				}

	}
}
