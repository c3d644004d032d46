/*
 * Each test here logs into the lobby with a reply script (Follows, Dave(n), Profile or an inline
 * one) and drives the social windows. It then checks labels, the message box, and the fields of
 * the latest request sent for a given opcode. Variants swap reply fields with string.Replace, and
 * some tests call run.Server.LoadScript mid-test so later requests get different replies. RealWait
 * runs frames against the wall clock for windows that appear after a delay. The friends and give
 * windows are opened directly, one of them by reflection.
 */
using System;
using System.IO;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// The social jobs: follow lists and search, follow and unfollow, own profile, another player's
/// pages, ranking, and the old friends and give windows that no code opens.
/// </summary>
public class SocialTests
{
    // Alice is mutual, Bob is followed, Carol is a fan; Dave (30004) is found by search.
    private const string Follows = @"
1801 1802 i:3 l:20001 l:30001 s:Alice i:1 b:3 b:1 b:2 l:20001 l:30002 s:Bob i:1 b:2 b:0 b:1 l:20001 l:30003 s:Carol i:1 b:1 b:0 b:2
155 156 h:12 l:30001 i:0
157 158 h:1 l:30001 s:Hi
1803 1804 b:1 l:20001 l:30004 s:Dave i:1 b:2 b:1 b:1
1805 1806 b:1 l:30002
1811 1812 i:1 l:30004 b:4 i:1700000000 s:Dave b:1
1813 1814 z:false
1815 1816 i:1 i:1 i:1 s:Dave l:30004 i:1 i:0
";

    // Dave's panel (169) and page (145: one board post, 5 flowers, uploads as given).
    private static string Dave(int uploads)
    {
        // Extends Follows with the replies needed to view this player's panel and page; uploads
        // fills a field of the 145 reply, and the tests pass 0 to have a challenge refused and 2
        // to have it allowed.
        return Follows + @"
169 170 l:30004 b:1 s:""I make levels"" b:0 s:Dave
149 150 l:30004 b:1
145 146 l:30004 s:sig i:1 l:30001 s:Alice i:7 h:1 s:""Nice levels"" i:2 i:5 h:3 h:2 h:10 i:0 i:" + uploads + @" i:4 i:0 l:0 s:
151 152 h:1 l:30004 i:0
153 154 h:1 l:30004 i:0
141 142 z:true
1315 1316 h:0
";
    }

    // Own profile: one board post from Alice, follow privacy 1; every change succeeds.
    private const string Profile = @"
147 148 h:3 i:5 h:2 i:0 i:1 h:10 i:100 i:0 i:1 l:0 s:
125 126 s:Old
139 140 l:20001 s:Player1 h:1 l:30001 s:Alice i:7 h:1 s:""Hello Player1"" i:2 i:1
117 118
119 120 z:true
123 124 z:true
127 128 z:true
135 136 z:true
137 138 z:true
141 142 z:true
1817 1818 z:true
";

    /// <summary>
    /// Base64 picture bytes, decoded with Convert.FromBase64String, then either written as a file
    /// or hex-encoded into an x: reply field.
    /// </summary>
    private const string Png = "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNk+M9QDwADhgGAWjR9awAAAABJRU5ErkJggg==";

    /// <summary>
    /// LastOrDefault gives null when the opcode was never sent, so tests can Assert.Null to prove
    /// nothing went out.
    /// </summary>
    private static Request Last(GameRun run, short opcode)
    {
        return run.Server.Requests.LastOrDefault(r => r.Opcode == opcode);
    }

    /// <summary>Runs frames at the pace of the clock: the delayed calls (DelayDo) count real seconds.</summary>
    private static void RealWait(float seconds)
    {
        PlayerHost.Scene.Wait(seconds, true);
    }

    private static string Message(GameRun run)
    {
        // Text of the message box used for prompts, refusals and confirmations.
        return run.Label("MessageBoxWnd/MessageLabel");
    }

