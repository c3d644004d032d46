/*
 * Drives the team window end to end through GameRun. Each test starts in the lobby with a script
 * of server replies, then clicks, types and waits on named UI objects, and checks both the labels
 * shown and the request packets the client sent. Each script line pairs a request opcode with the
 * reply opcode and its typed fields (i int, l long, s UTF, b byte, z bool), laid out as the
 * constants' comments describe. OpenTeam and InTeam build the two starting states: without a team,
 * and leading a newly created one. Sent decodes the latest request of an opcode, whose fields are
 * read in the order the client wrote them.
 */
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// The team jobs (TeamWnd from the lobby's SkillButton), the stand-in answering from each test's lines.
/// </summary>
public class TeamTests
{
    // GetGangAllSTOC 2238: two teams (Gang_Struct: long id, UTF name, UTF leader, int max, int count).
    const string List = "2237 2238 i:2 l:5001 s:星之队 s:Alice i:30 i:2 l:5002 s:月之队 s:Bob i:30 i:5\n";

    // CreateGangSTOC 2202 (byte 1 = created, long id), then GetGangSTOC 2230: GameGang_Struct (id, name, leader id,
    // byte level, byte icon, long created, long role, long exp, int count, int max, leader, role name, int join level,
    // notice, int renames) and two GangRole_Struct (id, name, long contribution, byte post, long gang, byte sign,
    // byte help count, long out, byte out state, long joined, byte count).
    const string Team = List + @"
2201 2202 b:1 l:5001
2229 2230 l:5001 s:新团 l:20001 b:1 b:0 l:1700000000000 l:20001 l:50 i:2 i:30 s:Player1 s:Player1 i:0 s:欢迎 i:0 i:2 l:20001 s:Player1 l:10 b:1 l:5001 b:0 b:3 l:0 b:0 l:0 b:0 l:30002 s:Bob l:5 b:0 l:5001 b:0 b:2 l:0 b:0 l:0 b:0
";

    /// <summary>
    /// Prepends the team-list reply so the list request made when the window opens is answered; the
    /// window opens with no team, so the list page shows.
    /// </summary>
    static GameRun OpenTeam(string script)
    {
        GameRun run = GameRun.InLobby(List + script);
        run.Click("SkillButton");
        return run;
    }

    /// <summary>
    /// Runs the full create flow on the Team script, so the client sends 2201 and then asks 2229
    /// for the new team 5001. The 0.2 s wait lets both replies arrive before any test asserts on
    /// the team page.
    /// </summary>
    static GameRun InTeam(string script)
    {
        GameRun run = GameRun.InLobby(Team + script);
        run.Click("SkillButton");
        run.Click("CreatTeamBtn");
        run.Type("TeamNameInput", "新团");
        run.Click("CreateBtn");
        run.Wait(0.2f);
        return run;
    }

    /// <summary>The object at path under row i of a grid (the rows carry one name).</summary>
    static GameObject Row(UIGrid grid, int i, string path)
    {
        // Rows are reached by child index, because a name path alone would stop at the first
        // clone.
        return grid.transform.GetChild(i).Find(path).gameObject;
    }

    /// <summary>Clicks as the player stand-in does: press, release, click.</summary>
    static void Click(GameRun run, GameObject go)
    {
        // DontRequireReceiver keeps objects that lack one of the handlers from raising errors. The
        // short wait gives any reply time to be handled.
        go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
        go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        run.Wait(0.1f);
    }

    static string Message(GameRun run)
    {
        return run.Label("MessageBoxWnd/MessageLabel");
    }

    static PacketReader Sent(GameRun run, short opcode)
    {
        // Takes the last matching request, so repeated sends such as the help-list pages check the
        // newest one. The reader then yields fields in packet order.
        return run.Server.Requests.Last(r => r.Opcode == opcode).Fields();
    }

    [Fact]
    public void WithoutATeamTheWindowListsTheTeams()
    {
        using (GameRun run = OpenTeam(""))
        {
            Assert.True(run.Active("TeamWnd/TeamListUI"));
            // A name path resolves to the first clone, which holds the first team of the list.
            Assert.Equal("星之队", run.Label("TeamListGrid/ItemTeamInfo(Clone)/ItemTeamNameBg/ItemTeamNameLabel"));
            // The second team has max 30 and count 5, and the label shows count over max as
            // "5/30".
            Assert.Equal("5/30", Row(Window<TeamWnd>.Instance.TeamListGrid, 1, "ItemPeopleCountLabel").GetComponent<UILabel>().text);
        }
    }

