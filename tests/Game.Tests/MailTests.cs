/*
 * Tests EmailWnd and EmailTwoWnd by starting GameRun already in the lobby with scripted replies,
 * clicking named UI paths, and checking the rows built from those replies along with the requests
 * recorded for each opcode. OpenMail opens EmailWnd with the three-mail reply placed ahead of the
 * test's own lines. OpenEmailTwo opens EmailTwoWnd directly and waits in real time for its delayed
 * request. Mail rows are found by id under Row, and Last reads the newest request for an opcode.
 * Several tests call LoadScript mid-test to change how later requests are answered.
 */
using System.Linq;
using GameServer;
using Xunit;

/// <summary>
/// The mail jobs (EmailWnd from the lobby's EmailButton), the stand-in answering from each test's lines.
/// </summary>
public class MailTests
{
    // GetEmailSTOC 902: three mails (Email_Struct: id, roleId, sendRoleId, int date, sender, text, title,
    // byte type, byte awardSize, awardSize x (item, num), int header, byte state):
    // 1001 a text mail, 1002 a reward mail with 500 gold and 20 diamonds, 1003 a follow request (type 3).
    const string Mails = @"
901 902 i:3 l:1001 l:20001 l:0 i:1700000000 s:系统 s:欢迎来到游戏 s:系统邮件 b:1 b:0 i:1 b:0 l:1002 l:20001 l:0 i:1700000000 s:系统 s:签到奖励 s:奖励邮件 b:2 b:2 i:1 i:500 i:2 i:20 i:1 b:0 l:1003 l:20001 l:30002 i:1700000000 s:Friend2 s:Friend2请求关注你 s:关注请求 b:3 b:0 i:1 b:0
";

    /// <summary>
    /// Each mail row's child is named by its mail id, so Row + "1002" is the reward mail's row.
    /// </summary>
    const string Row = "EmailWnd/EmailMessage/";

    /// <summary>
    /// Puts Mails ahead of the test's lines, clicks EmailButton and waits 0.3 s. If the window is
    /// missing, it disposes the run itself before failing, because the caller's using block never
    /// receives it.
    /// </summary>
    static GameRun OpenMail(string script)
    {
        GameRun run = GameRun.InLobby(Mails + script);
        run.Click("EmailButton");
        run.Wait(0.3f);
        if (!Window<EmailWnd>.Exist)
        {
            run.Dispose();
            Assert.True(false, "the mail window did not open");
        }
        return run;
    }

    static string Message(GameRun run)
    {
        return run.Label("MessageBoxWnd/MessageLabel");
    }

    static Request Last(GameRun run, short opcode)
    {
        // Enumerable.Last with a predicate throws when no request matches, so a request that never
        // went out fails the test here.
        return run.Server.Requests.Last(r => r.Opcode == opcode);
    }

    [Fact]
    public void OpeningTheMailWindowListsEachMailWithItsAttachments()
    {
        using (GameRun run = OpenMail(""))
        {
            Assert.Equal("系统邮件", run.Label(Row + "1001/BtnEmailMessage/TitleLabel"));
            Assert.Equal("阅读", run.Label(Row + "1001/BtnEmailMessage/SeeBnt/SeeBntLabel"));
            Assert.Equal("领取", run.Label(Row + "1002/BtnEmailMessage/SeeBnt/SeeBntLabel"));
            // An award count label has " X " in front of the number, so 500 gold reads " X 500".
            Assert.Equal(" X 500", run.Label(Row + "1002/BtnEmailMessage/AwardList/Award1/AwardNumLabel"));
            Assert.Equal("钻石", run.Label(Row + "1002/BtnEmailMessage/AwardList/Award2/AwardNameLabel"));
            // The follow request, type 3, shows yes and no buttons instead of SeeBnt.
            Assert.True(run.Active(Row + "1003/BtnEmailMessage/SelPlayerID/YesBtn"));
            Assert.False(run.Active(Row + "1003/BtnEmailMessage/SeeBnt"));
        }
    }

    [Fact]
    public void AnEmptyMailboxSaysThereIsNoMail()
    {
        // InLobby is called directly so that only the empty 902 reply is scripted, and the result
        // is a message box instead of rows.
        using (GameRun run = GameRun.InLobby("901 902 i:0"))
        {
            run.Click("EmailButton");
            run.Wait(0.3f);
            Assert.Equal("没有邮件！", Message(run));
        }
    }

