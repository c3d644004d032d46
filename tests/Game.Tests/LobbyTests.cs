/*
 * Tests for the lobby after login: sign-in, daily tasks, heartbeat, lucky draw, achievements,
 * first charge, server language, pause time-out, notices, reconnects and the new-user guide. Most
 * tests start from GameRun.InLobby with extra scripted replies. Lobby instead rebuilds the login
 * script so that the enter-game reply carries chosen fields, then logs in through the UI. Tests
 * read static Player state and the server's recorded requests. Some replace scripts or reset
 * singletons partway through, because state outlives a run in the same process.
 */
using System.Linq;
using GameServer;
using PlayerHost;
using UnityEngine;
using Xunit;

public class LobbyTests
{
    const string Enter = "101 106 l:20001 s:Player1 i:1 b:1 l:1000 i:100 i:50 l:1700000000000 i:30 i:0 i:0 i:1 l:0 h:0 z:true s:zhuce#mainAnim#ladderAnim#shangchuan#Id:3#Id:5#Id:6#Id:7#Id:8# b:3 b:0 i:0 i:0 i:0";

    /// <summary>Logs in as InLobby does, with EnterGameSTOC's fields from signSum to firstCharge replaced.</summary>
    static GameRun Lobby(string enterMiddle, string script)
    {
        string login = GameRun.LoginScript;
        if (enterMiddle != null)
        {
            // Both markers must occur in LoginScript, with " h:0 z:true" first. The text from the
            // first marker up to the second is swapped for enterMiddle, and the second marker
            // onward is kept. With a null enterMiddle the login script is used as it stands.
            int from = login.IndexOf(" h:0 z:true");
            int to = login.IndexOf(" i:0 i:0 i:0 s:127.0.0.1");
            login = login.Substring(0, from) + " " + enterMiddle + login.Substring(to);
        }
        // Walks the login UI: open the login form, type account and password, confirm, choose the
        // server, and wait 0.6 s for the lobby.
        GameRun run = new GameRun(login + script);
        run.Click("LoginButton");
        run.Type("LoginID", "player1");
        run.Type("LoginPWD", "secret1");
        run.Click("LoginBtns");
        run.Click("ServerID_01");
        run.Wait(0.6f);
        return run;
    }

    /// <summary>
    /// The guide test later sees 1703 send "zhuce#" and then "zhuce#mainAnim#", both leading parts
    /// of this string.
    /// </summary>
    const string Done = "s:zhuce#mainAnim#ladderAnim#shangchuan#Id:3#Id:5#Id:6#Id:7#Id:8#";

    [Fact]
    public void SigningInTodaySendsSignAndShowsTheDaysReward()
    {
        // h:1 with z:false stands for one day already signed and today not yet signed. Signing
        // raises SignSum from 1 to 2.
        using (GameRun run = Lobby("h:1 z:false " + Done + " b:3 b:0", "301 302 b:1\n"))
        {
            Assert.True(run.Active("SignWnd"));
            run.Click("SignWnd/SignBtnList/2");
            Assert.Contains(run.Server.Requests, r => r.Opcode == 301);
            Assert.True(Player.IsSign);
            Assert.Equal(2, Player.SignSum);
            Assert.False(run.Active("SignWnd"));
            // Day 2's reward, ten diamonds, is shown.
            Assert.Equal("X10", run.Label("HintAwardWnd/AwardList/Award1/AwardNumLabel"));
            Assert.Equal("钻石", run.Label("HintAwardWnd/AwardList/Award1/AwardNameLabel"));
        }
    }

    [Fact]
    public void TappingAnEarlierSignedDaySignsTodayWithTodaysReward()
    {
        using (GameRun run = Lobby("h:1 z:false " + Done + " b:3 b:0", "301 302 b:1\n"))
        {
            run.Click("ComButton");
            // Tapping day 1, which is already signed, still signs today and gives day 2's reward.
            run.Click("SignWnd/SignBtnList/1");
            Assert.Contains(run.Server.Requests, r => r.Opcode == 301);
            Assert.Equal("X10", run.Label("HintAwardWnd/AwardList/Award1/AwardNumLabel"));
        }
    }