    [Fact]
    public void FollowListsShowFriendsFollowingAndFansTabs()
    {
        using (GameRun run = GameRun.InLobby(Follows))
        {
            run.Click("FriendButton");
            RealWait(0.5f);
            Assert.Equal("Alice", run.Label("FriendsList/Fellow0/Name"));
            Assert.Equal("Hi", run.Label("FriendsList/Fellow0/autographName"));
            // Two players are followed (the mutual one and the followed one), and one is a friend.
            Assert.Equal("2", run.Label("FollowNum"));
            Assert.Equal("1", run.Label("FriendsNum"));
            run.Click("ViewFollowBtn");
            Assert.Equal("Bob", run.Label("FriendsListFellow/Fellow1/Name"));
            run.Click("ViewFansBtn");
            // The fans tab labels a fan who is already mutual as 互相关注 before any click.
            Assert.Equal("互相\n关注", run.Label("FriendsListFans/Fellow0/CancelBtn/Cancellabel"));
            Assert.Equal("Carol", run.Label("FriendsListFans/Fellow1/Name"));
            // Following a fan back sends her id once; the label turns mutual.
            run.Click("FriendsListFans/Fellow1/CancelBtn");
            Assert.Equal(30003L, Last(run, 1803).Fields().ReadLong());
            Assert.Equal("互相\n关注", run.Label("FriendsListFans/Fellow1/CancelBtn/Cancellabel"));
        }
    }

    [Fact]
    public void FollowingAFanBackListsHerInFriendsAndFollowing()
    {
        using (GameRun run = GameRun.InLobby(Follows))
        {
            run.Click("FriendButton");
            run.Click("ViewFansBtn");
            // The follow answers 2 (mutual), and the list now has Carol in group 3.
            run.Server.LoadScript(GameRun.LoginScript + Follows.Replace("1803 1804 b:1", "1803 1804 b:2").Replace("s:Carol i:1 b:1", "s:Carol i:1 b:3"));
            run.Click("FriendsListFans/Fellow1/CancelBtn");
            run.Click("FriendsBtn");
            // She now sits second in friends and third in following, after the existing rows.
            Assert.Equal("Carol", run.Label("FriendsList/Fellow1/Name"));
            run.Click("ViewFollowBtn");
            Assert.Equal("Carol", run.Label("FriendsListFellow/Fellow2/Name"));
        }
    }

    [Fact]
    public void ClosingTheSearchLandsOnTheFollowingTab()
    {
        using (GameRun run = GameRun.InLobby(Follows))
        {
            run.Click("FriendButton");
            run.Type("Search", "Da");
            run.Click("SearchBtn");
            run.Click("BtnCloseSearch");
            // Closing the search lands on the following tab, not the friends tab.
            Assert.False(run.Active("FriendsList/Fellow0"));
            Assert.Equal("Bob", run.Label("FriendsListFellow/Fellow1/Name"));
        }
    }

    [Fact]
    public void EmptyFollowListTellsThereAreNoFriends()
    {
        // An empty follow list: each tab reports that it has nothing to show.
        using (GameRun run = GameRun.InLobby("1801 1802 i:0"))
        {
            run.Click("FriendButton");
            Assert.Equal("没有好友", Message(run));
            run.Click("ViewFansBtn");
            Assert.Equal("没有粉丝", Message(run));
        }
    }

    [Fact]
    public void SearchRefusesAnEmptyNameThenPagesTheResults()
    {
        // The variant makes page 2 the last page, so the second DownPage is refused.
        using (GameRun run = GameRun.InLobby(Follows.Replace("1815 1816 i:1 i:1", "1815 1816 i:1 i:2")))
        {
            run.Click("FriendButton");
            run.Click("SearchBtn");
            Assert.Equal("请输入搜索内容", Message(run));
            // An empty search text only shows a prompt; 1815 is never sent.
            Assert.Null(Last(run, 1815));
            run.Type("Search", "Da");
            run.Click("SearchBtn");
            PacketReader sent = Last(run, 1815).Fields();
            Assert.Equal("Da", sent.ReadUTF());
            // 1815 carries the search text and the page, starting at 1.
            Assert.Equal(1, sent.ReadInt());
            Assert.Equal("Dave", run.Label("SearchItem1/Name"));
            Assert.False(run.Active("SearchItem2"));
            run.Click("UpPage");
            Assert.Equal("当前为第一页", Message(run));
            run.Click("DownPage");
            sent = Last(run, 1815).Fields();
            Assert.Equal("Da", sent.ReadUTF());
            Assert.Equal(2, sent.ReadInt());
            run.Click("DownPage");
            Assert.Equal("当前为最后一页", Message(run));
            // A new search starts again from the first page.
            run.Type("Search", "Dave");
            run.Click("SearchBtn");
            sent = Last(run, 1815).Fields();
            Assert.Equal("Dave", sent.ReadUTF());
            // The page resets to 1 for a new search text.
            Assert.Equal(1, sent.ReadInt());
        }
    }

