/*
 * Pulses this object's material color between its start color and half-white every 0.8 seconds
 * with sine easing, and draws a red sphere of radius 5 in the Scene view.
 */
using UnityEngine;
using DG.Tweening;
public class Pai : MonoBehaviour {
	private static bool show = true;

	void Start () {
		mat = GetComponent<Renderer>().material;
		mat.DOColor(Color.white * 0.5f,0.8f).SetLoops(-1,LoopType.Yoyo).SetEase(Ease.InOutSine);
	}

	void Update () {

	}
	public Material mat;

	void OnDrawGizmos () {
		if (show) {
			Gizmos.color = Color.red;
			Gizmos.DrawSphere(transform.position, 5);
		}
	}
}