    /// <summary>
    /// The 802 reply lists four tasks, 101, 104, 109 and 112, each as an int, an int and two bytes,
    /// followed by two more bytes.
    /// </summary>
    const string Tasks = "801 802 b:4 i:101 i:1 b:2 b:1 i:104 i:1 b:2 b:0 i:109 i:1 b:1 b:0 i:112 i:1 b:2 b:1 b:2 b:0\n";

    [Fact]
    public void DailyTasksListClaimATaskAndABox()
    {
        using (GameRun run = Lobby(null, Tasks + "805 804 i:104 i:1 b:2 b:1\n809 810 i:1 i:3 i:2\n"))
        {
            run.Click("TaskButton");
            run.Wait(0.2f);
            Assert.True(run.Active("DailyTaskWnd"));
            Assert.Equal("进行一次单排", run.Label("Table/SingleTask(Clone)/TaskName"));
            Assert.Equal("完成", run.Label("Table/SingleTask(Clone)/TaskProSprite/TaskProgressLab2"));
            Assert.True(run.Active("DailyTaskWnd/Box1/Tip"));
            run.Click("Table/SingleTask(Clone)/TaskProSprite");
            // Claiming the first row sends 805 with task 104. Its 804 reply drives the X200 and X5
            // rewards.
            Assert.Equal(104, run.Server.Requests.Last(r => r.Opcode == 805).Fields().ReadInt());
            Assert.Equal("X200", run.Label("HintAwardWnd/AwardList/Award1/AwardNumLabel"));
            Assert.Equal("X5", run.Label("HintAwardWnd/AwardList/Award2/AwardNumLabel"));
            // Re-sorted, the first row shows 101 (gold only): only 104 and 109 show a second reward.
            Assert.Equal(2, Scene.ActiveObjects().Count(o => Scene.PathOf(o).EndsWith("Clone)/AwardList/Award2")));
            run.Click("DailyTaskWnd/Box1");
            // Box1 sends 809 with 1.
            Assert.Equal(1, run.Server.Requests.Last(r => r.Opcode == 809).Fields().ReadInt());
            Assert.Equal("时光之叶", run.Label("HintAwardWnd/AwardList/Award1/AwardNameLabel"));
        }
    }

    [Fact]
    public void ARewardClosedOverTheLevelUpWindowLeavesItsScreensAndTheExp()
    {
        // The second scripted reply to 805, opcode 166, carries the 40 that NewExp must end at.
        using (GameRun run = GameRun.InLobby(Tasks + "805 804 i:104 i:1 b:2 b:1\n805 166 i:40 i:3\n809 810 i:1 i:3 i:2\n"))
        {
            run.Click("TaskButton");
            run.Wait(0.2f);
            run.Click("Table/SingleTask(Clone)/TaskProSprite");
            run.Wait(0.6f);
            // Each reward window is closed while the level-up window lies under it, and that
            // window must survive both closings.
            run.Click("HintAwardWnd/BtnAwardClose");
            run.Click("DailyTaskWnd/Box1");
            run.Wait(0.6f);
            run.Click("HintAwardWnd/BtnAwardClose");
            Assert.Equal("等级提升为Lv.2", run.Label("UpdateLabel"));
            run.Click("NextLevelBtn");
            // Two clicks are needed to pass the level-up screens.
            run.Click("NextLevelBtn");
            Assert.Equal(40, Player.NewExp);
        }
    }

    [Fact]
    public void ATaskRowsDetailsButtonShowsAndHidesItsRewardPanel()
    {
        using (GameRun run = GameRun.InLobby(Tasks))
        {
            run.Click("TaskButton");
            run.Wait(0.2f);
            run.Click("Table/SingleTask(Clone)/TaskDetails");
            Assert.Equal("X200", run.Label("Table/SingleTask(Clone)/RewardDetailsWnd/GoldNumber"));
            // After the second click, the panel is found under DailyTaskWnd/ScrollView rather than
            // under the row.
            run.Click("Table/SingleTask(Clone)/TaskDetails");
            Assert.True(run.Active("DailyTaskWnd/ScrollView/RewardDetailsWnd"));
        }
    }