    [Fact]
    public void FollowingAPlayerFromHisPanelAndReadingHisFeed()
    {
        // The follow answers 2: Dave already follows me.
        using (GameRun run = GameRun.InLobby(Dave(0).Replace("1803 1804 b:1", "1803 1804 b:2")))
        {
            run.Click("FriendButton");
            run.Type("Search", "Dave");
            run.Click("SearchBtn");
            run.Click("SearchItem1/SelBtn");
            // Choosing a search result asks for that player's panel by id with 169.
            Assert.Equal(30004L, Last(run, 169).Fields().ReadLong());
            Assert.Equal("Dave", run.Label("SeePanelWnd/SeeUI/SeeNameLabel"));
            Assert.Equal("点击头像关注玩家", run.Label("SeePanelWnd/SeeUI/FollowBtnLabel"));
            run.Click("SeePanelWnd/SeeUI/FollowBtn");
            Assert.Equal(30004L, Last(run, 1803).Fields().ReadLong());
            Assert.Equal("点击头像取消关注", run.Label("SeePanelWnd/SeeUI/FollowBtnLabel"));
            // Because the follow reply was 2, the follow is mutual and the mutual mark shows.
            Assert.True(run.Active("SeePanelWnd/SeeUI/ORSprite"));
            run.Click("SeePanelWnd/SeeUI/Dynamic");
            // The feed tab sends 1811 with the player's id.
            Assert.Equal(30004L, Last(run, 1811).Fields().ReadLong());
            Assert.Equal("Dave自制关卡更新了", run.Label("SeePanelWnd/DongtaiUI/DongtaiGrid/FriendMessageUI(Clone)/MiaoShuLabel"));
        }
    }

    [Fact]
    public void UnfollowingFromTheFollowingTabRemovesThePlayer()
    {
        using (GameRun run = GameRun.InLobby(Follows))
        {
            run.Click("FriendButton");
            run.Click("ViewFollowBtn");
            run.Click("FriendsListFellow/Fellow1/Additional/SeeBtn");
            Assert.Equal("Bob", run.Label("NewFriendsWnd/SeeUI/SeeNameLabel"));
            run.Click("NewFriendsWnd/SeeUI/FollowBtn");
            // On the following tab, the panel's button unfollows: 1805 carries the id and the row
            // is removed.
            Assert.Equal(30002L, Last(run, 1805).Fields().ReadLong());
            Assert.False(run.Active("FriendsListFellow/Fellow1"));
        }
    }

    [Fact]
    public void AnotherPlayersPageTakesAMessageAndRefusesAChallengeWithoutLevels()
    {
        // Dave is in the club Reds; Player1 is in none.
        using (GameRun run = GameRun.InLobby(Dave(0).Replace("i:4 i:0 l:0 s:", "i:4 i:0 l:6001 s:Reds")))
        {
            run.Click("FriendButton");
            run.Type("Search", "Dave");
            run.Click("SearchBtn");
            run.Click("SearchItem1/SelBtn");
            run.Click("SeePanelWnd/SeeUI/SeePerBtn");
            RealWait(0.3f);
            // 145 fetches the player's page by id; the club name comes from the reply, while the
            // viewer's own ClubId stays 0.
            Assert.Equal(30004L, Last(run, 145).Fields().ReadLong());
            Assert.Equal("Dave", run.Label("SeePersonalWnd/NameLabel"));
            Assert.Equal("社团：Reds", run.Label("SeePersonalWnd/ClubLabel"));
            Assert.Equal(0L, Player.ClubId);
            Assert.Equal("5", run.Label("SeePersonalWnd/LikeLabel"));
            Assert.Equal("Nice levels", run.Label("SeePersonalWnd/MessageUI/Message/0/RoleLabel"));
            // With one board post, there is no button for more posts.
            Assert.False(run.Active("SeePersonalWnd/MessageUI/mMNumberBtn"));
            Assert.Equal("关注", run.Label("AddFriendsBtn/AddFriendsBtnLabel"));
            run.Click("WriteMessageBtn");
            run.Type("WriteMessageInput", "Great");
            run.Click("WriteMessage/UploadBtn");
            PacketReader sent = Last(run, 141).Fields();
            // A board message to another player starts with byte 0 and the target id; one string
            // is skipped before the text.
            Assert.Equal(0, sent.ReadByte());
            Assert.Equal(30004L, sent.ReadLong());
            sent.ReadUTF();
            Assert.Equal("Great", sent.ReadUTF());
            Assert.Equal("Great", run.Label("SeePersonalWnd/MessageUI/Message/MessagesUI(Clone)/RoleLabel"));
            run.Click("CombatGainsBtn");
            run.Click("GameRunBtn");
            Assert.Equal("没有自制关卡，无法挑战", Message(run));
            // The page was built with 0 uploads, so the challenge is refused and no 1315 goes out.
            Assert.Null(Last(run, 1315));
        }
    }

