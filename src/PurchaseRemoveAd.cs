/*
 * Shows this object only while SDKManager reports the interstitial, banner and house ads all
 * enabled. It rechecks on Start and on the "SetButtonState" notification, and its button opens the
 * remove-ad window.
 */
using UnityEngine;
using UnityEngine.UI;

public class PurchaseRemoveAd : MonoBehaviour {

	// Use this for initialization
	void Start () {
        NotificationCenter.DefaultCenter.AddObserver(this, "SetButtonState");
        SetButtonState();
	}
	
    public void SetButtonState()
    {
        gameObject.SetActive(CheckState());
        Debug.Log("CHECK STATE");
    }
    
	bool CheckState () {
	    // The first disabled flag sets result to false and skips the later checks, so the result
	    // is the AND of all three flags.
	    bool result = true;
        if(result && !SDKManager.Instance().isAdmobInterstitialOpen)
        {
            result = false;
        }
        if(result && !SDKManager.Instance().isAdmobBannerOpen)
        {
            result = false;
        }
        if(result && !SDKManager.Instance().isHouseadOpen)
        {
            result = false;
        }
        return result;
	}

    public void OnRemovePanelOpen(){
        RemoveAdPanel.OpenWindow();
    }
}