    [Fact]
    public void SigningTwiceIsRefused()
    {
        using (GameRun run = Lobby("h:1 z:true " + Done + " b:3 b:0", ""))
        {
            run.Click("ComButton");
            run.Click("SignWnd/SignBtnList/1");
            Assert.DoesNotContain(run.Server.Requests, r => r.Opcode == 301);
            Assert.Equal("已经签到了！", run.Label("MessageBoxWnd/MessageLabel"));
        }
    }

    [Fact]
    public void HeartbeatEverySixtySecondsRefreshesTheMoneyLabels()
    {
        using (GameRun run = GameRun.InLobby(""))
        {
            // Heartbeats (133) already sent before the count starts are taken as the baseline.
            int before = run.Server.Requests.Count(r => r.Opcode == 133);
            Player.Gode = 1234;
            run.Wait(59);
            Assert.Equal(before, run.Server.Requests.Count(r => r.Opcode == 133));
            // After 61 s in all, exactly one more heartbeat has gone out. Its refresh shows the
            // 1234 gold set directly on Player.
            run.Wait(2);
            Assert.Equal(before + 1, run.Server.Requests.Count(r => r.Opcode == 133));
            Assert.Equal("1234", run.Label("GameStartWnd/MoneyLabel"));
        }
    }

    [Fact]
    public void LuckyDrawSpinsTheWheelToTheAwardAndShowsTheGoods()
    {
        using (GameRun run = GameRun.InLobby("703 704 i:5 b:1 i:2 i:5\n"))
        {
            // Player.RewardWnd is set before MatButton is clicked.
            Player.RewardWnd = true;
            run.Click("MatButton");
            // The 50 leaves come from the login's enter reply.
            Assert.Equal("50", run.Label("RewardWnd/MyLeafLabel"));
            Assert.Equal("×5", run.Label("RewardWnd/Awards5/Label"));
            run.Click("BtnLuckyRollc");
            Assert.Equal("每次抽奖需要消耗1枚叶子是否继续！", run.Label("MessageBoxWnd/MessageLabel"));
            run.Click("MessageBoxWnd/OKButton");
            Assert.Contains(run.Server.Requests, r => r.Opcode == 703);
            run.Wait(5.5f);
            // Adding 1800, five full turns, before % 360 keeps the angle in 0 to 360 whatever its
            // sign. The wheel must stop within 10 degrees of 90.
            float z = (Scene.Find("BtnLuckyRollc").transform.localEulerAngles.z + 1800f) % 360f;
            Assert.InRange(z, 80f, 100f);
            Assert.Equal("X5", run.Label("HintAwardWnd/AwardList/Award1/AwardNumLabel"));
            Assert.Equal("钻石", run.Label("HintAwardWnd/AwardList/Award1/AwardNameLabel"));
        }
    }

    [Fact]
    public void LuckyDrawWithNoLeavesIsRefused()
    {
        using (GameRun run = Lobby("h:0 z:true " + Done + " b:3 b:0", ""))
        {
            // With no leaves, the draw is refused before the confirmation, so 703 never goes out.
            Player.Leave = 0;
            run.Click("MatButton");
            run.Click("BtnLuckyRollc");
            Assert.Equal("对不起您的叶子不足!", run.Label("MessageBoxWnd/MessageLabel"));
            Assert.DoesNotContain(run.Server.Requests, r => r.Opcode == 703);
        }
    }

