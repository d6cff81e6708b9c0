/*
 * Checks that a Tip pauses the game through TimeManager until a mouse click that comes after its
 * first second. Also checks that the remove-ad button shows while all three ad flags are on, opens
 * its panel, and hides once any flag is off.
 */
using UnityEngine;
using Xunit;

public class PauseAndAdsTests : World
{
    [Fact]
    public void TipPausesUntilAClickAfterASecond()
    {
        Tip tip = Make<Tip>("Tip");
        Play(0.05f);
        Assert.Equal(0f, TimeManager.scale);
        Play(1.1f);
        Host.PressMouseButton(0);
        Play(0.05f);
        Assert.True(tip == null);
        Assert.Equal(1f, TimeManager.scale);
    }

    [Fact]
    public void ClickInTheTipsFirstSecondDoesNothing()
    {
        Tip tip = Make<Tip>("Tip");
        // A click 0.5 s in is ignored; with no later click, the tip and the pause remain 1.05 s
        // after.
        Play(0.5f);
        Host.PressMouseButton(0);
        Play(0.05f);
        Play(1f);
        Assert.True(tip != null);
        Assert.Equal(0f, TimeManager.scale);
    }

    [Fact]
    public void RemoveAdButtonShowsWhileAdsAreOnAndOpensThePanel()
    {
        PurchaseRemoveAd button = Make<PurchaseRemoveAd>("RemoveAd");
        Play(0.05f);
        Assert.True(button.gameObject.activeSelf);
        button.OnRemovePanelOpen();
        Assert.NotNull(GameObject.Find("RemoveAdPanel(Clone)"));
    }

    [Theory]
    [InlineData(false, true, true)]
    [InlineData(true, false, true)]
    [InlineData(true, true, false)]
    public void PaidAdHidesTheButtonOnSetButtonState(bool interstitial, bool banner, bool house)
    {
        PurchaseRemoveAd button = Make<PurchaseRemoveAd>("RemoveAd");
        Play(0.05f);
        SDKManager sdk = SDKManager.Instance();
        // SDKManager is one shared instance, so the finally block restores the flags for later
        // tests.
        try
        {
            sdk.isAdmobInterstitialOpen = interstitial;
            sdk.isAdmobBannerOpen = banner;
            sdk.isHouseadOpen = house;
            NotificationCenter.DefaultCenter.PostNotification(button, "SetButtonState");
            Assert.False(button.gameObject.activeSelf);
        }
        finally
        {
            sdk.isAdmobInterstitialOpen = sdk.isAdmobBannerOpen = sdk.isHouseadOpen = true;
        }
    }
}
