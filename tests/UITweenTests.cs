/*
 * Runs UITween through show, hide, loops, delays, eases and name-based static calls, checking one
 * value per tween type. Tween gives every channel one scale, show from 0.2 to 1 and hide to 0.4,
 * and Read maps each type onto it, so one set of expected numbers serves all types. At advances
 * the frame clock and compares to three decimals. The numbers fit a linear half-second tween, e.g.
 * 0.2 + 0.8 × 0.25/0.5 = 0.6.
 */
using DG.Tweening;
using milaTor.Widget;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using T = milaTor.Widget.UITween.UITweenType;

public class UITweenTests : World
{
    UITween u;

    static UITween Tween(T type, string name = "a")
    {
        var g = new GameObject(name);
        g.AddComponent<Image>();
        g.AddComponent<CanvasGroup>();
        var u = g.AddComponent<UITween>();
        u.tweenType = type;
        u.tweenName = name;
        // The gradient runs from black to red, so its red component equals the gradient position,
        // e.g. 0.2 gives r = 0.2.
        u.colorGradient.SetKeys(new[] { new GradientColorKey(default, 0), new GradientColorKey(Color.red, 1) }, new[] { new GradientAlphaKey(1, 0) });
        u.showStartSize = u.showStartPosition = u.showStartScale = Vector3.one * 0.2f;
        u.showTargetSize = u.showTargetPosition = u.showTargetScale = Vector3.one;
        u.hideSize = u.hidePosition = u.hideScale = Vector3.one * 0.4f;
        // Angles are 90 times the shared values (18 = 0.2 × 90), matching the division in Read.
        u.showStartAngle = Vector3.forward * 18;
        u.showTargetAngle = Vector3.forward * 90;
        u.hideAngle = Vector3.forward * 36;
        u.showStartColor = Color.red * 0.2f;
        u.showTargetColor = Color.red;
        u.hideColor = Color.red * 0.4f;
        u.startAlpha = u.startFillAmont = u.showStartColorGradient = 0.2f;
        u.showTargetAlpha = u.showTargetFillAmont = u.showTargetColorGradient = 1;
        u.hideAlpha = u.hideFillAmont = u.hideColorGradient = 0.4f;
        return u;
    }

    static float Read(UITween u) => u.tweenType switch
    {
        T.uiPosition => u.transform.localPosition.x,
        T.uiScale => u.transform.localScale.x,
        T.uiRotate => u.transform.localEulerAngles.z / 90,
        T.uiRectTransfrom => ((RectTransform)u.transform).sizeDelta.x,
        T.CanvasGroupAlpha => u.GetComponent<CanvasGroup>().alpha,
        T.FillAmount => u.GetComponent<Image>().fillAmount,
        _ => u.GetComponent<Image>().color.r,
    };

    void At(float seconds, float value)
    {
        Play(seconds);
        Assert.Equal(value, Read(u), 3);
    }

    [Fact]
    public void AutoPlayThisId()
    {
        u = Tween(T.CanvasGroupAlpha);
        // Only this second tween named a is set to autoplay; u, sharing the name, reaches 1
        // without its own Show call.
        Tween(T.uiScale).autoPlayThisID = true;
        At(0.6f, 1);
    }

    [Theory]
    [InlineData(T.uiPosition)]
    [InlineData(T.uiScale)]
    [InlineData(T.uiRotate)]
    [InlineData(T.uiRectTransfrom)]
    [InlineData(T.uiColor)]
    [InlineData(T.CanvasGroupAlpha)]
    [InlineData(T.FillAmount)]
    [InlineData(T.uiColorGradient)]
    public void ShowThenHide(T type)
    {
        u = Tween(type);
        int starts = 0, overs = 0, calls = 0;
        u.TweenStartEvent.AddListener(() => starts++);
        u.TweenOverEvent.AddListener(() => overs++);
        u.OverCallBack = () => calls++;
        u.Show();
        At(0, 0.2f);
        At(0.25f, 0.6f);
        Assert.True(UITween.GetIsTweening("a"));
        At(0.3f, 1);
        // Start and over events each fired once, and the name no longer reports tweening once the
        // show ends.
        Assert.Equal((1, 1, false), (starts, overs, UITween.GetIsTweening("a")));
        u.Hide();
        // Hiding from 1 to 0.4: 1 − 0.6 × 0.5 = 0.7 halfway.
        At(0.25f, 0.7f);
        At(0.3f, 0.4f);
        // The over event fired for both runs, while OverCallBack counted once in total.
        Assert.Equal((2, 1), (overs, calls));
    }

    [Fact]
    public void RelatedAddsToCurrent()
    {
        u = Tween(T.uiPosition);
        u.isRelated = true;
        u.transform.localPosition = Vector3.right * 5;
        u.Show();
        // Offsets are added to the current x: 5 + 1 = 6 on show, then 6 + 0.4 = 6.4 on hide.
        At(0.6f, 6);
        u.Hide();
        At(0.6f, 6.4f);
    }

    [Theory]
    [InlineData(true, 0.68f)]
    [InlineData(false, 0.2f)]
    public void DelayAndTimeScale(bool ignore, float at05)
    {
        u = Tween(T.FillAmount);
        u.ignoreTimeScale = ignore;
        u.showDelayTime = 0.2f;
        // With time scale zero only the row ignoring it moves: after the 0.2 s delay, 0.3 s of a
        // 0.5 s tween gives 0.2 + 0.8 × 0.6 = 0.68.
        Time.timeScale = 0;
        u.Show();
        At(0.15f, 0.2f);
        At(0.35f, at05);
    }