    [Fact]
    public void CreatingATeamOpensItsPage()
    {
        using (GameRun run = InTeam(""))
        {
            PacketReader sent = Sent(run, 2201);
            // The create request carries the typed name followed by a byte, which is 0 here.
            Assert.Equal("新团", sent.ReadUTF());
            Assert.Equal(0, sent.ReadByte());
            // The info request reuses the id 5001 that the create reply returned.
            Assert.Equal(5001L, Sent(run, 2229).ReadLong());
            Assert.Equal("新团", run.Label("TeamInfoUI/TeamNameLabel"));
            // Count 2 and max 30 from the info reply give "2/30". Exp 50 shows over 100, which the
            // reply does not carry.
            Assert.Equal("2/30", run.Label("TeamInfoUI/PeopleCountLabel"));
            Assert.Equal("50/100", run.Label("TeamInfoUI/TeamExpLabel"));
            // As leader, the player gets the dissolve label on this button.
            Assert.Equal("解散社团", run.Label("DisSolveTeamBtn/DisSolveTeamLabel"));
        }
    }

    [Fact]
    public void ATeamNameOfTheWrongLengthIsRefused()
    {
        using (GameRun run = OpenTeam(""))
        {
            run.Click("CreatTeamBtn");
            // The empty name and the eleven-character name are both refused before anything is
            // sent, as the final assertion checks.
            run.Type("TeamNameInput", "");
            run.Click("CreateBtn");
            Assert.Equal("社团名字长度不合法", Message(run));
            run.Type("TeamNameInput", "一二三四五六七八九十一");
            run.Click("CreateBtn");
            Assert.Equal("社团名字长度不合法", Message(run));
            Assert.DoesNotContain(run.Server.Requests, r => r.Opcode == 2201);
        }
    }

    [Fact]
    public void ApplyingAndSearchingForTeams()
    {
        // Reply 2204 answers several requests; its first int echoes the request opcode (2209 here)
        // before a true flag.
        using (GameRun run = OpenTeam("2209 2204 i:2209 z:true b:1\n2243 2244 i:1 l:5002 s:月之队 s:Bob i:30 i:5"))
        {
            run.Click("TeamListGrid/ItemTeamInfo(Clone)/ApplyForBtn");
            Assert.Equal(5001L, Sent(run, 2209).ReadLong());
            Assert.Equal("申请成功", Message(run));
            run.Click("SearchBtn");
            // An empty search is refused locally, with no request sent.
            Assert.Equal("请输入搜索内容", Message(run));
            run.Type("Search", "月");
            run.Click("SearchBtn");
            Assert.Equal("月", Sent(run, 2243).ReadUTF());
            // The search results replace the list, so the first row now holds the second team.
            Assert.Equal("月之队", run.Label("TeamListGrid/ItemTeamInfo(Clone)/ItemTeamNameBg/ItemTeamNameLabel"));
        }
    }

    [Fact]
    public void ASearchWithoutResultSaysSo()
    {
        using (GameRun run = OpenTeam("2243 2244 i:0"))
        {
            run.Type("Search", "无");
            run.Click("SearchBtn");
            // A search reply with a count of 0 produces a message instead of rows.
            Assert.Equal("没有你想搜索的社团！", Message(run));
        }
    }

    [Fact]
    public void TheLeaderAgreesToAnApplicationAndSetsTheJoinLevel()
    {
        // The application row carries team 5001, role 30003, a time, 7 and Carol; agreeing echoes
        // role, name, 7 (as a byte) and team back in 2207.
        using (GameRun run = InTeam("2239 2240 i:1 l:5001 l:30003 l:1700000000 i:7 s:Carol\n2207 2208 z:false\n2203 2204 i:2203 z:true b:1"))
        {
            run.Click("SQBtn");
            Assert.Equal("Carol", run.Label("SQGrid/ItemSQInfo(Clone)/NameLabel"));
            run.Click("SQGrid/ItemSQInfo(Clone)/YesBtn");
            PacketReader agree = Sent(run, 2207);
            Assert.Equal(30003L, agree.ReadLong());
            Assert.Equal("Carol", agree.ReadUTF());
            Assert.Equal(7, agree.ReadByte());
            Assert.Equal(5001L, agree.ReadLong());
            run.Click("CloseSQListBtn");
            run.Click("TeamSettingBtn");
            // The join level arrives as 0 in the info reply, so lowering it is refused. Two raises
            // then give 2, which 2203 sends as an int after the team id.
            run.Click("CutLevelBtn");
            Assert.Equal("当前已经是最小等级", Message(run));
            run.Click("AddLevelBtn");
            run.Click("AddLevelBtn");
            run.Click("OKSettingBtn");
            PacketReader set = Sent(run, 2203);
            Assert.Equal(5001L, set.ReadLong());
            Assert.Equal(2, set.ReadInt());
            Assert.Equal("社团设置进入等级成功", Message(run));
        }
    }

