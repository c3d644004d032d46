/*
 * Tests for playing user-made levels, driven through the client's UI against a scripted server.
 * InList logs in to the lobby and opens the level list. InGame goes on from there: it picks an
 * author and waits for the game window. Both pass their steps through Then, which disposes the run
 * if a step throws. Each test replays Script, or a variant built with string.Replace, as the
 * server's replies. It then clicks UI paths and checks labels, open windows and the requests the
 * server recorded, read back field by field through Sent. Player is static client state that tests
 * set directly, such as diamonds, gold or flowers, before they act.
 */
using System.IO;
using System.Linq;
using Assets.Script.Common;
using GameServer;
using PlayerHost;
using Xunit;

/// <summary>
/// Playing user-made levels: the author list (UploadPrintXinWnd), loading and starting a level,
/// the game (UploadGameRunWnd), its win and loss windows, flowers, danmaku and report.
/// </summary>
public class LevelPlayTests
{
    // A 2x2 PNG, the level picture at the end of GetUpLoadIMGSTOC 1304.
    const string Png = "89504e470d0a1a0a0000000d4948445200000002000000020802000000fdd49a730000001049444154789c63f8cfc000440c100a001fee03fd8b5f14d40000000049454e44ae426082";

    // Author 30001 with one stage (level 501); the list also holds the player's own levels (20001).
    const string Author = "l:30001 s:Author1 b:2 i:5 i:12 s:Spring i:1 i:501 i:0 i:0 i:0 i:1012 i:7";
    const string Self = "l:20001 s:Player1 b:1 i:0 i:0 s: i:1 i:601 i:0 i:0 i:0 i:1012 i:1";
    // Two differences at Package sprites 1 and 2.
    const string Prints = "b:2 l:1 f:-100 f:50 f:1 f:1 f:0 l:2 f:120 f:-40 f:1 f:1 f:0";

    /// <summary>
    /// Each line names a request opcode, the opcode of the reply the server sends, and that reply's
    /// typed fields. Only the 1314 list line carries both Author and Self, so the count i:2 there
    /// means two rows. The 1320 filter reply holds Author alone, which is why row 20001 disappears
    /// after filtering. Replace-based variants in the tests rely on these exact substrings.
    /// </summary>
    const string Script = @"
201 202 b:0 i:0
1313 1314 i:2 " + Author + " " + Self + @"
1319 1320 i:1 " + Author + @"
1341 1342 i:0
1353 1354 i:1 i:1 i:1 l:30001 s:Author1 b:2 i:5 i:12 s:Spring i:1 i:501 i:0 i:0 i:0 i:1012
155 156 h:7 l:30001 i:0
1303 1304 " + Prints + " i:501 x:" + Png + @"
413 412 s:fight-501 b:1 i:501 z:false
1403 1404 " + Prints + @"
1345 1346 i:501 i:1 l:30002 s:Fan s:Nice
1813 1814 z:false
157 158 h:6 l:30001 s:Hi
151 152 h:3 l:30001 i:0
411 1406 b:0 i:3 i:1 i:1 i:50
1343 1344 z:true
1349 1350 z:true
2103 2104 z:true
";

    // DelayDo and the threaded picture request run on the wall clock.
    static void Real(float seconds)
    {
        Scene.Wait(seconds, true);
    }

    /// <summary>
    /// beforeStart is handed on to GameRun.InLobby. The star tests pass Sticker, which receives a
    /// directory. The 0.6 s of real time gives the list time to be built after the click.
    /// </summary>
    static GameRun InList(string script = Script, System.Action<string> beforeStart = null)
    {
        GameRun run = GameRun.InLobby(script, beforeStart);
        return Then(run, () =>
        {
            run.Click("HomemadeButton");
            Real(0.6f);
        });
    }

