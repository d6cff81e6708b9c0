/*
 * Sets TimeManager.scale to 0 while shown. After one second, a click destroys the tip and sets the
 * scale back to 1.
 */
using UnityEngine;
using DG.Tweening;
public class Tip : MonoBehaviour {
	public bool readOver;
	void Start () {
		DOVirtual.DelayedCall(1,ReadOver);
		TimeManager.scale	=	0;
	}
	void ReadOver()
	{
		readOver	=	true;
	}
	
	void Update () {
		// readOver blocks clicks during the first second, so an early tap can't close the tip at
		// once.
		if (readOver && Input.GetMouseButtonDown(0)) {
			Destroy(gameObject);
			TimeManager.scale	=	1;
			}
	}
}