    [Fact]
    public void TheLeaderRenamesAtTheTablesCostAndChangesTheNotice()
    {
        // UpgradeSTOC 2206 (long team, int level, long exp) comes with the notice's answer.
        using (GameRun run = InTeam("2219 2204 i:2219 z:true b:1\n2217 2204 i:2217 z:true b:1\n2217 2206 l:5001 i:2 l:10"))
        {
            run.Click("ChangeNameBtn");
            // This name has eleven characters. The cost confirmation comes first, and the length
            // check runs only after OK.
            run.Type("TextInput2", "太长的名字太长的名字了");
            run.Click("CommitBtn2");
            Assert.Equal("需要消耗50钻石", Message(run));
            run.Click("OKButton");
            Assert.Equal("社团名字长度不合法", Message(run));
            // An eight-character name passes, and the new name is shown on the team page as soon
            // as 2219 is answered.
            run.Type("TextInput2", "十个字以内的好名");
            run.Click("CommitBtn2");
            run.Click("OKButton");
            PacketReader rename = Sent(run, 2219);
            Assert.Equal(5001L, rename.ReadLong());
            Assert.Equal("十个字以内的好名", rename.ReadUTF());
            Assert.Equal("十个字以内的好名", run.Label("TeamInfoUI/TeamNameLabel"));
            run.Click("ChangeNameBtn");
            // Reopening the rename box starts from an empty input.
            Assert.Equal("", PlayerHost.Scene.Find("TextInput2").GetComponent<UIInput>().value);
            run.Click("ChangeNoticeBtn");
            run.Type("TextInput", "明天集合");
            run.Click("CommitBtn");
            Assert.Equal("明天集合", run.Label("TeamInfoUI/TeamNoticeLabel"));
            // The upgrade reply's level 2 reaches the level label.
            Assert.Equal("Lv.2", run.Label("TeamInfoUI/TeamLevelLabel"));
        }
    }

    [Fact]
    public void HandingOverLeavesTheFormerLeaderWithoutTheLeadersRightsAndFreeToLeave()
    {
        using (GameRun run = InTeam("2205 2204 i:2205 z:true b:1\n2215 2204 i:2215 z:true b:1\n155 156 h:0 l:30002 i:0"))
        {
            run.Click("TeamManageBtn");
            // Row 1 of the manage grid is Bob, the second member in the info reply.
            Click(run, Row(Window<TeamWnd>.Instance.ManageGrid, 1, "ManageSettingBtn"));
            Assert.Equal("Bob", run.Label("SeeUI/SeeNameLabel"));
            run.Click("SeePerBtn");
            PacketReader sent = Sent(run, 2205);
            Assert.Equal(30002L, sent.ReadLong());
            Assert.Equal(5001L, sent.ReadLong());
            Assert.Equal("设置团长成功", Message(run));
            // After the handover, the leader's post shows on row 0.
            Assert.Equal("团长", Row(Window<TeamWnd>.Instance.ManageGrid, 0, "ManagePostLabel").GetComponent<UILabel>().text);
            run.Click("CloseManageBtn");
            Assert.Equal("Bob", run.Label("TeamInfoUI/FounderIdLabel"));
            // Once no longer leader, the player gets the quit label on the dissolve button and is
            // refused the application list.
            Assert.Equal("退出社团", run.Label("DisSolveTeamBtn/DisSolveTeamLabel"));
            run.Click("SQBtn");
            Assert.Equal("抱歉，您不是团长！", Message(run));
            run.Click("DisSolveTeamBtn");
            Assert.Equal("请问是否要退出社团", Message(run));
            run.Click("OKButton");
            Assert.Equal(5001L, Sent(run, 2215).ReadLong());
            Assert.Equal("退出社团成功", Message(run));
            // Leaving closes the window; reopening it shows the team list again, since the player
            // now has no team.
            Assert.False(Window<TeamWnd>.Exist);
            run.Click("SkillButton");
            Assert.True(run.Active("TeamWnd/TeamListUI"));
        }
    }

