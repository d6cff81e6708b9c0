/*
 * Sets a UI Image's fill amount, which ParkArea feeds with 0-to-1 progress.
 */
using UnityEngine;
using UnityEngine.UI;

public class ParkInfo : MonoBehaviour {
	public Image bar;
	void Start () {
	
	}
	public void SetBar(float t)
	{
		bar.fillAmount = t;

		}
}
