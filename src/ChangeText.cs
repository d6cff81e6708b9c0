/*
 * Cycles a UI Text through strs, starting near a random entry and advancing every changetime
 * seconds, with each new entry fading in from transparent over half a second.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class ChangeText : MonoBehaviour {
	public string[] strs;
	public int nowIndex;
	public float changetime=2;
	void Start () {
		nowIndex=Random.Range(0,strs.Length);
		Change();
	}
	
	void Change () {
		// The index goes up before the text is shown, so Start displays the entry after the random
		// pick and wraps to 0 past the end.
		nowIndex++;
		if (nowIndex >= strs.Length) {
			nowIndex = 0;		
				}
		GetComponent<Text>().text=strs[nowIndex];
		Invoke("Change",changetime);
		GetComponent<Text>().color=new Color(GetComponent<Text>().color.r,GetComponent<Text>().color.g,GetComponent<Text>().color.b,0);
		GetComponent<Text>().DOFade(1,0.5f);
	}
}