    [Fact]
    public void TheLeaderRefusesAnApplication()
    {
        using (GameRun run = InTeam("2239 2240 i:1 l:5001 l:30003 l:1700000000 i:7 s:Carol\n2211 2204 i:2211 z:true b:1"))
        {
            run.Click("SQBtn");
            run.Click("SQGrid/ItemSQInfo(Clone)/NoBtn");
            PacketReader refuse = Sent(run, 2211);
            Assert.Equal(30003L, refuse.ReadLong());
            Assert.Equal(5001L, refuse.ReadLong());
            // A refused applicant's row is hidden, and no agree request is sent.
            Assert.False(run.Active("SQGrid/ItemSQInfo(Clone)"));
            Assert.DoesNotContain(run.Server.Requests, r => r.Opcode == 2207);
        }
    }

    [Fact]
    public void AnApplicantNoLongerListedLeavesTheList()
    {
        using (GameRun run = InTeam("2239 2240 i:2 l:5001 l:30003 l:1700000000 i:7 s:Carol l:5001 l:30004 l:1700000000 i:8 s:Dave"))
        {
            run.Click("SQBtn");
            run.Click("CloseSQListBtn");
            // LoadScript swaps in new replies, so reopening fetches a list with only Dave, and the
            // #2 suffix checks that no second row remains.
            run.Server.LoadScript(GameRun.LoginScript + Team + "2239 2240 i:1 l:5001 l:30004 l:1700000000 i:8 s:Dave");
            run.Click("SQBtn");
            Assert.Equal("Dave", run.Label("SQGrid/ItemSQInfo(Clone)/NameLabel"));
            Assert.False(run.Active("SQGrid/ItemSQInfo(Clone)#2"));
        }
    }

    [Fact]
    public void TheLeaderExpelsAMember()
    {
        using (GameRun run = InTeam("2213 2204 i:2213 z:true b:1\n155 156 h:0 l:30002 i:0"))
        {
            run.Click("TeamManageBtn");
            Click(run, Row(Window<TeamWnd>.Instance.ManageGrid, 1, "ManageSettingBtn"));
            run.Click("SeeUI/Dynamic");
            PacketReader sent = Sent(run, 2213);
            Assert.Equal(30002L, sent.ReadLong());
            Assert.Equal(5001L, sent.ReadLong());
            Assert.Equal("开除成员成功", Message(run));
            // Expelling Bob leaves one of the two member rows and closes the member view.
            Assert.Equal(1, Window<TeamWnd>.Instance.ManageGrid.transform.childCount);
            Assert.False(run.Active("TeamWnd/SeeUI"));
        }
    }

    [Fact]
    public void TheLeaderDissolvesTheTeam()
    {
        using (GameRun run = InTeam("2221 2204 i:2221 z:true b:1"))
        {
            run.Click("DisSolveTeamBtn");
            Assert.Equal("请问是否要解散社团", Message(run));
            run.Click("OKButton");
            Assert.Equal(5001L, Sent(run, 2221).ReadLong());
            Assert.False(Window<TeamWnd>.Exist);
            // Dissolving closes the window and returns to the lobby, where reopening lists teams
            // again.
            Assert.True(run.Active("GameStartWnd/PlayerName"));
            run.Click("SkillButton");
            Assert.True(run.Active("TeamWnd/TeamListUI"));
        }
    }

    // GetGangHelpAllSTOC 2234: GangHelp_Struct (long member, byte type 0 help / 1 ripe / 2 harvested, long time, int surplus).
    const string Help = @"
2233 2234 i:2 l:20001 b:0 l:0 i:3 l:30002 b:1 l:0 i:10
2223 2204 i:2223 z:true b:1
2225 2226 z:true b:1 i:1 i:30
";