    [Fact]
    public void ChallengingAPlayerWithLevelsAsksForThem()
    {
        // The ranking row's id 12345678910 is beyond the int range; the test checks that it
        // reaches 1315 whole, through page and challenge.
        using (GameRun run = GameRun.InLobby(Dave(2) + "601 602 b:1 b:1 l:12345678910 s:Dave i:1 i:40 b:1\n201 202 b:0 i:0"))
        {
            run.Click("RankingButton");
            run.Wait(0.3f);
            run.Click("12345678910/BtnAdd");
            run.Wait(0.3f);
            run.Click("CombatGainsBtn");
            run.Click("GameRunBtn");
            Assert.Equal(12345678910L, Last(run, 1315).Fields().ReadLong());
        }
    }

    [Fact]
    public void RankingTabsShowMyRankAndARowOpensThatPlayer()
    {
        string ranks = "601 602 b:1 b:2 l:30001 s:Alice i:1 i:40 b:2 l:20001 s:Player1 i:2 i:12 b:1\n169 170 l:30001 b:2 s:x b:0 s:Alice\n149 150 l:30001 b:2";
        using (GameRun run = GameRun.InLobby(ranks))
        {
            run.Click("RankingButton");
            run.Wait(0.3f);
            // The ranking request's leading byte names the tab: 1 here, 3 for the integral tab.
            Assert.Equal(1, Last(run, 601).Fields().ReadByte());
            Assert.Equal("第 2 名", run.Label("MyRank1"));
            Assert.Equal("Alice", run.Label("PersonageMessage1/30001/NameLabel"));
            // Exps above the ranks' first totals show rising ranks too.
            run.Server.LoadScript(GameRun.LoginScript + "601 602 b:3 b:5 l:20001 s:Player1 i:7 i:300 b:1 l:30002 s:B i:8 i:900 b:1 l:30003 s:C i:9 i:1500 b:1 l:30004 s:D i:10 i:1800 b:1 l:30005 s:E i:11 i:2500 b:1");
            run.Click("BtnIntegralList");
            Assert.Equal(3, Last(run, 601).Fields().ReadByte());
            Assert.Equal("第 7 名", run.Label("MyRank3"));
            string[] sprites = { "duanwei_04", "duanwei_07", "duanwei_09", "tu_cn_12", "tu_cn_11" };
            for (int i = 0; i < sprites.Length; i++)
            {
                // The first row is the player's own (20001); the others are 30002 to 30005, i.e.
                // 30001 + i.
                Assert.Equal(sprites[i], PlayerHost.Scene.Find("PersonageMessage3/" + (i == 0 ? 20001 : 30001 + i) + "/IntegralShow").GetComponent<UISprite>().spriteName);
            }
            // Switching tabs hides the first tab's list.
            Assert.False(run.Active("PersonageMessage1"));
            // The original ranks are restored so that the like tab has a row 30001 whose head
            // opens that player's panel.
            run.Server.LoadScript(GameRun.LoginScript + ranks);
            run.Click("BtnLikeList");
            run.Click("PersonageMessage1/30001/HeadPortrait");
            Assert.Equal(30001L, Last(run, 169).Fields().ReadLong());
            Assert.Equal("Alice", run.Label("SeePanelWnd/SeeUI/SeeNameLabel"));
        }
    }

