/*
 * Places a kinematic rigidbody at a saved local pose with its centre of mass at a marker, then
 * half a second later re-parents it to its root's parent, keeping world position.
 */
using UnityEngine;

public class Trailer : MonoBehaviour {

	// Use this for initialization
	public Transform center;
	public Vector3 pos;
	public Vector3 angle;
	void Start () {
		GetComponent<Rigidbody> ().centerOfMass = center.localPosition;
		GetComponent<Rigidbody> ().isKinematic = true;
		transform.localPosition = pos;
		transform.localEulerAngles = angle;
		Invoke ("Init", 0.5f);
	}
	void Init () {
		transform.SetParent (transform.root.parent,true);

	}
	public void Connect () {
		
	}
	[ContextMenu ("SaveData")]
	void SaveData () {
		pos = transform.localPosition;
		angle = transform.localEulerAngles;
	}
}