    [Fact]
    public void HelpingAndStealingFromMembers()
    {
        using (GameRun run = InTeam(Help))
        {
            run.Click("TeamHelpBtn");
            // My own row's surplus of 3 becomes the count label.
            Assert.Equal("3", run.Label("PeopleListUI/NumLabel"));
            string me = "PeopleListGrid/ItemPeopleInfo(Clone)";
            Assert.Equal("帮助", run.Label(me + "/HelpBtn/HelpLabel"));
            run.Click(me + "/HelpBtn");
            // My own row is labelled as a help but cannot be helped, so no 2223 goes out.
            Assert.Equal("不能帮助自己！", Message(run));
            Assert.DoesNotContain(run.Server.Requests, r => r.Opcode == 2223);
            UIGrid people = Window<TeamWnd>.Instance.PeopleListGrid;
            // Bob's row has type 1, ripe, so its button offers stealing and sends 2225.
            Assert.Equal("偷取", Row(people, 1, "HelpBtn/HelpLabel").GetComponent<UILabel>().text);
            Click(run, Row(people, 1, "HelpBtn"));
            Assert.Equal(30002L, Sent(run, 2225).ReadLong());
            Assert.Equal("X30", run.Label("HintAwardWnd/AwardList/Award1/AwardNumLabel"));
            // The steal reply awards 30 and takes Bob's surplus from 10 to 9. A second steal then
            // meets the cooldown message.
            Assert.Equal("9/10", Row(people, 1, "ItemScheduleCountLabel").GetComponent<UILabel>().text);
            Click(run, Row(people, 1, "HelpBtn"));
            Assert.Equal("当前处于冷却时间！", Message(run));
        }
    }
    [Fact]
    public void HelpingAnotherMemberSends2223AndCountsTheHelp()
    {
        // Both rows have type 0. My surplus is 3 and Bob's is 9.
        using (GameRun run = InTeam("2233 2234 i:2 l:20001 b:0 l:0 i:3 l:30002 b:0 l:0 i:9\n2223 2204 i:2223 z:true b:1"))
        {
            run.Click("TeamHelpBtn");
            run.Click("PeopleListGrid/ItemPeopleInfo(Clone)/HelpBtn#2");
            Assert.Equal(30002L, Sent(run, 2223).ReadLong());
            // Helping Bob spends one of my helps (3 to 2) and fills Bob's count from 9 to 10. At
            // 10 of 10, his button turns to stealing.
            Assert.Equal("2", run.Label("PeopleListUI/NumLabel"));
            Assert.Equal("10/10", run.Label("PeopleListGrid/ItemPeopleInfo(Clone)/ItemScheduleCountLabel#2"));
            Assert.Equal("偷取", run.Label("PeopleListGrid/ItemPeopleInfo(Clone)/HelpBtn/HelpLabel#2"));
        }
    }

    [Fact]
    public void HarvestingMyOwnRowAndPagingTheHelpList()
    {
        // My own row ripe (type 1); GangHarvestSTOC 2228 gives 50 gold; GetHelpInfoSTOC 2242 (byte n, n x (long time ms,
        // long role, UTF name), byte page) always answers page 1.
        string script = "2233 2234 i:1 l:20001 b:1 l:0 i:3\n2227 2228 b:1 i:1 i:50\n2241 2242 b:1 l:1700000000000 l:30002 s:Bob b:1";
        using (GameRun run = InTeam(script))
        {
            run.Click("TeamHelpBtn");
            string me = "PeopleListGrid/ItemPeopleInfo(Clone)/HelpBtn";
            // My own row is ripe, so its button offers harvesting.
            Assert.Equal("收获", run.Label(me + "/HelpLabel"));
            run.Click(me);
            Assert.NotNull(run.Server.Requests.LastOrDefault(r => r.Opcode == 2227));
            Assert.Equal("X50", run.Label("HintAwardWnd/AwardList/Award1/AwardNumLabel"));
            // Harvesting triggers a second help-list request, after the one made when the page
            // opened.
            Assert.Equal(2, run.Server.Requests.Count(r => r.Opcode == 2233));

            run.Click("HelpListBtn");
            // The help list is requested as page 1 first, and Up on page 1 is refused locally.
            Assert.Equal(1, Sent(run, 2241).ReadByte());
            Assert.Equal("Bob", run.Label("HelpListGrid/ItemHelp1/ItemHelpName"));
            Assert.False(run.Active("HelpListGrid/ItemHelp2"));
            run.Click("UpBtn");
            Assert.Equal("当前为第一页！", Message(run));
            run.Click("DownBtn");
            // Down asks for page 2. That reply holds a single entry, and the client then reports
            // the last page.
            Assert.Equal(2, Sent(run, 2241).ReadByte());
            Assert.Equal("当前为最后一页！", Message(run));
            run.Click("DownBtn");
            // A further Down sends no page 3, so the newest 2241 still carries page 2.
            Assert.Equal(2, Sent(run, 2241).ReadByte());
        }
    }
}