    [Fact]
    public void AchievementsListAndClaimAFinishedOne()
    {
        using (GameRun run = GameRun.InLobby("1905 1906 i:2 i:0 i:201 i:2 i:5 i:3\n1901 1902 b:1 i:1 i:1 i:200\n"))
        {
            run.Click("AchievementBtn");
            Assert.Equal("完成5次单排", run.Label("AchievementItem(Clone)/AchievementDes"));
            Assert.Equal("5/5", run.Label("AchievementItem(Clone)/ProgressBarNumber"));
            // The last progress bar on screen belongs to the second achievement.
            Assert.Equal("3/10", Scene.ActiveObjects().Where(g => g.name == "ProgressBarNumber").Last().GetComponent<UILabel>().text);
            run.Click("AchievementItem(Clone)/OKBtn");
            PacketReader sent = run.Server.Requests.Last(r => r.Opcode == 1901).Fields();
            Assert.Equal(1, sent.ReadByte());
            // The claim sends the byte 1 and the int 101.
            Assert.Equal(101, sent.ReadInt());
            // OKBGs2 marks the achievement as claimed.
            Assert.True(run.Active("AchievementItem(Clone)/OKBGs2"));
            Assert.Equal("X200", run.Label("HintAwardWnd/AwardList/Award1/AwardNumLabel"));
        }
    }

    [Fact]
    public void TheWelfareDotGoesOffWhenNoAchievementWaitsAnyMore()
    {
        using (GameRun run = GameRun.InLobby("811 812 z:false z:true b:-1 z:false z:false\n1905 1906 i:2 i:0 i:201 i:2 i:5 i:3\n"))
        {
            Assert.True(run.Active("GameStartWnd/FuLiRed"));
            // Only the login lines stay, so later requests get no extra scripted replies.
            run.Server.LoadScript(GameRun.LoginScript);
            run.Click("AchievementBtn");
            run.Wait(1.1f);
            run.Click("AchievementWnd/CloseBtn");
            Assert.False(run.Active("GameStartWnd/AchievementRed"));
            Assert.False(run.Active("GameStartWnd/FuLiRed"));
        }
    }

    [Fact]
    public void AnAchievementReachedPopsItsAwardAndMovingOnClaimsIt()
    {
        using (GameRun run = GameRun.InLobby("1909 1910 i:1 i:201\n1901 1902 b:1 i:1 i:3 i:1\n"))
        {
            // The 1910 reply's achievement 201 pops AchAwardWnd with its award.
            Assert.Equal("X成就达成：上传1张海报 X 1", run.Label("AchAwardWnd/AchLabel"));
            Assert.Equal("时光之叶", run.Label("AchAwardWnd/AwardList/Award1/AwardNameLabel"));
            run.Click("AchAwardWnd/BtnAwardClose");
            PacketReader sent = run.Server.Requests.Last(r => r.Opcode == 1901).Fields();
            // Closing the window claims the achievement with the byte 2 and id 201.
            Assert.Equal(2, sent.ReadByte());
            Assert.Equal(201, sent.ReadInt());
            Assert.False(run.Active("AchAwardWnd"));
        }
    }

    [Fact]
    public void FirstRechargeGiftIsClaimedAfterRecharging()
    {
        // The last byte, 1, turns the first-charge state on; the 1114 reply lists the gift.
        using (GameRun run = Lobby("h:0 z:true " + Done + " b:3 b:1", "1113 1114 i:2 i:2 i:100 i:1 i:5000\n"))
        {
            run.Click("FirstButton");
            Assert.Equal("领取", run.Label("FirstChargeWnd/BtnAwardClose/OKLabel1"));
            Assert.Equal("X 5000", run.Label("FirstChargeWnd/AwardList/Award2/AwardNumLabel"));
            Assert.Equal("星星", run.Label("FirstChargeWnd/AwardList/Award3/AwardNameLabel"));
            run.Click("FirstChargeWnd/BtnAwardClose");
            Assert.Contains(run.Server.Requests, r => r.Opcode == 1113);
            Assert.False(run.Active("FirstChargeWnd"));
            Assert.Equal("X100", run.Label("HintAwardWnd/AwardList/Award1/AwardNumLabel"));
            // Once the gift is claimed, its lobby button hides.
            Assert.False(run.Active("GameStartWnd/FirstButton"));
        }
    }