    [Fact]
    public void ClaimingOneMailShowsItsGoodsAndMarksTheRowClaimed()
    {
        // The 903 reply repeats the claim type 2, then gives two item pairs for mail 1002. Item 1
        // with 500 and item 2 with 20 are the gold and diamonds listed in the Mails comment.
        using (GameRun run = OpenMail("903 904 i:2 i:2 l:1002 i:1 i:500 i:2 i:20"))
        {
            run.Click(Row + "1002/BtnEmailMessage/SeeBnt");
            PacketReader sent = Last(run, 903).Fields();
            // Claiming one mail sends byte 2 and that mail's id, while claiming all sends byte 1
            // and id 0.
            Assert.Equal(2, sent.ReadByte());
            Assert.Equal(1002L, sent.ReadLong());
            // Either award button path being active counts as the award window being up.
            Assert.True(run.Active("HintAwardWnd/BtnAwardClose") || run.Active("HintAwardWnd/Award"));
            Assert.Equal("金币", run.Label("HintAwardWnd/AwardList/Award1/AwardNameLabel"));
            Assert.Equal("500", run.Label("HintAwardWnd/AwardList/Award1/AwardNumLabel"));
            // SeeBtnType is switched on in the claimed row.
            Assert.True(run.Active(Row + "1002/BtnEmailMessage/SeeBnt/SeeBtnType"));
        }
    }

    [Fact]
    public void ClaimingAllShowsTheGoodsAndReloadsTheList()
    {
        using (GameRun run = OpenMail("903 904 i:1 i:1 l:0 i:2 i:20"))
        {
            run.Click("BtnEmailALL");
            PacketReader sent = Last(run, 903).Fields();
            Assert.Equal(1, sent.ReadByte());
            Assert.Equal(0L, sent.ReadLong());
            Assert.Equal("钻石", run.Label("HintAwardWnd/AwardList/Award1/AwardNameLabel"));
            // A claim-all makes the window ask for the list again, so 901 has gone out twice in
            // all.
            Assert.Equal(2, run.Server.Requests.Count(r => r.Opcode == 901));
            Assert.True(run.Active(Row + "1002/BtnEmailMessage"));
        }
    }

    [Fact]
    public void ClaimingOneMailWhileTheClaimAllRewardsAreUpShowsItsGoodsFromTheFirst()
    {
        using (GameRun run = OpenMail("903 904 i:1 i:2 l:0 i:1 i:500 i:2 i:20"))
        {
            run.Click("BtnEmailALL");
            // The wait lets the claim-all award window finish before its close button is pressed.
            run.Wait(0.6f);
            run.Click("HintAwardWnd/BtnAwardClose");
            // LoadScript replaces every reply, so the login and mail lines are given again, ahead
            // of a single-mail reply that carries only gold 500.
            run.Server.LoadScript(GameRun.LoginScript + Mails + "903 904 i:2 i:1 l:1002 i:1 i:500");
            run.Click(Row + "1002/BtnEmailMessage/SeeBnt");
            // The first award row shows 500, taken from the single-mail reply and not from the
            // earlier claim-all goods.
            Assert.Equal("500", run.Label("HintAwardWnd/AwardList/Award1/AwardNumLabel"));
            Assert.True(run.Active(Row + "1002/BtnEmailMessage/SeeBnt/SeeBtnType"));
        }
    }

    [Fact]
    public void ClaimingAllWithNothingToClaimSaysSo()
    {
        // A pair count of 0 is answered with the nothing-to-claim message and no award window.
        using (GameRun run = OpenMail("903 904 i:1 i:0 l:0"))
        {
            run.Click("BtnEmailALL");
            Assert.Equal("没有可领取邮件！", Message(run));
            Assert.False(run.Active("HintAwardWnd"));
        }
    }

    // OpenFollowListSTOC 1802: Follow_Struct (roleId, followId, name, header, byte group, byte online, byte sex);
    // only group 3 (mutual) is offered as a recipient.
    const string Follows = @"
1801 1802 i:2 l:20001 l:30002 s:Fan2 i:1 b:3 b:1 b:1 l:20001 l:30003 s:Fan3 i:1 b:1 b:1 b:2
905 906 z:true
";

    [Fact]
    public void WritingToAMutualFollowSendsTheLetter()
    {
        using (GameRun run = OpenMail(Follows))
        {
            run.Click("BtnWrite");
            run.Click("SeleBtn");
            // Only Fan2, in group 3, gets a SelGrid row; Fan3, in group 1, does not.
            Assert.True(run.Active("SelGrid/30002"));
            Assert.False(run.Active("SelGrid/30003"));
            run.Click("SelGrid/30002/SelBtn");
            Assert.Equal("Fan2", run.Label("SeleBtn/SeleBtnLabel"));
            run.Type("WriteMessageInput", "你好");
            // The letter goes to 30002, with a title built from the player's name Player1 around
            // fixed text, followed by the typed body. The true 906 reply shows the success message
            // and closes the write panel.
            run.Click("WriteMessageBtn");
            PacketReader sent = Last(run, 905).Fields();
            Assert.Equal(30002L, sent.ReadLong());
            Assert.Equal("来自Player1一封信", sent.ReadUTF());
            Assert.Equal("你好", sent.ReadUTF());
            Assert.Equal("发送成功！", Message(run));
            Assert.False(run.Active("EmailWnd/WriteMessageUI"));
        }
    }

