/*
 * Checks the life display and its refill. LifeSlider shows lives as enabled cells and a countdown
 * text, PPAdder adds a life when its wait runs out, and a saved real-money purchase adds ten
 * lives. Each count is also saved in PlayerPrefs under playerLife.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LifeTests : World
{
    /// <summary>
    /// Counts CheckBuyState notifications so that a test can see how often they are posted.
    /// </summary>
    class Counter : MonoBehaviour
    {
        public int count;

        void CheckBuyState()
        {
            count++;
        }
    }

    static LifeSlider Slider(bool cellsOn)
    {
        LifeSlider s = Make<LifeSlider>("Life");
        s.timeText = Make<Text>("Time");
        s.cells = Enumerable.Range(0, 5).Select(i => Make<Image>("Cell")).ToArray();
        foreach (Image c in s.cells)
        {
            c.enabled = cellsOn;
        }
        return s;
    }

    [Fact]
    public void ShowsLivesAndWaitAndOpensShopOnBuy()
    {
        Main.Sington().GetUserData().gamePP = 3;
        LifeSlider s = Slider(true);
        Play(0.5f);
        Assert.Equal(3, s.cells.Count(c => c.enabled));
        Assert.Equal(3, PlayerPrefs.GetInt("playerLife"));
        // The wait is 600 s, and 599.5 s left shows as 09:59, so part-seconds are dropped.
        Assert.Equal("09:59", s.timeText.text);
        NotificationCenter.DefaultCenter.PostNotification(s, "OnBuy");
        Assert.NotNull(GameObject.Find("PPAddCanvas(Clone)"));
    }

    [Theory]
    [InlineData(false, 3)]
    [InlineData(true, 2)]
    public void CellsStepOneAFrame(bool cellsOn, int life)
    {
        Main.Sington().GetUserData().gamePP = life;
        PlayerPrefs.SetInt("playerLife", life);
        LifeSlider s = Slider(cellsOn);
        Counter counter = Make<Counter>("Counter");
        NotificationCenter.DefaultCenter.AddObserver(counter, "CheckBuyState");
        for (int f = 1; f <= 5; f++)
        {
            Play(0.05f);
            // Cells move toward the life count one step a frame. Starting all on with 2 lives,
            // they go 4, 3, 2, 2, 2; starting all off with 3 lives, they go 1, 2, 3, 3, 3.
            Assert.Equal(cellsOn ? System.Math.Max(5 - f, life) : System.Math.Min(f, life), s.cells.Count(c => c.enabled));
        }
        Assert.Equal(Enumerable.Range(0, 5).Select(i => i < life), s.cells.Select(c => c.enabled));
        // In both cases CheckBuyState is posted three times during the five steps.
        Assert.Equal(3, counter.count);
    }

    /// <summary>
    /// Under an hour shows mm:ss (3599.5 s gives 59:59), and over an hour adds hours (3725.5 s
    /// gives 01:02:05). With 5 lives the text is 00:00 whatever the wait.
    /// </summary>
    [Theory]
    [InlineData(4, 3599.5f, "59:59")]
    [InlineData(4, 3725.5f, "01:02:05")]
    [InlineData(5, 3599.5f, "00:00")]
    public void TimeTextShowsTheWait(int gamePP, float wait, string shown)
    {
        Main.Sington().GetUserData().gamePP = gamePP;
        PPAdder.GetSington().nowLifeWaitTime = wait;
        LifeSlider s = Slider(true);
        Play(0.1f);
        Assert.Equal(shown, s.timeText.text);
    }

    /// <summary>
    /// With 4 lives, a 0.32 s wait expires within the 0.5 s played, giving 5 lives and a fresh 600
    /// s wait. With 5 lives the wait does not run down at all.
    /// </summary>
    [Theory]
    [InlineData(4, 5, 600f)]
    [InlineData(5, 5, 0.32f)]
    public void AdderAddsALifeWhenItsWaitRunsOut(int gamePP, int lives, float waitAfter)
    {
        Main.Sington().GetUserData().gamePP = gamePP;
        PPAdder adder = PPAdder.GetSington();
        adder.nowLifeWaitTime = 0.32f;
        Play(0.5f);
        Assert.Equal(lives, Main.Sington().GetUserData().gamePP);
        Assert.Equal(lives, PlayerPrefs.GetInt("playerLife"));
        Assert.Equal(waitAfter, adder.nowLifeWaitTime);
    }

    /// <summary>
    /// A saved RealMoneyBuyPP of 1 raises lives from the default 5 to 15.
    /// </summary>
    [Theory]
    [InlineData(0, 5)]
    [InlineData(1, 15)]
    public void RealMoneyBuyAddsTenLives(int bought, int lives)
    {
        PlayerPrefs.SetInt("RealMoneyBuyPP", bought);
        Slider(true);
        Play(0.1f);
        Assert.Equal(lives, Main.Sington().GetUserData().gamePP);
        Assert.Equal(lives, PlayerPrefs.GetInt("playerLife"));
    }
}