    [Fact]
    public void AnotherServerLanguageSendsTheClientsLanguageAndNoPushIdIsSentWithoutThePushService()
    {
        // b:2 in the fourth slot leads the client to send 171 with the byte 3.
        using (GameRun run = Lobby("h:0 z:true " + Done + " b:2 b:0", "171 172 z:true\n"))
        {
            // The 171 request may come after login, so the test waits for it.
            Assert.True(run.Server.WaitFor(171, 2000));
            Assert.Equal(3, run.Server.Requests.Last(r => r.Opcode == 171).Fields().ReadByte());
            Assert.DoesNotContain(run.Server.Requests, r => r.Opcode == 2301);
        }
    }

    [Fact]
    public void APauseLongerThanEightMinutesReturnsToTheLoginWindow()
    {
        using (GameRun run = GameRun.InLobby(""))
        {
            EngineHost.Pause(true);
            EngineHost.Pause(false);
            Assert.True(run.Active("GameStartWnd"));
            EngineHost.Pause(true);
            // Moving the stamp back 481 s makes the pause look longer than 8 minutes (480 s). A
            // short pause, as just above, keeps the lobby.
            PauseDetectionUtil.timeStamp -= 481;
            EngineHost.Pause(false);
            run.Wait(0.1f);
            Assert.False(run.Active("GameStartWnd"));
            Assert.True(run.Active("GameLoginWnd"));
        }
    }

    [Fact]
    public void LobbyShowsThePlayerAndTheRedDotsAndItsTaskPrompt()
    {
        using (GameRun run = GameRun.InLobby("811 812 z:true z:true b:-1 z:true z:false\n"))
        {
            Assert.Equal("1", run.Label("GameStartWnd/NewLevelLabel"));
            // Exp 0 is the first rank.
            Assert.Equal("duanwei_01", Scene.Find("GameStartWnd/RankSprite").GetComponent<UISprite>().spriteName);
            Assert.Equal("0/100", run.Label("GameStartWnd/ProgressBarLabel"));
            Assert.Equal("50", run.Label("GameStartWnd/LeafLabel"));
            Assert.True(run.Active("GameStartWnd/DailyTaskRed"));
            Assert.True(run.Active("GameStartWnd/AchievementRed"));
            Assert.True(run.Active("GameStartWnd/EmailButtonred"));
            Assert.Equal("当前有可领取的任务，是否前往？", run.Label("MessageBoxWnd/MessageLabel"));
        }
    }

    [Fact]
    public void ANoticeShowsFirstAndItsButtonOpensTheSignInWindow()
    {
        using (GameRun run = Lobby("h:0 z:false " + Done + " b:3 b:0", "2001 2002 z:true i:1 s:公告 s:维护完成\n"))
        {
            Assert.Equal("公告", run.Label("NoticeWnd/TitleLabel"));
            Assert.Equal("　　维护完成", run.Label("NoticeWnd/NoticeLabel"));
            run.Click("NoticeWnd/IbtnSure");
            Assert.False(run.Active("NoticeWnd"));
            Assert.True(run.Active("SignWnd"));
        }
    }

    [Fact]
    public void AFailedRequestAsksTheLoginStatusAndLogsInAgain()
    {
        // "drop" leaves 1905 unanswered. The 168 reply b:2 leads to the relogin path.
        using (GameRun run = GameRun.InLobby("1905 drop\n167 168 b:2\n"))
        {
            run.Click("AchievementBtn");
            // The status query names player 20001.
            Assert.Equal(20001L, run.Server.Requests.Last(r => r.Opcode == 167).Fields().ReadLong());
            Assert.Equal("重新登录", run.Label("MessageBoxWnd/MessageLabel"));
            PacketReader login = run.Server.Requests.Last(r => r.Opcode == 3).Fields();
            // The short in front of the account name is read past without a check.
            login.ReadShort();
            Assert.Equal("player1", login.ReadUTF());
            // Logging in again ends with the enter-game request 101 as the last one sent.
            Assert.Equal(101, run.Server.Requests.Last().Opcode);
        }
    }

