/*
 * Cycles an image through tip sprites, starting from a random index and fading each new sprite in
 * from transparent, then rescheduling itself every changetime seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ChangeTips : MonoBehaviour {

	public string[] strs;
	public int nowIndex;

	public Image tipsImage;
	public Sprite[] tipsSprite;

	// Use this for initialization
	void Start () {
		nowIndex = Random.Range (0, strs.Length);
		Change ();
	}
	public float changetime = 2;


	void Change () {
		// The index is advanced before display and wraps to 0 past the last sprite, so the random
		// start itself is never the first sprite shown.
		nowIndex++;
		if (nowIndex >= tipsSprite.Length) {
			nowIndex = 0;
		}
		tipsImage.sprite = tipsSprite [nowIndex];
		Invoke ("Change", changetime);
		tipsImage.color=new Color (tipsImage.color.r,tipsImage.color.g,tipsImage.color.b,0);
		tipsImage.DOFade (1, 0.5f);
	}
}
