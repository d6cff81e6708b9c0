/*
 * Drives control and camera components through simulated time and checks what they output. The
 * cases are gear buttons that flip the pedal multiplier, a driver animator that follows the
 * horizontal axis, a rear camera offset, and page dots built from a page selector. Each test
 * builds its objects with Make, advances time with Play, then reads component state back.
 */
using CnControls;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ControlTests : World
{
    [Fact]
    public void GearButtons()
    {
        var dir = Make<DirCtrl>();
        var pedal = dir.button = Make<DpadAxis>();
        var d = (dir.dButton = Make<TwoStateButton>()).gameObject;
        var r = (dir.rButton = Make<TwoStateButton>()).gameObject;
        // Checks the pedal multiplier together with which gear button shows: a positive multiplier
        // means D is active and R hidden, a negative one the reverse.
        void Gear(float m) => Assert.Equal((m, m > 0, m < 0), (pedal.AxisMultiplier, d.activeSelf, r.activeSelf));
        // Set to 5 so that the check after Play shows DirCtrl itself sets the multiplier to 1.
        pedal.AxisMultiplier = 5;
        Play(0.05f);
        Gear(1);
        dir.OnDown();
        Gear(-1);
        dir.OnUp();
        Gear(1);
    }

    [Fact]
    public void DriverTurns()
    {
        var animator = Make<Animator>();
        animator.gameObject.AddComponent<DriverMan>();
        // Each pair is an axis value and the animator state expected 0.1 s later; -0.5 shows a
        // partial left input is enough, and the final 0 checks the driver returns to idle.
        foreach (var (axis, state) in new[] { (0f, "IdleDrive"), (1f, "DriveTurnRight"), (-0.5f, "DriveTurnLeft"), (0f, "IdleDrive") })
        {
            Host.SetAxis("Horizontal", axis);
            Play(0.1f);
            Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName(state));
        }
    }

    [Theory]
    [InlineData(true, "CarBack", -45f)]
    [InlineData(false, "CarBack", 0f)]
    [InlineData(true, "Front", 30f)]
    public void RearCameraAngle(bool useAngel, string data, float y)
    {
        var follow = Make<SmoothFollow>();
        follow.target = Make<Transform>();
        // Yaw starts at 30. With CarBack data it becomes -45 when useAngel is set and 0 when not,
        // while Front data keeps 30.
        follow.nowFollowData = new FollowData { name = data, angleOffset = new Vector3(10, 30, 0) };
        follow.gameObject.AddComponent<CarBackCameraDeal>().useAngel = useAngel;
        Play(0.1f);
        Assert.Equal(new Vector3(10, y, 0), follow.nowFollowData.angleOffset);
        var f = Quaternion.Euler(10, y, 0) * Vector3.forward;
        // The camera must look along the offset rotation and sit 10 units behind the target at the
        // origin, so position + forward*10 comes to zero.
        Assert.True((follow.transform.forward - f).magnitude + (follow.transform.position + f * 10).magnitude < 1e-4f);
    }

    [Fact]
    public void PageDots()
    {
        var pages = Make<PageSelect>();
        pages.maxPage = 3;
        pages.nowPage = 1;
        var dots = Make<PagePoint1>();
        dots.selector = pages;
        // The sprites differ in size, 20 and 8, so each dot's sizeDelta shows which sprite it got.
        var on = dots.choosePoint = Sprite.Create(new Texture2D(20, 20), new Rect(0, 0, 20, 20), Vector2.zero);
        var off = dots.noChoosePoint = Sprite.Create(new Texture2D(8, 8), new Rect(0, 0, 8, 8), Vector2.zero);
        dots.xDistance = 30;
        dots.yDistance = 5;
        dots.positionOffset = new Vector2(2, 3);
        Play(0.1f);
        // No dots exist after the first 0.1 s; they only appear after a further Play.
        Assert.Equal(0, dots.transform.childCount);
        Play(0.1f);
        Assert.Equal(3, dots.transform.childCount);
        for (int i = 0; i < 3; i++)
        {
            var dot = dots.transform.GetChild(i).GetComponent<Image>();
            // Dot i sits at (i*xDistance + offset.x, i*yDistance + offset.y), so dot 2 is at (62,
            // 13).
            Assert.Equal(new Vector2(i * 30 + 2, i * 5 + 3), dot.rectTransform.anchoredPosition);
            Assert.Equal((i == 1 ? on : off).rect.size, dot.rectTransform.sizeDelta);
        }
        pages.nowPage = 2;
        Play(0.05f);
        Assert.Equal(new[] { off, off, on }, dots.points.ConvertAll(p => p.sprite));
        // Calling Creat again must keep three points and the page-2 highlight.
        dots.Creat();
        Play(0.05f);
        Assert.Equal(new[] { off, off, on }, dots.points.ConvertAll(p => p.sprite));
    }
}
