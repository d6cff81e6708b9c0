using Xunit;

public class SmokeTests : World
{
    [Fact]
    public void MoneyLoads()
    {
        Assert.Equal(500, Main.Sington().GetUserData().money);
        Play(0.1f);
        Assert.Empty(errors);
    }
}