    /// <summary>
    /// At 0.6 s a restart is 0.1 s into its second pass (0.36) and a yoyo is 0.1 s into its return
    /// (0.84). At 1.1 s two passes have ended, while the endless yoyo is 0.1 s into its third.
    /// </summary>
    [Theory]
    [InlineData(LoopType.Restart, 2, 0.36f, 1f)]
    [InlineData(LoopType.Yoyo, 2, 0.84f, 0.2f)]
    [InlineData(LoopType.Yoyo, -1, 0.84f, 0.36f)]
    public void Loops(LoopType type, int loops, float at06, float at11)
    {
        u = Tween(T.CanvasGroupAlpha);
        u.showLoopTime = loops;
        u.showLoopType = type;
        u.Show();
        At(0.6f, at06);
        At(0.5f, at11);
        Assert.Equal(loops < 0, u.isTweening);
    }

    /// <summary>
    /// f is the eased progress at 0.15/0.5 = 0.3: linear 0.3, InOutSine (1 − cos 0.3π)/2 ≈ 0.2061,
    /// and 0.648 from the curve when the curve flags are set.
    /// </summary>
    [Theory]
    [InlineData(false, Ease.Linear, 0.3f)]
    [InlineData(false, Ease.InOutSine, 0.2061f)]
    [InlineData(true, Ease.Linear, 0.648f)]
    public void CurveOrEase(bool curve, Ease ease, float f)
    {
        u = Tween(T.uiScale);
        u.useShowAnmation = u.useHideAnmation = curve;
        u.showEase = u.hideEase = ease;
        u.showAnimationCurve = u.hideAnimationgCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1), new Keyframe(1, 1));
        u.Show();
        At(0.15f, 0.2f + 0.8f * f);
        Play(0.5f);
        u.Hide();
        At(0.15f, 1 - 0.6f * f);
    }

    [Theory]
    [InlineData(true, false)]
    [InlineData(false, true)]
    public void RootTarget(bool show, bool hide)
    {
        u = Tween(T.uiScale);
        // The root starts inactive, and each Show or Hide turns it on at once; after the run it
        // ends up as showActive or hideActive says.
        var root = u.rootTarget = new GameObject();
        root.SetActive(false);
        u.showActive = show;
        u.hideActive = hide;
        u.Show();
        Assert.True(root.activeSelf);
        Play(0.6f);
        Assert.Equal(show, root.activeSelf);
        u.Hide();
        Assert.True(root.activeSelf);
        Play(0.6f);
        Assert.Equal(hide, root.activeSelf);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void OverCallPlaysNext(bool useShow)
    {
        var a = Tween(T.uiScale);
        var b = Tween(T.uiScale, "b");
        a.useTweenOverCall = true;
        a.ShowOverNextIDToPlayer = "b";
        a.ShowOverNextIDToPlayerDelay = 0.2f;
        a.showOverIsUseShow = useShow;
        a.Show();
        Play(0.6f);
        // a ends at 0.5 s and b waits a further 0.2 s, so b has not started at 0.6 s but has by
        // 0.8 s.
        Assert.False(b.isTweening);
        Play(0.2f);
        Assert.Equal((true, useShow), (b.isTweening, b.isShow));
    }

    [Fact]
    public void StaticCallsByName()
    {
        var x = Tween(T.uiScale, "x");
        u = Tween(T.uiScale, "x");
        var y = Tween(T.uiScale, "y");
        var off = Tween(T.uiScale, "x");
        var none = Tween(T.uiScale, "");
        off.enabled = false;
        UITween.ShowTween("x");
        UITween.ShowTween("");
        // Only enabled tweens carrying the name start; the disabled one, the other name and the
        // empty-name call start none.
        Assert.Equal((true, true, false, false, false), (x.isTweening, u.isTweening, y.isTweening, off.isTweening, none.isTweening));
        Play(0.6f);
        UITween.ShowTween("x", false);
        Assert.False(x.isTweening);
        UITween.ToggleToState("x", false);
        Assert.True(u.isHide && u.isTweening);
        // With the extra true arguments the value jumps straight to the state's end and nothing
        // keeps running.
        UITween.ToggleToState("x", true, true, true);
        At(0, 1);
        Assert.False(u.isTweening);
        UITween.ToggleToState("x", false, true, true);
        At(0, 0.4f);
        UITween.SetTweenShow("x");
        At(0, 0.2f);
    }

    [Fact]
    public void PerformOnHideTweensCallsBack()
    {
        u = Tween(T.uiScale);
        int calls = 0;
        u.PerformOnHideTweens(() => calls++);
        At(0.6f, 0.4f);
        Assert.Equal(1, calls);
    }

    [Fact]
    public void SetTweenHideReachesEachTweenThatHidesItsObject()
    {
        var a = Tween(T.uiScale, "z");
        u = Tween(T.uiScale, "z");
        a.rootTarget = a.gameObject;
        u.rootTarget = u.gameObject;
        UITween.SetTweenHide("z");
        At(0, 0.4f);
        // Both tweens named z take the hide value at once, and their own objects end inactive.
        Assert.Equal((false, false), (a.gameObject.activeSelf, u.gameObject.activeSelf));
    }

    [Theory]
    [InlineData(T.uiScale)]
    [InlineData(T.FillAmount)]
    [InlineData(T.uiColorGradient)]
    public void ConfiguredFromPrefab(T type)
    {
        var p = Tween(type, "p");
        p.showTargetScale = Vector3.one * 0.5f;
        p.showTargetFillAmont = p.showTargetColorGradient = 0.5f;
        u = Tween(T.uiPosition, "c");
        // Read switches on u's own type, so reaching 0.5 shows that both the type and that
        // channel's target were taken from p.
        UITween.PaterConfigureFromPrefabTween(u, p);
        u.Show();
        At(0.6f, 0.5f);
    }
}
