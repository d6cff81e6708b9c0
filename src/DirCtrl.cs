/*
 * Switches a dpad axis between forward (multiplier 1) and reverse (-1), showing dButton in forward
 * and rButton in reverse. Start selects forward.
 */
using UnityEngine;
using CnControls;
public class DirCtrl : MonoBehaviour {

	public DpadAxis button;
	public TwoStateButton dButton;
	public TwoStateButton rButton;
	void Start () {
		OnUp();
	}
	public void OnUp()
	{
		button.AxisMultiplier = 1;
		rButton.gameObject.SetActive(false);
		dButton.gameObject.SetActive(true);
	}
	public void OnDown()
	{
		rButton.gameObject.SetActive(true);
		dButton.gameObject.SetActive(false);
		button.AxisMultiplier = -1;
	}
}
