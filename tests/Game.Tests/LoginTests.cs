using Xunit;

public class LoginTests
{
    [Fact]
    public void ANewAccountMakesItsRoleAndReachesTheMainScreen()
    {
        using var game = new GameClient();
        game.LogIn("tester", 1);
        string shown = game.WaitFor("UI_Main(Clone)");
        Assert.DoesNotContain("UI_Login(Clone)", shown);
        Assert.Equal("tester", game.Get("PlayerData", "Nick"));
        Assert.Equal((byte)2, game.Get("PlayerData", "Occupation"));
    }
}
