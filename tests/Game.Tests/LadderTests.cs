using System.Linq;
using GameServer;
using UnityEngine;
using PlayerHost;
using Xunit;

/// <summary>
/// The ladder match over the socket: LadderPrepositionWnd, sign-up 1501/1502, WaitingWnd, the start 1504
/// into LadderWnd, taps 1507/1508, props 1505/1506, the end 1510 in QualifyingWnd.
/// </summary>
public class LadderTests
{
    // Contestant: long id, UTF name, int header, short props, short points, int hp, bool blessing,
    // int win streak, int level.
    private const string Self = "l:20001 s:Player1 i:1 h:0 h:0 i:3 z:false i:2 i:1";
    private const string Rival = "l:30001 s:Rival i:2 h:0 h:0 i:3 z:false i:0 i:1";

    // Sign-up accepted (1502), then the match starts (1504): ladder image 1001, room 7001, two players,
    // map 501, 2 images.
    private const string Start = @"
1501 1502 z:true l:1700000000000 b:1
1501 1504 z:true i:1001 i:7001 b:2 " + Self + " " + Rival + @" i:501 b:2
";

    /// <summary>From the lobby: the ladder button, the ladder entry, the start button.</summary>
    private static void SignUp(GameRun run)
    {
        run.Click("LadderButton");
        run.Wait(0.3f);
        run.Click("Scroll View/9");
        run.Click("StartGameBtn");
    }

    /// <summary>Signs up, and lets the start animation hand over to LadderWnd.</summary>
    private static void StartMatch(GameRun run)
    {
        SignUp(run);
        run.Wait(4f);
        Assert.True(Window<LadderWnd>.Exist);
    }

    [Fact]
    public void SignUpSendsTheMatchAndTakesTheCostThenWaits()
    {
        using (GameRun run = GameRun.InLobby("1501 1502 z:true l:1700000000000 b:1"))
        {
            run.Click("LadderButton");
            run.Wait(0.3f);
            run.Click("Scroll View/9");
            Assert.Equal("X 100", run.Label("ApplyCost"));
            run.Click("StartGameBtn");
            run.Wait(0.3f);
            Request signUp = run.Server.Requests.Single(r => r.Opcode == 1501);
            Assert.Equal("tcp", signUp.Channel);
            PacketReader fields = signUp.Fields();
            Assert.Equal(9, fields.ReadShort());
            Assert.Equal(900, Player.Gode);
            Assert.True(Window<WaitingWnd>.Exist);
            Assert.False(Window<LadderPrepositionWnd>.Exist);
        }
    }

    [Fact]
    public void StartShowsThePlayersInLadderWnd()
    {
        using (GameRun run = GameRun.InLobby(Start))
        {
            StartMatch(run);
            Assert.False(Window<WaitingWnd>.Exist);
            Assert.Equal("Player1", run.Label("VSPlayer/Player1/Name"));
            Assert.Equal("Rival", run.Label("VSPlayer/Player2/Name"));
            Assert.False(run.Active("VSPlayer/Player3"));
            Assert.Equal("1/2", run.Label("GuanQia"));
            Assert.Equal("0/2", run.Label("Dis"));
        }
    }
}