    [Fact]
    public void ALetterWithoutRecipientOrTextIsNotSent()
    {
        using (GameRun run = OpenMail(Follows))
        {
            run.Click("BtnWrite");
            run.Type("WriteMessageInput", "你好");
            // The recipient is checked before the text. After Fan2 is chosen, an empty input gives
            // the enter-content message instead.
            run.Click("WriteMessageBtn");
            Assert.Equal("请选择收信人！", Message(run));
            run.Click("SeleBtn");
            run.Click("SelGrid/30002/SelBtn");
            run.Type("WriteMessageInput", "");
            run.Click("WriteMessageBtn");
            Assert.Equal("请输入内容！", Message(run));
            // Neither attempt sent opcode 905.
            Assert.DoesNotContain(run.Server.Requests, r => r.Opcode == 905);
        }
    }

    [Fact]
    public void WithoutMutualFollowsThereIsNoOneToWriteTo()
    {
        // With only a group 1 follow, the recipient list never opens and a message says there is
        // no mutual follow.
        using (GameRun run = OpenMail("1801 1802 i:1 l:20001 l:30003 s:Fan3 i:1 b:1 b:1 b:2"))
        {
            run.Click("BtnWrite");
            run.Click("SeleBtn");
            Assert.Equal("对不起你还没有互相关注的好友", Message(run));
            Assert.False(run.Active("EmailWnd/SelUI"));
        }
    }

    [Fact]
    public void DeletingAReadMailRemovesItsRow()
    {
        // The script holds a 903 reply with zero items for mail 1001, then a true 909 delete reply
        // for the same id.
        using (GameRun run = OpenMail("903 904 i:2 i:0 l:1001\n909 910 z:true l:1001"))
        {
            // Clicking the body of the text mail's row opens SeeMessageUI with its text, and the
            // button there reads as delete.
            run.Click(Row + "1001/BtnEmailMessage");
            Assert.Equal("欢迎来到游戏", run.Label("SeeMessageUI/SeeLabel"));
            Assert.Equal("删除", run.Label("SeeMessageUI/DelBtn/DelBtnLabel"));
            run.Click("SeeMessageUI/DelBtn");
            // Delete sends 909 with the mail id. The reply removes row 1001 and closes the view,
            // and row 1002 remains.
            Assert.Equal(1001L, Last(run, 909).Fields().ReadLong());
            Assert.False(run.Active(Row + "1001"));
            Assert.False(run.Active("EmailWnd/SeeMessageUI"));
            Assert.True(run.Active(Row + "1002"));
        }
    }

    [Fact]
    public void AnsweringAFollowRequestSendsTheAnswerAndRemovesTheMail()
    {
        using (GameRun run = OpenMail("1819 1820 z:true"))
        {
            // Refusing sends 1819 with byte 2 and mail id 1003. The true reply shows the refusal
            // message and removes that row.
            run.Click(Row + "1003/BtnEmailMessage/SelPlayerID/NoBtn");
            PacketReader sent = Last(run, 1819).Fields();
            Assert.Equal(2, sent.ReadByte());
            Assert.Equal(1003L, sent.ReadLong());
            Assert.Equal("拒绝关注成功！", Message(run));
            Assert.False(run.Active(Row + "1003"));
        }
    }

    // EmailTwoWnd, opened as the windows after a homemade level open it (nothing opens it from the lobby).
    // GetFollowNoticeSTOC 1808: int n, n x FollowNotice_Struct (long role, byte type, int time s, UTF name, byte sex)
    // for the followed tab, then the same for the system tab: Bob's avatar; Alice's level (type 4), Carol's voice.
    const string Notices = @"
1807 1808 i:1 l:30002 b:1 i:1700000000 s:Bob b:1 i:2 l:30001 b:4 i:1700000000 s:Alice b:2 l:30003 b:2 i:1700000100 s:Carol b:2
1315 1316 h:0
";