    [Fact]
    public void AProfileOpenedFromTheLevelRankingReturnsToIt()
    {
        using (GameRun run = GameRun.InLobby(Dave(0) + "1307 1308 b:1 h:0\n1351 1352 i:1 l:12345678910 s:Dave i:3 f:0.5 b:1"))
        {
            run.Click("UploadButton");
            RealWait(0.3f);
            run.Click("RankingBtn");
            run.Click("12345678910/BtnAdd");
            // From the level ranking, the add button opens the page directly with 145 and hides
            // the ranking.
            Assert.Equal(12345678910L, Last(run, 145).Fields().ReadLong());
            Assert.False(run.Active("UploadRankingWnd"));
            // A wait of just over a second lets the page's close button take clicks.
            run.Wait(1.1f);
            run.Click("SeePersonalWnd/ClosBtn");
            // Closing returns to the level ranking, not to the general ranking window.
            Assert.True(run.Active("UploadRankingWnd"));
            Assert.False(run.Active("RankingListWnd"));
        }
    }

    [Fact]
    public void LookingAtMyselfInTheRankingIsRefused()
    {
        using (GameRun run = GameRun.InLobby("601 602 b:1 b:1 l:20001 s:Player1 i:1 i:12 b:1"))
        {
            run.Click("RankingButton");
            run.Wait(0.3f);
            run.Click("PersonageMessage1/20001/HeadPortrait");
            // The player's own row is refused, and no panel request is sent.
            Assert.Equal("您不能查看自己", Message(run));
            Assert.Null(Last(run, 169));
        }
    }

    [Fact]
    public void OwnProfileSignatureBoardReplyAndFollowPrivacy()
    {
        // The variant stores follow privacy 2 instead of 1.
        using (GameRun run = GameRun.InLobby(Profile.Replace("i:0 i:1 l:0", "i:0 i:2 l:0")))
        {
            run.Click("TextureBG_02");
            RealWait(0.8f);
            Assert.Equal("Old", run.Label("LableList/Label"));
            run.Click("WriteTextBtns");
            run.Type("WriteText", "New words");
            run.Click("Message/UploadBtn");
            // 127 carries only the new signature text.
            Assert.Equal("New words", Last(run, 127).Fields().ReadUTF());
            Assert.Equal("设置成功", Message(run));
            Assert.Equal("New words", run.Label("LableList/Label"));

            run.Click("MessageBtn");
            Assert.Equal("Hello Player1", run.Label("MesssageGrid/0/RoleLabel"));
            run.Click("MesssageGrid/0");
            run.Type("WriteText_Mess", "Thanks");
            run.Click("UploadBtn_Mess");
            PacketReader sent = Last(run, 141).Fields();
            // A reply on the own board starts with byte 1 and the poster's id, skips a string,
            // then sends the text and 7, the int that follows the poster's name in the board
            // reply.
            Assert.Equal(1, sent.ReadByte());
            Assert.Equal(30001L, sent.ReadLong());
            sent.ReadUTF();
            Assert.Equal("Thanks", sent.ReadUTF());
            Assert.Equal(7, sent.ReadInt());
            Assert.Equal("Thanks", run.Label("MesssageGrid/0/UserLabel"));

            // OK without a tap keeps the stored type 2.
            run.Click("OpenAttention");
            run.Click("AttentionSetBtn");
            Assert.Equal(2, Last(run, 1817).Fields().ReadInt());
            run.Click("OpenAttention");
            run.Click("Attention3");
            run.Click("AttentionSetBtn");
            Assert.Equal(3, Last(run, 1817).Fields().ReadInt());
            Assert.Equal(3, Player.FollowType);
            // Saving closes the privacy panel and updates Player.FollowType.
            Assert.False(run.Active("AttentionSetUI"));
        }
    }