    /// <summary>
    /// pick defaults to the head button of author 30001's row; the fast-match test passes "FastBtn"
    /// instead.
    /// </summary>
    static GameRun InGame(string script = Script, System.Action<string> beforeStart = null, string pick = "30001/BtnEmailMessage/Player1Btn")
    {
        GameRun run = InList(script, beforeStart);
        return Then(run, () =>
        {
            run.Click(pick);
            // Polls every 0.1 s for at most 50 rounds, about 5 s, and stops as soon as the game
            // window exists. If it never appears, the assert below fails and Then disposes the
            // run.
            for (int i = 0; i < 50 && !Window<UploadGameRunWnd>.Exist; i++)
            {
                Real(0.1f);
            }
            Real(0.3f);
            Assert.True(Window<UploadGameRunWnd>.Exist);
        });
    }

    // Ends the run when a step fails, so that the next test finds the ports free.
    static GameRun Then(GameRun run, System.Action steps)
    {
        try
        {
            steps();
            return run;
        }
        catch
        {
            // The caller never receives the run when a step throws, so its using block cannot
            // dispose it. throw; then rethrows the original exception unchanged.
            run.Dispose();
            throw;
        }
    }

    static PacketReader Sent(GameRun run, short opcode)
    {
        // Takes the last matching request, so after repeated sends the newest one is checked. The
        // returned reader starts at the first field, and reads must follow the packet's field
        // order.
        Request request = run.Server.Requests.LastOrDefault(r => r.Opcode == opcode);
        Assert.True(request != null, "not sent: " + opcode);
        return request.Fields();
    }

    [Fact]
    public void TheListShowsTheAuthorsFilterAndHistoryAskTheServerAndAnAvatarAsksForThePlayer()
    {
        using (GameRun run = InList())
        {
            Assert.Equal("Author1", run.Label("30001/BtnEmailMessage/PlayerName1"));
            Assert.Equal("Spring", run.Label("30001/BtnEmailMessage/DekaronName"));
            Assert.Equal("12", run.Label("30001/BtnEmailMessage/Hotlabel"));
            Assert.Equal("Player1的关卡", run.Label("20001/BtnEmailMessage/DekaronName"));
            run.Click("30001/BtnEmailMessage/PlayerIcom1");
            // Another player's avatar sends 169 with that author's id as its only checked field.
            Assert.Equal(30001L, Sent(run, 169).ReadLong());

            run.Click("TypeBtn");
            // The state row starts at 3000 (不限); the user picks 3002 (最热), which goes out with type and sex.
            run.Click("StateBtn3");
            run.Click("ScreenOKBtn");
            Real(0.2f);
            PacketReader filter = Sent(run, 1319);
            Assert.Equal(3, filter.ReadInt());
            // The ten bytes between the first int and the state byte are skipped unchecked.
            filter.ReadBytes(10);
            Assert.Equal(3, filter.ReadByte());
            Assert.Equal(3002, filter.ReadInt());
            Assert.False(run.Active("ClassificationUI"));
            Assert.False(run.Active("20001"));

            run.Click("HistoryBtn");
            // History sends 1353 with a first int of 1. Its scripted reply lists author 30001
            // again, this time inside UploadHistoryWnd.
            Assert.Equal(1, Sent(run, 1353).ReadInt());
            Assert.Equal("Author1", run.Label("UploadHistoryWnd/UploadList/30001/BtnEmailMessage/PlayerName1"));
        }
    }

