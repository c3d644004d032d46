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
        WaitForMatch(run);
    }

    /// <summary>Lets the start animation of a signed-up match hand over to LadderWnd.</summary>
    private static void WaitForMatch(GameRun run)
    {
        run.Wait(4f);
        // The socket's replies arrive on the wall clock: a busy machine may need longer.
        for (int i = 0; i < 100 && !Window<LadderWnd>.Exist; i++)
            Scene.Wait(0.1f, true);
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
            Assert.True(run.Server.WaitFor(1501, 5000));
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

    [Fact]
    public void ARivalWhoLeavesDuringTheStartShowsLostConnection()
    {
        // The rival leaves (1512) right after the start, before LadderWnd opens.
        using (GameRun run = GameRun.InLobby(Start + "1501 1512 i:7001 l:30001 i:501\n"))
        {
            StartMatch(run);
            Assert.True(run.Active("VSPlayer/Player2/LostConnection"));
            Assert.False(run.Active("VSPlayer/Player1/LostConnection"));
        }
    }

    [Fact]
    public void AComboStaysAFullSecondAfterTheLatestHit()
    {
        // The tap brings two found points (combo 2), the prop 0.6 s later a third (combo 3).
        const string Hit = " 1508 i:7001 l:20001 f:0 f:0 i:9 i:501 i:0\n";
        using (GameRun run = GameRun.InLobby(Start + "201 202 b:1 i:1 i:105 i:2\n1507" + Hit + "1507" + Hit + "1505" + Hit))
        {
            StartMatch(run);
            TapPoint(run);
            Scene.Wait(0.6f, true);
            Assert.Equal("2", run.Label("ComBo/ComBoLabel"));
            run.Click("PropList/" + Scene.Find("PropList").transform.GetChild(0).name);
            Scene.Wait(0.7f, true);
            Assert.Equal("3", run.Label("ComBo/ComBoLabel"));
        }
    }

    [Fact]
    public void AFoundPointCountsAndTheServerMovesPointsAndHp()
    {
        // The tap on point 1 (design centre, the screen's middle) is found; the server counts it for
        // the player (1508, with the player's HP 2 in its list) and sets the rival's HP to 1 (1520).
        using (GameRun run = GameRun.InLobby(Start + @"
1507 1508 i:7001 l:20001 f:0 f:0 i:1 i:501 i:1 l:20001 i:2
1507 1520 l:30001 i:1
"))
        {
            StartMatch(run);
            TapPoint(run);
            run.Wait(0.3f);
            // A tap on point 2 while the hit animation (tagged "anim", 1 s) plays is held back.
            EngineHost.MousePosition = new Vector3(284, 414, 0);
            run.Click("Fighting1/Fighting_Bottom1");
            PacketReader tap = run.Server.Requests.Single(r => r.Opcode == 1507).Fields();
            Assert.Equal(7001, tap.ReadInt());
            Assert.Equal(0f, tap.ReadFloat());
            Assert.Equal(0f, tap.ReadFloat());
            Assert.Equal(501, tap.ReadInt());
            Assert.Equal("1/2", run.Label("Dis"));
            LadderHigh_Struct self = LadderDataManager.Instance.getPlayerForRoleID(20001);
            LadderHigh_Struct rival = LadderDataManager.Instance.getPlayerForRoleID(30001);
            Assert.Equal(1, self.PorintSize);
            Assert.Equal(2, self.HpValue);
            Assert.Equal(1, rival.HpValue);
            Assert.Equal("tianti_42", Scene.Find("VSPlayer/Player1/PointSizeBG/PointSize1").GetComponent<UISprite>().spriteName);
            Assert.Equal("shengmibngzhan_05", Scene.Find("VSPlayer/Player2/HeartList/Heart2").GetComponent<UISprite>().spriteName);
        }
    }

    [Fact]
    public void APropGoesOutAndTheServerPutsItsEffectOnTheRival()
    {
        // The bag holds two of prop 105; the server answers the prop (1505) with its effect: the water
        // cannon 105 on the rival for 5 s.
        using (GameRun run = GameRun.InLobby(Start + "201 202 b:1 i:1 i:105 i:2\n1505 1506 i:7001 l:20001 i:105 b:1 l:30001 h:1 i:105 i:5 i:501"))
        {
            StartMatch(run);
            // The first prop button is named after its ItemBase id.
            string prop = Scene.Find("PropList").transform.GetChild(0).name;
            run.Click("PropList/" + prop);
            run.Wait(0.3f);
            PacketReader use = run.Server.Requests.Single(r => r.Opcode == 1505).Fields();
            Assert.Equal(7001, use.ReadInt());
            Assert.Equal(20001, use.ReadLong());
            Assert.Equal(int.Parse(prop), use.ReadInt());
            Assert.Equal(1, use.ReadInt());
            Assert.Equal(501, use.ReadInt());
            LadderHigh_Prop_Struct effect = LadderDataManager.Instance.getPlayerForRoleID(30001).ladderhigh_prop_struct_list.Single();
            Assert.Equal(105, effect.ItemId);
            // Its time runs down from 5 s.
            Assert.InRange(effect.SurplusTime, 4f, 5f);
        }
    }

    // The last point found ends the match (1510): the player won, round 1, rank 1, reward 100 gold,
    // a win streak of 3, 12 points in all, no streak or point rewards.
    private const string Won = @"
1507 1508 i:7001 l:20001 f:0 f:0 i:1 i:501 i:0
1507 1510 i:7001 l:20001 i:1 h:1 h:1 i:1 i:100 i:501 i:3 i:12 h:0 h:0
";

    /// <summary>Taps point 1 (the middle of the screen) on the first image.</summary>
    private static void TapPoint(GameRun run)
    {
        EngineHost.MousePosition = new Vector3(640, 340, 0);
        run.Click("Fighting1/Fighting_Bottom1");
    }

    [Fact]
    public void TheEndShowsTheResultInQualifyingWnd()
    {
        using (GameRun run = GameRun.InLobby(Start + Won))
        {
            StartMatch(run);
            TapPoint(run);
            run.Wait(0.3f);
            Assert.True(run.Active("WinAnim"));
            // The result follows the win animation after 2 s of wall-clock time (DelayDo).
            PlayerHost.Scene.Wait(2.2f, true);
            Assert.Equal("恭喜胜利", run.Label("SucceedTou"));
            Assert.Equal("X100", run.Label("AwardList/Award1/AwardLabel"));
            Assert.Equal(3, Player.LadderVictoryCount);
            Assert.False(Global.IsOpenSocket);
            run.Click("OKBtnLadder");
            Assert.False(Window<QualifyingWnd>.Exist);
            Assert.False(Window<LadderWnd>.Exist);
            Assert.True(Window<GameStartWnd>.Exist);
            // Back in the lobby the ladder button answers to its depth (22), parked in its name; the grey mask is down.
            Assert.False(run.Active("GameStartWnd/LadderButton"));
            Assert.False(run.Active("DepthBG"));
            Assert.Equal(22, Scene.Find("GameStartWnd/22").GetComponent<UISprite>().depth);
            run.Click("GameStartWnd/22");
            run.Wait(0.3f);
            Assert.True(Window<LadderPrepositionWnd>.Exist);
        }
    }

    [Fact]
    public void ADailyTasksGoSignsUpForItsMatchAndAWonRoundOfSixteenLeadsToTheNext()
    {
        // Task 104 is running; its match 3 is of 16 players. The won first round (advancedNum 1)
        // goes on to the next, whose start (1504) opens LadderWnd with the new rival.
        string next = "1507 1504 z:true i:1001 i:7002 b:2 " + Self + " " + Rival.Replace("30001 s:Rival", "30002 s:Rival2") + " i:502 b:2\n";
        using (GameRun run = GameRun.InLobby(Task104 + Start + Won + next))
        {
            StartTaskMatch(run);
            Assert.Equal(3, run.Server.Requests.Single(r => r.Opcode == 1501).Fields().ReadShort());
            TapPoint(run);
            run.Wait(0.5f);
            Assert.False(Window<QualifyingWnd>.Exist);
            Assert.True(Window<LadderWnd>.Exist);
            Assert.Equal("Rival2", run.Label("VSPlayer/Player2/Name"));
        }
    }

    // Task 104 is running; its "前往" leads to match 3.
    private const string Task104 = "801 802 b:1 i:104 i:0 b:1 b:0 b:0 b:0\n";

    /// <summary>From the lobby: the daily tasks, task 104's "前往", the start button of match 3 (16 players).</summary>
    private static void StartTaskMatch(GameRun run)
    {
        run.Click("TaskButton");
        run.Wait(0.2f);
        run.Click("Table/SingleTask(Clone)/TaskProSprite");
        Assert.Equal("满16人", run.Label("StartGameCondition"));
        run.Click("StartGameBtn");
        WaitForMatch(run);
    }

    [Fact]
    public void Match3ShowsItsDetailButtonAndRules()
    {
        using (GameRun run = GameRun.InLobby(Task104))
        {
            run.Click("TaskButton");
            run.Wait(0.2f);
            run.Click("Table/SingleTask(Clone)/TaskProSprite");
            Scene.Wait(0.7f, true);
            run.Click("DetailBtn");
            Assert.StartsWith("天梯赛规则", run.Label("LadderBtnLabel"));
        }
    }

    [Fact]
    public void Match8sBombCountdownStartsNearAMinute()
    {
        // The lobby's 812 names match 8 (the bomb match, 60 s and the start's delay) open; its prompt's OK leads to its start button.
        using (GameRun run = GameRun.InLobby("811 812 z:false z:false b:8 z:false z:false\n" + Start))
        {
            run.Click("MessageBoxWnd/OKButton");
            run.Click("StartGameBtn");
            WaitForMatch(run);
            run.Wait(0.5f);
            Assert.True(int.Parse(run.Label("VSPlayer/Player1/PlayerNowTime")) > 30);
        }
    }

    [Fact]
    public void TheStartShowsTheFollowButtonOnAnUnfollowedRival()
    {
        // Rival 30009 is followed by no test; nobody answers the follow question (1813).
        using (GameRun run = GameRun.InLobby(Start.Replace("30001 s:Rival", "30009 s:Rival")))
        {
            SignUp(run);
            Scene.Wait(1f, true);
            Assert.Equal("未关注", run.Label("Ladder2/HeadBG/AddFollow/ORLabel"));
        }
    }

    [Fact]
    public void AFollowedReplyToAQuestionWithoutIdMarksNoRival()
    {
        // The question about rival 30008 at the start is answered "not followed", then "followed"
        // as the reply to a question that named no rival (a profile's) would be.
        using (GameRun run = GameRun.InLobby(Start.Replace("30001 s:Rival", "30008 s:Rival") + "1813 1814 z:false\n1813 1814 z:true\n"))
        {
            StartMatch(run);
            Assert.False(run.Active("VSPlayer/Player2/AddFollowBtn/ORLabel"));
        }
    }

    [Fact]
    public void AWonLastRoundOfAnotherMatchShowsTheStreakHintAndOKBtnOtherGoesHome()
    {
        // Match 3's last round (advancedNum 3: 2 of 16 left) is won; its result is not the ladder's.
        using (GameRun run = GameRun.InLobby(Task104 + Start + Won.Replace("l:20001 i:1 h:1", "l:20001 i:3 h:1")))
        {
            StartTaskMatch(run);
            TapPoint(run);
            PlayerHost.Scene.Wait(2.2f, true);
            Assert.Equal("已达成3连胜，连胜越多奖励越多!", run.Label("LianShengPanel/LianShengShow/LianShengShowLabel"));
            Assert.False(run.Active("CloseForLadder"));
            run.Click("OKBtnOther");
            Assert.False(Window<QualifyingWnd>.Exist);
            Assert.True(Window<GameStartWnd>.Exist);
        }
    }

    [Fact]
    public void ARankUpOpensPromotionWnd()
    {
        // Before the result the server sends the new total exp 150 (rank 2 from rank 1) with the
        // rank's reward, 100 gold (160).
        using (GameRun run = GameRun.InLobby(Start + Won.Replace("1507 1510", "1507 160 i:150 i:1 i:1 i:100\n1507 1510")))
        {
            StartMatch(run);
            TapPoint(run);
            PlayerHost.Scene.Wait(2.5f, true);
            Assert.False(run.Active("OKBtnLadder"));
            run.Click("ReBtnLadder");
            Assert.False(Window<QualifyingWnd>.Exist);
            Assert.True(Window<PromotionWnd>.Exist);
            Assert.Equal("duanwei_01", Scene.Find("PromotionWnd/Integral").GetComponent<UISprite>().spriteName);
            Assert.Equal("X100", run.Label("PromotionWnd/AwardList/Award1/AwardLabel"));
            Assert.False(run.Active("PromotionWnd/AwardList/Award2"));
            run.Wait(3f);
            Assert.Equal("duanwei_02", Scene.Find("PromotionWnd/Integral").GetComponent<UISprite>().spriteName);
            run.Click("PromotionWnd/OKBtn");
            Assert.False(Window<PromotionWnd>.Exist);
            Assert.True(Window<GameStartWnd>.Exist);
        }
    }

    [Fact]
    public void AnEntryCostShortIsRefusedWithItsMessage()
    {
        // The life match costs 500 diamonds; a new user holds 100.
        using (GameRun run = GameRun.InLobby(Start))
        {
            run.Click("LadderButton");
            run.Wait(0.3f);
            run.Click("Scroll View/Match1");
            Assert.Equal("X 500", run.Label("ApplyCost"));
            run.Click("StartGameBtn");
            Assert.Equal("钻石不足", run.Label("MessageBoxWnd/MessageLabel"));
            Assert.DoesNotContain(run.Server.Requests, r => r.Opcode == 1501);
            Assert.Equal(100, Player.Diamond);
            Assert.True(Window<LadderPrepositionWnd>.Exist);
        }
    }
}
