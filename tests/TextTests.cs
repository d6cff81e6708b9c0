/*
 * Drives a TextChangeAnimation counter, and a ChangeText label beside ChangeTips, through World's
 * simulated frames. It checks the shown text, the sound, the callbacks and the fades at set times.
 * The expected counter texts fit a change lasting about one second.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TextTests : World
{
    /// <summary>
    /// Counts completion callbacks; xUnit makes a new instance per test, so it starts at zero in
    /// each test.
    /// </summary>
    int ended;

    static TextChangeAnimation Counter(string shown, string format = "D1")
    {
        TextChangeAnimation t = Make<TextChangeAnimation>("Counter");
        t.text.text = shown;
        t.valueStringFormat = format;
        return t;
    }

    [Fact]
    public void CountsToTheNumberWithItsSound()
    {
        TextChangeAnimation t = Counter("10");
        t.soundName = "Tick";
        t.ChangeNum(20, () => ended++);
        AudioSource tick = GameObject.Find("Tick").GetComponent<AudioSource>();
        Play(0.45f);
        // 10 + 10 × 0.45 = 14.5, shown as 14.
        Assert.Equal("14", t.text.text);
        Assert.True(tick.isPlaying);
        Play(1f);
        Assert.Equal("20", t.text.text);
        Assert.False(tick.isPlaying);
        Assert.Equal(1, ended);
    }

    /// <summary>
    /// Rows trace a one-second run: 10 + 10 × 0.45 = 14.5 gives x14 pts, 1.0 + 1.5 × 0.45 = 1.675
    /// gives 1.7 under F1, and counting down 20 − 10 × 0.45 = 15.5 gives 15.
    /// </summary>
    [Theory]
    [InlineData("D2", "x", " pts", "x10 pts", 20f, "x14 pts", "x20 pts")]
    [InlineData("F1", "", "m", "1.0m", 2.5f, "1.7m", "2.5m")]
    [InlineData("D1", "", "", "20", 10f, "15", "10")]
    public void ShowsTheWayInItsFormat(string format, string head, string trail, string shown, float num, string mid, string end)
    {
        TextChangeAnimation t = Counter(shown, format);
        t.headStr = head;
        t.trailStr = trail;
        t.ChangeNum(num);
        Play(0.45f);
        Assert.Equal(mid, t.text.text);
        Play(0.6f);
        Assert.Equal(end, t.text.text);
    }

    /// <summary>
    /// Speed −10 with bySpeed reaches 10 after one second, as does a two-second time; the last row
    /// keeps the one-second pace.
    /// </summary>
    [Theory]
    [InlineData(true, -1f, "10")]
    [InlineData(false, 2f, "10")]
    [InlineData(false, -1f, "20")]
    public void CountsAtSpeedOrOverItsTime(bool bySpeed, float time, string atASecond)
    {
        TextChangeAnimation t = Counter("0");
        t.isSpeedIncrease = bySpeed;
        t.speed = -10;
        t.ChangeNum(20, null, bySpeed, time);
        Play(1.05f);
        Assert.Equal(atASecond, t.text.text);
        Play(1f);
        Assert.Equal("20", t.text.text);
    }

    [Fact]
    public void NewNumberWhileRunningRetargetsFromTheShownNumber()
    {
        TextChangeAnimation t = Counter("10");
        int first = 0;
        t.ChangeNum(20, () => first++);
        Play(0.45f);
        t.ChangeNum(30, () => ended++);
        // 14 is the value shown at the switch, so the order check covers the hand-over too.
        List<int> shown = new List<int> { 14 };
        for (int i = 0; i < 25; i++)
        {
            Play(0.05f);
            shown.Add(int.Parse(t.text.text));
        }
        Assert.Equal("30", t.text.text);
        Assert.Equal((1, 1), (first, ended));
        // Shown numbers must never go down while heading from 20 to 30.
        Assert.Equal(shown.OrderBy(n => n), shown);
    }

    [Fact]
    public void SameNumberDoesNothing()
    {
        TextChangeAnimation t = Counter("10");
        t.soundName = "Tick";
        t.ChangeNum(10, () => ended++);
        Play(1.1f);
        Assert.Equal("10", t.text.text);
        Assert.Equal(0, ended);
        // No Tick object is created when the number is unchanged.
        Assert.Null(GameObject.Find("Tick"));
    }

    [Fact]
    public void TextThatIsNoNumberLogsAndCountsFromZero()
    {
        TextChangeAnimation t = Counter("abc");
        t.ChangeNum(10);
        Assert.Single(errors);
        Play(0.45f);
        // Counting from zero: 10 × 0.45 = 4.5 shows as 4.
        Assert.Equal("4", t.text.text);
        Play(0.6f);
        Assert.Equal("10", t.text.text);
    }

    [Fact]
    public void TipsRotateAndFadeIn()
    {
        Text label = Make<Text>("Tip");
        ChangeText words = label.gameObject.AddComponent<ChangeText>();
        words.strs = new[] { "a", "b", "c" };
        ChangeTips tips = Make<ChangeTips>("Tips");
        tips.tipsImage = Make<Image>("Image");
        tips.tipsSprite = new[] { new Sprite(), new Sprite(), new Sprite() };
        tips.strs = words.strs;
        Play(0.05f);
        // Start indices are read after the first frame, so the checks hold whatever index each
        // component begins at.
        int w = words.nowIndex, p = tips.nowIndex;
        for (int i = 0; i < 4; i++)
        {
            // Each pass lasts 0.1 + 0.6 + 1.3 = 2 s and moves both to the next entry, wrapping
            // back after the third.
            Assert.Equal(words.strs[(w + i) % 3], label.text);
            Assert.Same(tips.tipsSprite[(p + i) % 3], tips.tipsImage.sprite);
            Play(0.1f);
            Assert.InRange(label.color.a, 0.1f, 0.3f);
            Assert.InRange(tips.tipsImage.color.a, 0.1f, 0.3f);
            Play(0.6f);
            Assert.Equal((1f, 1f), (label.color.a, tips.tipsImage.color.a));
            Play(1.3f);
        }
    }
}