    /// <summary>
    /// Opens EmailTwoWnd straight from the lobby. Waiting 0.7 s clears the request delay with some
    /// margin, so the 1807 reply has already filled both tabs when the test starts.
    /// </summary>
    static GameRun OpenEmailTwo(string script)
    {
        GameRun run = GameRun.InLobby(script);
        Window<EmailTwoWnd>.Instance.Open();
        // The notices are asked for 0.5 s of real time (DelayDo) after the window opens.
        PlayerHost.Scene.Wait(0.7f, true);
        return run;
    }

    [Fact]
    public void EmailTwoWndTabsShowTheNoticesAndAskForRecordsOnce()
    {
        using (GameRun run = OpenEmailTwo(Notices))
        {
            // The notice request carries byte 1.
            Assert.Equal(1, Last(run, 1807).Fields().ReadByte());
            // Carol's notice is listed second in the reply but shown first, Alice's level notice
            // comes next, and no third row exists for two notices.
            Assert.Equal("Carol语音更新了", run.Label("EmailMessage2/Message0/BtnEmailMessage/JieShaoLabel"));
            Assert.Equal("Alice自制关卡更新了", run.Label("EmailMessage2/Message1/BtnEmailMessage/JieShaoLabel"));
            Assert.False(run.Active("EmailMessage2/Message2"));
            // Btntable_2 shows the followed tab with Bob's notice and hides the system tab.
            run.Click("Btntable_2");
            Assert.Equal("Bob头像更新了", run.Label("EmailMessage1/Message0/BtnEmailMessage/JieShaoLabel"));
            Assert.False(run.Active("EmailMessage2"));
            // Pressing Btntable_3 twice sends 901 only once, so records are asked for only on the
            // first open. The press also switches to the Grid and hides the followed tab.
            run.Click("Btntable_3");
            run.Click("Btntable_3");
            Assert.Equal(1, run.Server.Requests.Count(r => r.Opcode == 901));
            Assert.True(run.Active("Grid"));
            Assert.False(run.Active("EmailMessage1"));
        }
    }

    [Fact]
    public void TheFollowedTabAsksOnlyForItsOwnAvatars()
    {
        using (GameRun run = OpenEmailTwo(Notices))
        {
            // The system tab's avatars are asked for 0.3 s after its rows fill.
            PlayerHost.Scene.Wait(0.5f, true);
            // Clearing here removes the system tab's avatar requests, leaving only those the
            // followed tab makes.
            run.Server.ClearRequests();
            run.Click("Btntable_2");
            PlayerHost.Scene.Wait(0.7f, true);
            // Opcode 155 requests carry a short and then a role id; the only distinct id among
            // them is Bob's 30002.
            Assert.Equal(new[] { 30002L }, run.Server.Requests.Where(r => r.Opcode == 155).Select(r => { PacketReader f = r.Fields(); f.ReadShort(); return f.ReadLong(); }).Distinct());
        }
    }

    [Fact]
    public void ChallengingALevelNoticeAsksForTheSendersLevels()
    {
        using (GameRun run = OpenEmailTwo(Notices))
        {
            // The level notice's button reads 挑战 and sends 1315 with Alice's id 30001. The
            // scripted 1316 reply leads to the deleted-level message.
            run.Click("EmailMessage2/Message1/BtnEmailMessage/BtnDontMessage");
            Assert.Equal("挑战", run.Label("EmailMessage2/Message1/BtnEmailMessage/BtnDontMessage"));
            Assert.Equal(30001L, Last(run, 1315).Fields().ReadLong());
            Assert.Equal("你要挑战的关卡已删除", Message(run));
        }
    }

    [Fact]
    public void DeletingAnExchangeRecordAsksToDeleteThatMail()
    {
        using (GameRun run = OpenEmailTwo(Notices))
        {
            run.Click("Btntable_3");
            // No reply fills emailMap or calls LoadRecord (GetEmailSTOC 902 goes to EmailWnd only); the test does.
            Window<EmailTwoWnd>.Instance.emailMap[7001] = new ExchangeCode_Struct { EmailId = 7001, Month = 5, GoodName = "金币", ExchangeCode = "ABC123" };
            // LoadRecord builds one Grid row from emailMap, named by the record id 7001.
            Window<EmailTwoWnd>.Instance.LoadRecord();
            // The icon label puts " 。" after the good's name, and the Name label shows the
            // player's own name.
            Assert.Equal("金币 。", run.Label("Grid/7001/IconName"));
            Assert.Equal("Player1", run.Label("Grid/7001/Name"));
            // Deleting a record sends 903 with byte 2 and the record's id, the same layout used to
            // claim a single mail.
            run.Click("Grid/7001/DelBtn");
            PacketReader sent = Last(run, 903).Fields();
            Assert.Equal(2, sent.ReadByte());
            Assert.Equal(7001L, sent.ReadLong());
        }
    }
}
