/*
 * Holds a Loading reference and a car RectTransform; Start and Update do nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class LoadingAnimate : MonoBehaviour {
	public Loading loading;
	public RectTransform car;
	void Start () {
	
	}
	

	void Update () {
	
	}
}