    [Fact]
    public void ChoosingAnAuthorLoadsThePictureAndMarkersAndStartsTheLevel()
    {
        using (GameRun run = InGame())
        {
            // 1303 asks for level 501's picture. The 1304 reply's x: field is what ends up in
            // 501.png.
            Assert.Equal(501, Sent(run, 1303).ReadInt());
            string png = AssetBundleLoger.ApplicationPersistentAssets + AssetBundleLoger.GetPathGap() + "501.png";
            // Each byte is turned into two lowercase hex digits, the same form as the Png
            // constant, so the file must match the reply byte for byte.
            Assert.Equal(Png, string.Concat(File.ReadAllBytes(png).Select(b => b.ToString("x2"))));
            PacketReader open = Sent(run, 413);
            // The start request 413 carries the byte 4, the level and the author's id.
            Assert.Equal(4, open.ReadByte());
            Assert.Equal(501, open.ReadInt());
            Assert.Equal(30001L, open.ReadLong());
            Assert.False(Window<UploadPrintXinWnd>.Exist);
            // The total is 2 because Prints holds two entries, and the barrage text "Nice" comes
            // from the scripted 1346 reply.
            Assert.Equal("2", run.Label("AllChipoints"));
            Assert.Equal("0", run.Label("CurrentChipoints"));
            Assert.Equal("Author1", run.Label("AttackName"));
            Assert.Equal("Lv.7", run.Label("UploadGameRunWnd/UploadGameRunUI/Rank"));
            Assert.Equal("Nice", run.Label("DisPlayBarrageUI/BarrageUI(Clone)"));
            Assert.True(run.Active("DifferentSpriteList/Point1"));
            // Only Point1 and Point2 exist for the two differences, so Point3 stays inactive.
            Assert.False(run.Active("DifferentSpriteList/Point3"));
        }
    }

    [Fact]
    public void FindingEveryDifferenceWinsAndReportsTheResult()
    {
        using (GameRun run = InGame())
        {
            // A click outside any difference leaves a ClickFalse marker and does not change the
            // count.
            run.Click("Bottom");
            Assert.True(run.Active("Bottom/ClickFalse(Clone)"));
            run.Click("DifferentSpriteList/Point1");
            Assert.Equal("1", run.Label("CurrentChipoints"));
            // Clicking an already found difference again does not count it twice; the count stays
            // 1.
            run.Click("DifferentSpriteList/Point1");
            Assert.Equal("1", run.Label("CurrentChipoints"));
            run.Click("DifferentSpriteList/Point2");
            // The win window opens after a delay, so 1.3 s of real time passes before the check.
            Real(1.3f);
            Assert.True(Window<LevelSucceedWnd>.Exist);
            PacketReader result = Sent(run, 411);
            // The result repeats the "fight-501" string from the 412 reply. The float after the
            // two bytes is read past without a check.
            Assert.Equal("fight-501", result.ReadUTF());
            Assert.Equal(1, result.ReadByte());
            Assert.Equal(3, result.ReadByte());
            result.ReadFloat();
            Assert.Equal(2, result.ReadInt());
            Assert.Equal(1, result.ReadInt());
            // The 3 and the 50 shown here match the i:3 and i:50 in the scripted 1406 reply.
            Assert.Equal("3", run.Label("RankLabel"));
            Assert.Equal("X50", run.Label("PrizeReward(Clone)/Label"));
            Assert.Equal("Author1", run.Label("Next/NextName"));
            run.Click("NextHome");
            Assert.True(Window<UploadPrintXinWnd>.Exist);
        }
    }

    [Fact]
    public void TheFastMatchPlaysTheListsOnlyAuthorAtHisLevel()
    {
        // The list reply is cut to one row, author 30001 alone, so the fast match has a single
        // author to land on.
        using (GameRun run = InGame(Script.Replace("i:2 " + Author + " " + Self, "i:1 " + Author), null, "FastBtn"))
        {
            Assert.Equal("Author1", run.Label("AttackName"));
            Assert.Equal("Lv.7", run.Label("UploadGameRunWnd/UploadGameRunUI/Rank"));
        }
    }

