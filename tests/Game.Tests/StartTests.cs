using Xunit;

public class StartTests
{
    [Fact]
    public void StartOpensTheLoginWindowAndItsLoginButtonShowsTheLoginPanel()
    {
        using (GameRun run = new GameRun(""))
        {
            Assert.True(Window<GameLoginWnd>.Exist);
            Assert.False(run.Active("LoginUI"));
            run.Click("LoginButton");
            Assert.True(run.Active("LoginUI/LoginID"));
        }
    }
}
