// Stand-in for the ad SDK's SDKManager, written from its callers: no ad service; every ad stays on (unpaid) unless a test's own call turns one off.
public class SDKManager
{
    static SDKManager instance;

    public bool isAdmobInterstitialOpen = true;
    public bool isAdmobBannerOpen = true;
    public bool isHouseadOpen = true;

    public static SDKManager Instance()
    {
        if (instance == null)
        {
            instance = new SDKManager();
        }
        return instance;
    }
}