    [Fact]
    public void TheMagnifierAfterTheLastDifferenceLeavesTheCountAtTheTotal()
    {
        // The bag reply gets one entry (i:107 i:3), which gives BtnProp_01 stock to use.
        using (GameRun run = InGame(Script.Replace("201 202 b:0 i:0", "201 202 b:0 i:1 i:107 i:3")))
        {
            run.Click("DifferentSpriteList/Point1");
            run.Click("DifferentSpriteList/Point2");
            run.Click("BtnProp_01");
            // Both differences are found before the magnifier is used, so the count must stay at
            // the total, 2, rather than reach 3.
            Assert.Equal("2", run.Label("CurrentChipoints"));
        }
    }

    [Fact]
    public void FollowFollowsTheAuthor()
    {
        // The appended 1804 reply lets the follow request succeed.
        using (GameRun run = InGame(Script + "1803 1804 b:1 l:20001 l:30001 s:Author1 i:1 b:0 b:1 b:2\n"))
        {
            run.Click("FollowBtn");
            Assert.Equal(30001L, Sent(run, 1803).ReadLong());
            Assert.True(run.Active("FollowBtn/OkOrNo"));
            Assert.Equal("成功关注Author1", run.Label("MessageBoxWnd/MessageLabel"));
        }
    }

    [Fact]
    public void APropWithoutStockIsBoughtFromTheShopOrRefusedWithoutDiamonds()
    {
        using (GameRun run = InGame())
        {
            Player.Diamond = 5;
            run.Click("BtnProp_02");
            Assert.Equal("您的钻石数量不足", run.Label("MessageBoxWnd/MessageLabel"));
            // With too few diamonds, neither the use request 203 nor any purchase may go out.
            Assert.DoesNotContain(run.Server.Requests, r => r.Opcode == 203);
            // With diamonds the clock's buy button asks the shop for its look-0 Mall row 41, as a quick buy (2).
            Player.Diamond = 100;
            run.Click("BtnProp_02");
            Real(0.3f);
            PacketReader buy = Sent(run, 1103);
            Assert.Equal(41, buy.ReadInt());
            Assert.Equal(2, buy.ReadInt());
        }
    }

    [Fact]
    public void RunningOutOfTimeLosesAndRetryingCostsHundredGoldAndRestarts()
    {
        // The appended 205 reply accepts the retry payment.
        using (GameRun run = InGame(Script + "205 206 z:true\n"))
        {
            run.Click("DifferentSpriteList/Point1");
            // 21 s of game time runs out the level clock.
            run.Wait(21f);
            Assert.True(Window<LevelFailureWnd>.Exist);
            // Cleared so that the 413 read below is the retry's start, not the first one.
            run.Server.ClearRequests();
            run.Click("ResetGameBtn");
            PacketReader pay = Sent(run, 205);
            Assert.Equal(1, pay.ReadByte());
            Assert.Equal(100, pay.ReadInt());
            // 1000 gold minus the retry price of 100 leaves 900.
            Assert.Equal(900L, Player.Gode);
            PacketReader again = Sent(run, 413);
            Assert.Equal(4, again.ReadByte());
            Assert.Equal(501, again.ReadInt());
            Real(0.5f);
            Assert.False(Window<LevelFailureWnd>.Exist);
            // The retry starts the same level again, and the found count resets from 1 to 0.
            Assert.Equal("0", run.Label("CurrentChipoints"));
        }
    }

    [Fact]
    public void RetryingWithoutTheGoldIsRefused()
    {
        // With the 205 reply false, the payment is refused: gold stays 1000 and the failure window
        // stays open.
        using (GameRun run = InGame(Script + "205 206 z:false\n"))
        {
            run.Wait(21f);
            run.Click("ResetGameBtn");
            Assert.Equal("金币不足", run.Label("MessageBoxWnd/MessageLabel"));
            Assert.Equal(1000L, Player.Gode);
            Assert.True(Window<LevelFailureWnd>.Exist);
        }
    }