    [Fact]
    public void AnEmptyAvatarReplyLeavesTheOtherPostersAvatar()
    {
        // Five posts from Alice, whose avatar comes back; the sixth, on the next page, from Bob, who has none.
        string board = Profile.Replace("h:1 l:30001 s:Alice i:7 h:1 s:\"Hello Player1\" i:2", "h:6 " + string.Concat(Enumerable.Repeat("l:30001 s:Alice i:7 h:1 s:Hey i:2 ", 5)) + "l:30002 s:Bob i:8 h:1 s:Hi i:1");
        // BitConverter.ToString gives "AB-CD" pairs; removing the dashes yields the plain hex an
        // x: field takes.
        using (GameRun run = GameRun.InLobby(board + "155 156 h:15 l:30001 i:67 x:" + BitConverter.ToString(Convert.FromBase64String(Png)).Replace("-", "")))
        {
            run.Click("TextureBG_02");
            RealWait(0.8f);
            run.Click("MessageBtn");
            // The replacement answers the sixth poster's avatar request with no picture.
            run.Server.LoadScript(GameRun.LoginScript + board + "155 156 h:15 l:30002 i:0");
            run.Click("mMNumberBtn");
            RealWait(0.3f);
            Assert.Equal("Hi", run.Label("MesssageGrid/5/RoleLabel"));
            // Row 0 must keep its earlier avatar, 1 pixel wide, after the empty reply for a later
            // row.
            Assert.Equal(1, PlayerHost.Scene.Find("MesssageGrid/0/UseHeadSprite").GetComponent<UITexture>().mainTexture.width);
        }
    }

    [Fact]
    public void AnEmptyBoardReplyIsRefused()
    {
        using (GameRun run = GameRun.InLobby(Profile))
        {
            run.Click("TextureBG_02");
            RealWait(0.8f);
            run.Click("MessageBtn");
            run.Click("MesssageGrid/0");
            run.Click("UploadBtn_Mess");
            Assert.Equal("请输入", Message(run));
            // An empty reply is refused with a prompt and sends no 141.
            Assert.Null(Last(run, 141));
        }
    }

    [Fact]
    public void OwnAvatarAndLifePhotoGoUpFromAPictureFile()
    {
        string photos = "129 130 b:1 s:a.png i:67 x:" + BitConverter.ToString(Convert.FromBase64String(Png)).Replace("-", "");
        using (GameRun run = GameRun.InLobby(Profile + photos))
        {
            run.Click("TextureBG_02");
            RealWait(0.8f);
            // As the picture picker leaves it: the file in the persistent folder, its name and path.
            File.WriteAllBytes(Path.Combine(run.Persistent, "me.png"), Convert.FromBase64String(Png));
            Player.Filename = "me.png";
            Player.FilePath = Path.Combine(run.Persistent, "me.png");
            run.Click("AvatarBtns");
            // The avatar request 123 ends with the raw bytes of the file named in Player.FilePath.
            Assert.Equal(Convert.FromBase64String(Png), Last(run, 123).Fields().ReadRest());
            Assert.Equal("设置 成功", Message(run));

            run.Click("Server_picture");
            PacketReader sent = Last(run, 135).Fields();
            // The life photo request starts with byte 1 and then the file name.
            Assert.Equal(1, sent.ReadByte());
            Assert.Equal("me.png", sent.ReadUTF());
            Assert.Equal("成功", Message(run));
            // Waits for the photo list from the 130 reply, which lists a.png.
            RealWait(0.5f);
            run.Click("PhotoGrid/0");
            run.Click("Del_picture");
            PacketReader del = Last(run, 137).Fields();
            del.ReadByte();
            del.ReadByte();
            // The delete request has two unchecked bytes, then the file name from the list.
            Assert.Equal("a.png", del.ReadUTF());
            Assert.Equal("删除成功", Message(run));
        }
    }

    [Fact]
    public void VoiceRecordingWithoutAMicrophoneUploadsNothing()
    {
        using (GameRun run = GameRun.InLobby(Profile))
        {
            run.Click("TextureBG_02");
            RealWait(0.8f);
            run.Click("VoiceBtns");
            GameObject record = PlayerHost.Scene.Find("AudioBtn");
            // Pressing and releasing by calling onPress directly, since recording is driven by the
            // press and release events.
            UIEventListener.Get(record).onPress(record, true);
            Assert.Equal("正在录制......", run.Label("audioLabel"));
            UIEventListener.Get(record).onPress(record, false);
            Assert.Equal("录制结束", run.Label("audioLabel"));
            run.Click("AudioServerBtn");
            // With no recording made, the upload button sends no 119.
            Assert.Null(Last(run, 119));
        }
    }