    [Fact]
    public void ALoginElsewhereQuitsTheProgramOnOK()
    {
        // The 168 reply b:1 reports a login on another device.
        using (GameRun run = GameRun.InLobby("1905 drop\n167 168 b:1\n"))
        {
            run.Click("AchievementBtn");
            Assert.Equal("您的账号在其他设备登录", run.Label("MessageBoxWnd/MessageLabel"));
            run.Click("MessageBoxWnd/OKButton");
            Assert.True(Application.quitRequested);
            int frame = Time.frameCount;
            run.Wait(1f);
            // The frame count stays the same across a 1 s wait, so no frames run after the quit.
            Assert.Equal(frame, Time.frameCount);
        }
    }

    [Fact]
    public void FailuresUpToSendMaxReturnToTheLoginWindow()
    {
        // Both the request and every status query go unanswered.
        using (GameRun run = GameRun.InLobby("1905 drop\n167 drop\n"))
        {
            run.Click("AchievementBtn");
            // The client asks 167 SEND_MAX - 1 times before giving up.
            Assert.Equal(Global.SEND_MAX - 1, run.Server.Requests.Count(r => r.Opcode == 167));
            Assert.Equal("服务器连接失败，点击确定返回登录界面", run.Label("MessageBoxWnd/MessageLabel"));
            run.Click("MessageBoxWnd/OKButton");
            run.Wait(0.1f);
            Assert.True(run.Active("GameLoginWnd"));
            Assert.False(run.Active("GameStartWnd"));
        }
    }

    [Fact]
    public void ANewUsersGuideRunsFromTheLoginReplyToItsUpdate()
    {
        // Singletons outlive a run in this process: a new user starts with no guide steps done.
        typeof(GuideManager).GetField("guideList", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(Singleton<GuideManager>.Instance, new System.Collections.Generic.List<string>());
        // The enter reply carries no guide steps, so the guide starts in the game window instead
        // of the lobby.
        using (GameRun run = Lobby("h:0 z:true s: b:3 b:0", ""))
        {
            Assert.False(run.Active("GameStartWnd"));
            Assert.True(run.Active("UploadGameRunWnd"));
            Assert.Equal("欢迎来到找不同的世界，先来试一局吧！", run.Label("YinDaoWnd/NewRoleYD/NewContent"));
            // The guide's Next button shows only after a delay, hence the 1.1 s wait.
            run.Wait(1.1f);
            Assert.True(run.Active("YinDaoWnd/NextBtn"));
            run.Click("NewRoleNextBtn");
            Assert.True(run.Active("YinDaoWnd/Sprite_Content_16"));
            // Steps 16 to 19 point at the level's sprites and the gift bag (step 17 moves on after 1 s of
            // real time); step 20 ends the guide.
            foreach (string point in new[] { "Sprite_01", "Sprite_02", "giftBag", "Sprite_03", "NewRoleNextBtn" })
            {
                // Each step waits 2.1 s of game time, is clicked, and then waits 1.2 s of real
                // time, which covers step 17's one-second real-time move.
                run.Wait(2.1f);
                run.Click(point);
                PlayerHost.Scene.Wait(1.2f, true);
            }
            // Ending the guide reports "zhuce#" through 1703 and opens the lobby with its MainAnim
            // overlay.
            Assert.Equal("zhuce#", run.Server.Requests.Last(r => r.Opcode == 1703).Fields().ReadUTF());
            Assert.True(run.Active("GameStartWnd"));
            Assert.True(run.Active("OpenLevelWnd/MainAnim"));
            run.Click("EmailButton");
            PlayerHost.Scene.Wait(0.5f, true);
            Assert.False(run.Active("OpenLevelWnd"));
            // Clicking EmailButton closes the overlay and adds "mainAnim#" to the reported steps.
            Assert.Equal("zhuce#mainAnim#", run.Server.Requests.Last(r => r.Opcode == 1703).Fields().ReadUTF());
        }
    }
}