    [Fact]
    public void PausingStopsTheClockAndHomeLeavesTheLevel()
    {
        using (GameRun run = InGame())
        {
            run.Click("Stop_Game");
            // 25 s is longer than the 21 s that lost the level above, so the clock must be stopped
            // while paused.
            run.Wait(25f);
            Assert.False(Window<LevelFailureWnd>.Exist);
            run.Click("GoGameBtn");
            Assert.False(Window<GameStopWnd>.Exist);
            run.Click("Stop_Game");
            run.Click("HomeGameBtn");
            Assert.False(Window<UploadGameRunWnd>.Exist);
            Assert.True(Window<UploadPrintXinWnd>.Exist);
        }
    }

    // One difference drawn from sticker 10001, which the device already holds; three stars in the bag.
    static readonly string StarScript = Script.Replace(Prints, "b:1 l:10001 f:-100 f:50 f:1 f:1 f:0").Replace("201 202 b:0 i:0", "201 202 b:0 i:1 i:110 i:3") + "205 206 z:true\n";

    static void Sticker(string dir)
    {
        // Parses Png two hex digits at a time into Png.Length / 2 bytes and writes them as
        // atlas/10001.png under the given directory. It runs as beforeStart, so the file exists
        // before the level needs sticker 10001.
        File.WriteAllBytes(Directory.CreateDirectory(dir + "/atlas").FullName + "/10001.png", Enumerable.Range(0, Png.Length / 2).Select(i => System.Convert.ToByte(Png.Substring(i * 2, 2), 16)).ToArray());
    }

    [Fact]
    public void AStarMarksEachPictureDifferenceAndALossClosesItForTheFailureWindow()
    {
        using (GameRun run = InGame(StarScript, Sticker))
        {
            // The star is used at 8 s. The 13 s wait further on brings the total to 21 s, the same
            // point at which the level is lost in the time-out test.
            run.Wait(8f);
            run.Click("BtnProp_03");
            // Using the star sends 203 with the bag's item 110.
            Assert.Equal(110, Sent(run, 203).ReadInt());
            Assert.True(run.Active("GiftBagWnd/tipParent/tipDisObj(Clone)"));
            Assert.False(run.Active("GiftBagWnd/giftBag"));
            run.Wait(13f);
            Assert.True(Window<LevelFailureWnd>.Exist);
            // The loss closes GiftBagWnd itself, so the failure window is not covered by it.
            Assert.False(Window<GiftBagWnd>.Exist);
            run.Click("ResetGameBtn");
            Real(0.5f);
            Assert.False(Window<LevelFailureWnd>.Exist);
        }
    }

    [Fact]
    public void ASecondStarDuringTheBlessingPlacesTheTipAgainAndRenewsTheTime()
    {
        using (GameRun run = InGame(StarScript, Sticker))
        {
            run.Click("BtnProp_03");
            // The tip count is taken right after the first star, to compare against after the
            // second one.
            UnityEngine.Transform tips = PlayerHost.Scene.Find("GiftBagWnd/tipParent").transform;
            int count = tips.childCount;
            run.Wait(10.5f);
            // The second star comes at 10.5 s. Five more seconds reach 15.5 s, and the bag must
            // still be open at that point.
            run.Click("BtnProp_03");
            run.Wait(5f);
            Assert.True(Window<GiftBagWnd>.Exist);
            // The tips are placed again rather than added, so the child count stays unchanged.
            Assert.Equal(count, tips.childCount);
        }
    }

