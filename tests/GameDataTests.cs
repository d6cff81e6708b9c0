/*
 * Checks the Main singleton's game data and money helpers: default user values, level lookups,
 * survival across a scene load, and the Buy sound that money changes play unless told not to.
 * Coins is checked for showing the money and loading the Shop scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GameDataTests : World
{
    [Fact]
    public void MainGivesTheGameData()
    {
        Main main = Main.Sington();
        Play(0.05f);
        var user = main.GetUserData();
        Assert.Equal(new[] { 500, 5, 5 }, new[] { user.money, user.gamePP, user.maxPP });
        Assert.Equal("level2", main.GetNowLevelData(2).Key);
        Assert.Equal(new[] { "level1", "level2", "level3" }, main.GetKeysBySchema("LevelData"));
        Assert.Equal(4, main.GetGameDate().Count);
        SceneManager.LoadScene("Shop");
        // Loading a scene must keep the same Main instance.
        Assert.Same(main, Main.Sington());
        Main.EarnMoney(10);
        Assert.True(GameObject.Find("Buy").GetComponent<AudioSource>().isPlaying);
        Assert.Empty(errors);
    }

    [Fact]
    public void MissingLevelGivesNull()
    {
        Play(0.05f);
        // With three levels, index 4 must give null rather than throw.
        Assert.Null(Main.Sington().GetNowLevelData(4));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void MoneyChangesAreSeenAndSoundedUnlessTold(bool sound)
    {
        Main.EarnMoney(25, sound);
        Main.AdjustMoney(-125, sound);
        Play(0.05f);
        // The balance starts from the default 500: 500 + 25 - 125 = 400, and CheckEnoughtMoney
        // accepts an amount equal to the balance.
        Assert.Equal(400, Main.Sington().GetUserData().money);
        Assert.True(Main.CheckEnoughtMoney(400));
        Assert.False(Main.CheckEnoughtMoney(401));
        Assert.Equal(sound, GameObject.Find("Buy") != null);
    }

    [Fact]
    public void CoinsShowTheMoneyAndOpenTheShop()
    {
        Coins coins = Make<Coins>();
        coins.text = coins.gameObject.AddComponent<Text>();
        Play(0.5f);
        Assert.Equal("500", coins.text.text);
        Main.EarnMoney(30, false);
        Play(0.5f);
        Assert.Equal("530", coins.text.text);
        coins.OnShop();
        Play(0.5f);
        // OnShop loads the Shop scene, and that load destroys the Coins object.
        Assert.True(SceneManager.GetActiveScene().name == "Shop" && coins == null);
        Assert.Empty(errors);
    }
}
