/*
 * Shows player life as a row of cell images and a countdown to the next life. Each frame FreshTime
 * reads the stored life count and moves the number of visible cells one step toward it, so a
 * larger change animates over several frames. The countdown shows only while gamePP is below maxPP
 * and reads "00:00" otherwise. Each cell change posts a CheckBuyState notification, and the OnBuy
 * notification opens a purchase canvas.
 */
using UnityEngine;
using UnityEngine.UI;

using System;
using DG.Tweening;
public class LifeSlider : MonoBehaviour {
	public Image[] cells;
	public Text timeText;
	int oldLifeNumber;

	Image nowCell;

	bool changePesent = true;
	public void Start () {
		NotificationCenter.DefaultCenter.AddObserver (this, "OnBuy");
		PPAdder.GetSington ();

		// A stored purchase flag grants 10 lives every time this component starts.
		if (PlayerPrefs.GetInt ("RealMoneyBuyPP") == 1) {
			PPAdder.GetSington ().AddPlayerLife (10);
		}
	}

	void Update () {
		FreshTime ();
	}

	public void FreshTime () {

		SetPesent (PlayerPrefs.GetInt ("playerLife"));

		if (Main.Sington ().GetUserData ().gamePP < Main.Sington ().GetUserData ().maxPP) {
			SetTime (timeText, PPAdder.GetSington ().nowLifeWaitTime);
		} else {
			timeText.text = "00:00";
		}
	}

	public void OnBuy () {
		Instantiate (Resources.Load ("PPAddCanvas"));
	}

	/// <summary>
	/// Counts enabled cells and adds or removes exactly one, e.g. 3 enabled with a target of 5
	/// needs two frames.
	/// </summary>
	public void SetPesent (int pecent) {
		oldLifeNumber = 0;
		for (int i = 0; i < cells.Length; i++) {
			if (cells [i].enabled) {
				oldLifeNumber++;
			}
		}
		if (oldLifeNumber < pecent) {

			AddLife (1);
		} else if (oldLifeNumber > pecent) {

			AddLife (-1);
		}

	}

	public void AddLife (int Add) {
		for (int i = 0; i < cells.Length; i++) {
			if (Add == 1) {
				if (!cells [i].enabled) {

					cells [i].enabled = true;
					cells [i].transform.DOScale(new Vector3 (1f, 1f, 1f), 1f);
					NotificationCenter.DefaultCenter.PostNotification (this, "CheckBuyState");
					break;

				}
			} else if (Add == -1) {

				// Removal takes the last cell if it is enabled, otherwise the cell just before the
				// first disabled one.
				if (cells [cells.Length - 1].enabled) {
					cells [cells.Length - 1].transform.DOScale(new Vector3 (0f, 0f, 0f), 1f);
					cells [cells.Length - 1].enabled = false;
					NotificationCenter.DefaultCenter.PostNotification (this, "CheckBuyState");
					break;
				} else {

					if (!cells [i].enabled) {
						if (i - 1 >= 0) {
							cells [i - 1].transform.DOScale(new Vector3 (0f, 0f, 0f), 1f);
							cells [i - 1].enabled = false;
							NotificationCenter.DefaultCenter.PostNotification (this, "CheckBuyState");
							break;
						}


					}

				}

			}
		}
	}

	void SetTime (Text text, float time) {

		// Under an hour shows mm:ss, e.g. 125 seconds gives 02:05; longer times show hh:mm:ss.
		if (time < 3600) {
			int min = (int)(time / 60);
			int sec = (int)(time - min * 60);

			text.text = min.ToString ("00") + ":" + sec.ToString ("00");
		} else {
			System.TimeSpan t = TimeSpan.FromSeconds (time);

			text.text = string.Format ("{0:D2}:{1:D2}:{2:D2}",
				t.Hours,
				t.Minutes,
				t.Seconds);
		}
	}


}