    [Fact]
    public void AQuickBoughtStarLeavesTheNextQuickBuyAndThePauseWindowsHomeWorking()
    {
        // The 1104 reply completes a quick buy, and the 203 reply accepts each use.
        using (GameRun run = InGame(Script + "1103 1104 b:1 i:1 i:30 b:1\n203 204 z:true i:107 i:0\n"))
        {
            run.Click("BtnProp_03");
            Real(0.3f);
            Assert.True(run.Active("GiftBagWnd/HapplyTimeing"));
            // One use (203) for each quick buy (1103).
            run.Click("BtnProp_02");
            Real(0.3f);
            // Uses come in click order: the star's 110 first, then BtnProp_02's 104.
            Assert.Equal(new[] { 110, 104 }, run.Server.Requests.Where(r => r.Opcode == 203).Select(r => r.Fields().ReadInt()));
            run.Click("Stop_Game");
            // Pausing hides the star's tips.
            Assert.False(run.Active("GiftBagWnd/tipParent"));
            run.Click("HomeGameBtn");
            Assert.False(Window<GiftBagWnd>.Exist);
            Assert.True(Window<UploadPrintXinWnd>.Exist);
        }
    }

    [Fact]
    public void ABlessedLevelShowsTheGiftBagWhoseClickSends1521AndShowsThe1522Reward()
    {
        // The 412 reply's flag is turned true to bless the level, and a 1522 reply is appended for
        // the bag's click.
        using (GameRun run = InGame(Script.Replace("i:501 z:false", "i:501 z:true") + "1521 1522 b:5 i:110 i:1\n"))
        {
            // The bag falls 2 to 5 s after the level's 412 and stays 4 s.
            run.Wait(5f);
            run.Click("GiftBagWnd/giftBag");
            // The bag sends 1521 with the byte 5. The "X1" shown afterwards matches the last field
            // of the scripted 1522 reply.
            Assert.Equal(5, Sent(run, 1521).ReadByte());
            Real(0.6f);
            Assert.Equal("X1", run.Label("AwardShoW(Clone)/AwardNumLabel"));
            Assert.False(run.Active("GiftBagWnd/giftBag"));
        }
    }

    [Fact]
    public void AStageThatAsksForFlowersOpensFlowersWndAndAFlowerIsBoughtWithDiamonds()
    {
        // Author's row gets two stages, 501 and then 502. The 1 right after 502 is the flower the
        // second stage asks for.
        string twoStages = Script.Replace("1313 1314 i:2 " + Author,
            "1313 1314 i:2 l:30001 s:Author1 b:2 i:5 i:12 s:Spring i:2 i:501 i:0 i:0 i:502 i:1 i:0 i:0 i:1012 i:7");
        using (GameRun run = InGame(twoStages))
        {
            FindBothDifferences(run);
            Assert.True(Window<FlowersWnd>.Exist);
            Assert.Equal("下一关为献花关卡需要献花1朵才可进入，您已经献花0朵。", run.Label("FlowersWnd/ShowLabel"));
            run.Click("FlowersWnd/FlowerBtn");
            PacketReader flower = Sent(run, 2103);
            // The flower request carries the author id, then two bytes both equal to 1.
            Assert.Equal(30001L, flower.ReadLong());
            Assert.Equal(1, flower.ReadByte());
            Assert.Equal(1, flower.ReadByte());
            Assert.Equal(1, Player.GiveFlowerNum);
            run.Server.ClearRequests();
            // The server now answers for the second stage, 502.
            run.Server.LoadScript(GameRun.LoginScript + twoStages.Replace("i:501 x:", "i:502 x:").Replace("b:1 i:501", "b:1 i:502"));
            run.Click("FlowersWnd/NextLevelBtn");
            Real(1f);
            Assert.Equal(502, Sent(run, 1303).ReadInt());
            Assert.False(Window<FlowersWnd>.Exist);
            // Member shows 2 for the second stage of the author's two, and the found count starts
            // again at 0.
            Assert.Equal("2", run.Label("UploadGameRunWnd/UploadGameRunUI/Member"));
            Assert.Equal("0", run.Label("CurrentChipoints"));
        }
    }

    [Fact]
    public void APaidFlowerInALevelCostsItsPriceOnceOnTheReply()
    {
        using (GameRun run = InGame())
        {
            Player.Diamond = 12;
            run.Click("GiveFlower");
            AssertOnePaidFlowerChargedOnTheReply(run);
        }
    }