    [Fact]
    public void OldFriendsWindowListsAddsRecommendsAndDeletes()
    {
        string script = "1001 1002 i:2 l:20001 l:30001 s:Alice i:2 b:1 b:1 i:0 l:20001 l:12345678910 s:Big i:2 b:1 b:1 i:0 i:0\n907 908 h:0\n1003 1004 b:1 l:20001 l:30004 s:Dave i:1 b:1 b:0 i:0\n1007 1008 b:1 l:30001\n1011 1012 b:0";
        using (GameRun run = GameRun.InLobby(script))
        {
            // FriendsWnd is internal to the game assembly: Window<FriendsWnd>.Instance.Open() by reflection.
            Type wnd = typeof(Window<>).MakeGenericType(typeof(GiveWnd).Assembly.GetType("FriendsWnd"));
            object friends = wnd.GetProperty("Instance").GetValue(null);
            wnd.GetMethod("Open").Invoke(friends, null);
            run.Wait(0.1f);
            // Opening the window asks for 907 at once.
            Assert.NotNull(Last(run, 907));
            Assert.Equal("2", run.Label("NowFriendsLabel"));
            Assert.Equal("Alice", run.Label("FriendsList1/Friends0/Name"));
            run.Click("BtnAddFriends");
            Assert.Equal("20001", run.Label("MyIDLabel"));
            // A name is no id: nothing is sent.
            run.Type("Input", "Dave");
            run.Click("BtnSearch");
            // Only a numeric id is searched.
            Assert.Null(Last(run, 1003));
            run.Type("Input", "30004");
            run.Click("BtnSearch");
            PacketReader add = Last(run, 1003).Fields();
            // The add request skips a string and carries the id as a long.
            add.ReadUTF();
            Assert.Equal(30004L, add.ReadLong());
            run.Click("BtnReturn");
            run.Click("BtnFriendsRecommend");
            Assert.NotNull(Last(run, 1011));
            run.Click("BtnFriendsRecommend");
            run.Click("Friends0/BtnDisLike");
            Assert.Equal("是否删除", Message(run));
            run.Click("OKButton");
            // Confirming the delete sends 1007 with the first row's id, and that row is removed.
            Assert.Equal(30001L, Last(run, 1007).Fields().ReadLong());
            Assert.False(run.Active("FriendsList1/Friends0"));
            // Giving to all skips the deleted row; a long id opens that friend's page.
            run.Click("BtnOneClickAway");
            Assert.Equal("已赠送", run.Label("Friends1/Btnlike1/Label"));
            run.Click("FriendsList1/Friends1");
            // Clicking a row opens that player's page with the full long id.
            Assert.Equal(12345678910L, Last(run, 145).Fields().ReadLong());
        }
    }

    [Fact]
    public void GiveWindowCountsFlowersInDiamondsAndSendsThem()
    {
        using (GameRun run = GameRun.InLobby("201 202 b:0 i:0\n2103 2104 z:false"))
        {
            // Set before Open because the window sends to this id.
            Player.EnemyId = 30004;
            Window<GiveWnd>.Instance.Open();
            Assert.NotNull(Last(run, 201));
            Assert.Equal("0", run.Label("GiveWnd/Flowers"));
            // One flower costs 20 diamonds, so 2 flowers show 40.
            Assert.Equal("20", run.Label("GiveWnd/Grad"));
            run.Click("BtnList/AddBtn");
            Assert.Equal("2", run.Label("GiveWnd/Num"));
            Assert.Equal("40", run.Label("GiveWnd/Grad"));
            run.Click("BtnList/SendBtn");
            PacketReader sent = Last(run, 2103).Fields();
            // 2103 names the receiver and then two bytes, each 2 here.
            Assert.Equal(30004L, sent.ReadLong());
            Assert.Equal(2, sent.ReadByte());
            Assert.Equal(2, sent.ReadByte());
        }
    }
}
