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

    [Fact]
    public void LoggingInAndChoosingTheServerEntersTheLobbyWithTheServersValues()
    {
        using (GameRun run = GameRun.InLobby(""))
        {
            Assert.Equal("Player1", run.Label("GameStartWnd/PlayerName"));
            Assert.Equal("1000", run.Label("GameStartWnd/MoneyLabel"));
            Assert.Equal("100", run.Label("GameStartWnd/GodLabel"));
            Assert.False(Window<GameLoginWnd>.Exist);
        }
    }
}
