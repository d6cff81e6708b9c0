/*
 * Copies the target's position and facing every LateUpdate, also in edit mode.
 */
using UnityEngine;
[ExecuteInEditMode]
public class FixToTarget : MonoBehaviour {
	public Transform target;
	// Use this for initialization
	void Start () {
	
	}
	
	void LateUpdate () {
		transform.position=target.position;
		transform.forward=target.forward;
	}
}