    [Fact]
    public void TheFlowerAtTheEndOfAnAuthorsLevelsIsGivenAndCostsItsPriceOnce()
    {
        using (GameRun run = InGame())
        {
            FindBothDifferences(run);
            Player.Diamond = 12;
            // Next/NextZan is the flower button on the win window, reached after both differences
            // are found.
            run.Click("Next/NextZan");
            AssertOnePaidFlowerChargedOnTheReply(run);
        }
    }

    // Clears the level's two differences and waits for what follows the stage.
    static void FindBothDifferences(GameRun run)
    {
        run.Click("DifferentSpriteList/Point1");
        run.Click("DifferentSpriteList/Point2");
        // The same 1.3 s real-time wait as in the win test, for the delayed window to appear.
        Real(1.3f);
    }

    // One paid flower for author 30001 (2103) whose price, 5, is taken once, on the reply, from 12 diamonds.
    static void AssertOnePaidFlowerChargedOnTheReply(GameRun run)
    {
        Real(0.3f);
        PacketReader flower = Sent(run, 2103);
        Assert.Equal(30001L, flower.ReadLong());
        // The first byte is not checked. The second byte is 1 for a paid flower, as the bag test
        // shows with 0 for a flower taken from the bag.
        flower.ReadByte();
        Assert.Equal(1, flower.ReadByte());
        // 12 diamonds minus the price of 5 leaves 7, so the price was taken exactly once.
        Assert.Equal(7, Player.Diamond);
    }

    // The list's author 30001 with two stages, the second (502) asking for a flower; cleared first stage.
    static GameRun InFlowersWnd(string script, int flowers = 0)
    {
        // The replaced text ends in " l:20001", so only the 1314 list line, where Author is
        // followed by Self, gains the second stage. The 1320 and 1353 rows stay at one stage.
        GameRun run = InGame(Script.Replace("i:1 i:501 i:0 i:0 i:0 i:1012 i:7 l:20001", "i:2 i:501 i:0 i:0 i:502 i:1 i:0 i:0 i:1012 i:7 l:20001") + script);
        return Then(run, () =>
        {
            // The bag's flowers are set before the stage is cleared, so FlowersWnd opens with that
            // count.
            Player.Flowers = flowers;
            FindBothDifferences(run);
            Assert.True(Window<FlowersWnd>.Exist);
            run.Server.ClearRequests();
        });
    }

    [Fact]
    public void FlowersWndFollowsAnAuthorNotFollowedOnce()
    {
        using (GameRun run = InFlowersWnd("1803 1804 b:1 l:20001 l:30001 s:Author1 i:1 b:0 b:1 b:2\n"))
        {
            run.Click("FlowersWnd/HeadPortrait");
            run.Click("FlowersWnd/HeadPortrait");
            Assert.Equal(30001L, Sent(run, 1803).ReadLong());
            // The second click sends nothing; the message reports the author as already followed.
            Assert.Single(run.Server.Requests, r => r.Opcode == 1803);
            Assert.StartsWith("已经关注", run.Label("MessageBoxWnd/MessageLabel"));
        }
    }

    [Fact]
    public void AFlowerFromTheBagIsGivenBeforeDiamondsAreSpent()
    {
        using (GameRun run = InFlowersWnd("", 1))
        {
            // The single bag flower shows as "X 1".
            Assert.Equal("X 1", run.Label("FlowerBtn/FlowerNum"));
            foreach (int paid in new[] { 0, 1 })
            {
                run.Click("FlowersWnd/FlowerBtn");
                PacketReader flower = Sent(run, 2103);
                flower.ReadLong();
                flower.ReadByte();
                // The first flower comes from the bag (0) and the second is paid (1).
                Assert.Equal(paid, flower.ReadByte());
            }
            Assert.Equal("X 5", run.Label("FlowerBtn/FlowerNum"));
            Assert.Equal(0, Player.Flowers);
            // With the bag empty, the button shows the price 5 again. The starting 100 diamonds
            // minus that one price leaves 95.
            Assert.Equal(95, Player.Diamond);
        }
    }

