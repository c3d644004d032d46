/*
 * Starts the game with an empty server script and checks the first screens: the login window and
 * its panel, the lobby labels after login, and the analytics calls, which the run writes to the
 * console.
 */
using System;
using System.IO;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartOpensTheLoginWindowAndItsLoginButtonShowsTheLoginPanel()
    {
        using (GameRun run = new GameRun(""))
        {
            Assert.True(Window<GameLoginWnd>.Exist);
            // The login panel stays hidden until LoginButton is clicked.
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

    [Fact]
    public void TheAnalyticsStartWithTheSettingsIdsAndTheLobbyNamesThePlayersAccount()
    {
        // Console output is captured for one whole run and restored in finally, so a failing start
        // cannot leave later tests writing into this buffer.
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            GameRun.InLobby("").Dispose();
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Contains("SessionStarted(app-analytics-id, local)", log.ToString());
        Assert.Contains("OnStart(game-analytics-id, local)", log.ToString());
        Assert.Contains("account 10001 SetAccountName(Player1)", log.ToString());
    }
}