    [Fact]
    public void AFlowerWithoutFlowersOrDiamondsIsRefused()
    {
        using (GameRun run = InFlowersWnd(""))
        {
            // 4 diamonds is one short of the price of 5, and the bag is empty.
            Player.Diamond = 4;
            run.Click("FlowersWnd/FlowerBtn");
            Assert.Equal("对不起您的钻石不足,是否前往充值？", run.Label("MessageBoxWnd/MessageLabel"));
            Assert.DoesNotContain(run.Server.Requests, r => r.Opcode == 2103);
        }
    }

    [Fact]
    public void ADanmakuIsSentForTheLevelAndAnEmptyOneIsRefused()
    {
        using (GameRun run = InGame())
        {
            run.Click("SendBarrBtn");
            run.Click("SettingBarrageUI/SearchBtn");
            Assert.Equal("请输入弹幕消息", run.Label("MessageBoxWnd/MessageLabel"));
            Assert.DoesNotContain(run.Server.Requests, r => r.Opcode == 1343);
            run.Type("SettingBarrageUI/Search", "Great");
            run.Click("SettingBarrageUI/SearchBtn");
            PacketReader danmaku = Sent(run, 1343);
            // The danmaku names level 501 before its text.
            Assert.Equal(501, danmaku.ReadInt());
            Assert.Equal("Great", danmaku.ReadUTF());
            Assert.Equal("发送成功", run.Label("MessageBoxWnd/MessageLabel"));
            Assert.False(Window<SettingBarrageUI>.Exist);
        }
    }

    [Fact]
    public void AReportNamesTheLevelTheAuthorAndTheChosenType()
    {
        using (GameRun run = InGame())
        {
            run.Click("UploadGameRunUI/ReportBtn");
            run.Type("ReportInput", "copied");
            run.Click("ReportType3");
            run.Click("ReportUI/ReportBtn");
            PacketReader report = Sent(run, 1349);
            // The report fields are: the byte 1, level 501 as a long, the typed text, the chosen
            // type 3, and the author's id.
            Assert.Equal(1, report.ReadByte());
            Assert.Equal(501L, report.ReadLong());
            Assert.Equal("copied", report.ReadUTF());
            Assert.Equal(3, report.ReadByte());
            Assert.Equal(30001L, report.ReadLong());
            Assert.Equal("感谢您的举报，我们将在24小时内核实并处理。", run.Label("MessageBoxWnd/MessageLabel"));
        }
    }

    [Fact]
    public void AnEmptySearchIsRefusedAndASearchWithoutResultsSaysSo()
    {
        using (GameRun run = InList())
        {
            run.Click("SearchBtn");
            Assert.Equal("请输入搜索内容", run.Label("MessageBoxWnd/MessageLabel"));
            Assert.DoesNotContain(run.Server.Requests, r => r.Opcode == 1341);
            run.Type("Search", "cats");
            run.Click("SearchBtn");
            // The 1342 reply i:0 returns no rows, which produces the no-results message.
            Assert.Equal("cats", Sent(run, 1341).ReadUTF());
            Assert.Equal("对不起没有你搜索的类型", run.Label("MessageBoxWnd/MessageLabel"));
        }
    }

    [Fact]
    public void ViewingOneselfIsRefused()
    {
        using (GameRun run = InList())
        {
            // Row 20001 is the player's own level, so the avatar click is refused before any 169
            // goes out.
            run.Click("20001/BtnEmailMessage/PlayerIcom1");
            Assert.Equal("您不能查看自己", run.Label("MessageBoxWnd/MessageLabel"));
            Assert.DoesNotContain(run.Server.Requests, r => r.Opcode == 169);
        }
    }
}
