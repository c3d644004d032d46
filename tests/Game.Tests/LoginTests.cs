/*
 * Drives the login screen through GameRun, which answers each client request from scripted lines:
 * the request opcode, the reply opcode, then typed fields such as i:, s:, b: and l:. Each test
 * acts on named UI paths and then checks the packets recorded on run.Server, the labels and
 * windows, the saved PlayerPrefs and tourist data, and the Player fields. LogIn and Register fill
 * the inputs and press submit. Sent pulls the requests for one opcode so a test can read their
 * fields back in the order they were written. The tests cover registering, logging in, guest
 * accounts, choosing a server and creating a role, and they show which input checks stop a request
 * from going out.
 */
using System.Collections.Generic;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test builds its own GameRun from one script and disposes it at the end of a using block.
/// Tests that change static Global settings either put them back in a finally block or reopen the
/// window afterwards.
/// </summary>
public class LoginTests
{
    /// <summary>LoginSTOC 4: servers 1 (open), 2 (state 2, closed) and 3 (open), all on this stand-in; userId 10001.</summary>
    private const string ThreeServers = @"
3 4 i:3 i:1 s:127.0.0.1 s:North i:1 i:8080 i:9899 b:0 i:2 s:127.0.0.1 s:South i:2 i:8080 i:9899 b:0 i:3 s:127.0.0.1 s:East i:1 i:8080 i:9899 b:0 i:1 i:1 i:1 l:10001 s:pwdkey-10001
";

    /// <summary>RegisterCTOS 1 answered as registered (LoginSTOC 4, one open server).</summary>
    private const string Registered = @"
1 4 i:1 i:1 s:127.0.0.1 s:Local i:1 i:8080 i:9899 b:0 i:1 i:1 i:1 l:10001 s:pwdkey-10001
";

    /// <summary>A new user: login, no role on the server (LoginsSTOC -1), names, name check and role creation.</summary>
    private const string NewRole = @"
3 4 i:1 i:1 s:127.0.0.1 s:Local i:1 i:8080 i:9899 b:0 i:1 i:1 i:1 l:10001 s:pwdkey-10001
101 102 b:-1
107 108 s:Moonfox#Sunhare#Starowl#Rainlynx
103 104 b:1
103 106 l:20002 s:Moonfox i:1 b:2 l:1000 i:100 i:50 l:1700000000000 i:30 i:0 i:0 i:1 l:0 h:0 z:true s:zhuce#mainAnim#ladderAnim#shangchuan#Id:3#Id:5#Id:6#Id:7#Id:8# b:3 b:0 i:0 i:0 i:0 s:127.0.0.1 s:8080 s:127.0.0.1 s:2121 s:ftpuser s:ftppass
121 122
811 812 z:false z:false b:-1 z:false z:false
1909 1910 i:0
2001 2002 z:false i:0
";

    /// <summary>
    /// Returns every recorded request with this opcode in recorded order. Callers use Single to
    /// require exactly one send, Empty to prove nothing went out, and an index such as [1] to reach
    /// the second send.
    /// </summary>
    private static List<Request> Sent(GameRun run, short opcode)
    {
        return run.Server.Requests.Where(r => r.Opcode == opcode).ToList();
    }

    /// <summary>
    /// Opens the login panel, types the ID and the fixed password secret1, then submits, so any
    /// packet check expects secret1 as the second string. The tests rely on Type replacing a
    /// field's text, which lets a later call overwrite an ID typed earlier.
    /// </summary>
    private static void LogIn(GameRun run, string id)
    {
        run.Click("LoginButton");
        run.Type("LoginID", id);
        run.Type("LoginPWD", "secret1");
        run.Click("LoginBtns");
    }

    /// <summary>
    /// Same flow as LogIn on the register panel, with both password fields passed in so tests can
    /// give a mismatched or short pair.
    /// </summary>
    private static void Register(GameRun run, string id, string first, string second)
    {
        run.Click("RegisterButton");
        run.Type("RegisterUI/ID", id);
        run.Type("RegisterUI/FirstPWD", first);
        run.Type("RegisterUI/SecondPWD", second);
        run.Click("RegisterBtns");
    }

    [Fact]
    public void RegisteringSendsTheAccountAndSavesItWhenTheServerAnswersWithTheServerList()
    {
        using (GameRun run = new GameRun(Registered))
        {
            Register(run, "newuser1", "secret1", "secret1");
            // Fields() reads the packet body: a short that must be 0 comes first, then the ID and
            // the password as UTF strings.
            PacketReader sent = Sent(run, 1).Single().Fields();
            Assert.Equal(0, sent.ReadShort());
            Assert.Equal("newuser1", sent.ReadUTF());
            Assert.Equal("secret1", sent.ReadUTF());
            Assert.False(run.Active("RegisterUI"));
            // A server row label is the server name, a fixed suffix and the state number, so Local
            // with state 1 reads Local状态1.
            Assert.Equal("Local状态1", run.Label("ServerUI/ServerID_01/Label_01"));
            Assert.Equal("newuser1", PlayerPrefs.GetString("PlayerID"));
            Assert.Equal("secret1", TouristLoginUtil.getTouristData()["pwd"]);
        }
    }

    [Fact]
    public void RegisterRefusesAShortIdAndTwoDifferentPasswordsWithoutSending()
    {
        using (GameRun run = new GameRun(Registered))
        {
            run.Click("RegisterButton");
            run.Type("RegisterUI/ID", "abcd");
            // The length error appears while the ID is typed, before any submit, so a
            // four-character ID is already refused here.
            Assert.Equal("账号必须大于4位小于12位", run.Label("RegisterUI/ErrorLabel"));
            run.Type("RegisterUI/FirstPWD", "secret1");
            run.Type("RegisterUI/SecondPWD", "secret1");
            run.Click("RegisterBtns");
            // Submitting with the short ID still present gives the format error, even though both
            // passwords match.
            Assert.Equal("格式有误", run.Label("RegisterUI/ErrorLabel"));
            run.Type("RegisterUI/ID", "newuser1");
            run.Type("RegisterUI/SecondPWD", "secret2");
            run.Click("RegisterBtns");
            // Once the ID is valid, the next check compares the two passwords, and secret1 against
            // secret2 gives the mismatch message.
            Assert.Equal("两次输入密码不一致", run.Label("RegisterUI/ErrorLabel"));
            // A good password typed over with a short one is refused too.
            run.Type("RegisterUI/FirstPWD", "abc");
            run.Type("RegisterUI/SecondPWD", "abc");
            run.Click("RegisterBtns");
            Assert.Equal("格式有误", run.Label("RegisterUI/ErrorLabel"));
            // None of the three refused attempts sent opcode 1.
            Assert.Empty(Sent(run, 1));
        }
    }

    [Fact]
    public void TheServersRefusalOfARegistrationShowsInTheErrorLabel()
    {
        // The only scripted reply is opcode 2 with byte -1, which the client shows as the
        // taken-name message. It does not go on to the server list and saves no PlayerID.
        using (GameRun run = new GameRun("1 2 b:-1"))
        {
            Register(run, "takenname", "secret1", "secret1");
            Assert.Equal("当前已经存在此名字", run.Label("RegisterUI/ErrorLabel"));
            Assert.False(run.Active("ServerUI"));
            Assert.Equal("", PlayerPrefs.GetString("PlayerID"));
        }
    }

    [Fact]
    public void LoggingInListsTheServersAndHidesTheOneThatIsNotOpen()
    {
        using (GameRun run = new GameRun(ThreeServers))
        {
            LogIn(run, "player1");
            // The login request uses the same short-then-two-strings layout as registration, under
            // opcode 3.
            PacketReader sent = Sent(run, 3).Single().Fields();
            Assert.Equal(0, sent.ReadShort());
            Assert.Equal("player1", sent.ReadUTF());
            Assert.Equal("secret1", sent.ReadUTF());
            Assert.False(run.Active("LoginUI"));
            Assert.Equal("North状态1", run.Label("ServerUI/ServerID_01/Label_01"));
            // Server 2 has state 2 in the reply, and its row stays hidden while rows 1 and 3 are
            // shown.
            Assert.False(run.Active("ServerUI/ServerID_02"));
            Assert.Equal("East状态1", run.Label("ServerUI/ServerID_03/Label_03"));
            // The long field 10001 near the end of the reply is stored in Player.UserId.
            Assert.Equal(10001L, Player.UserId);
            Assert.Equal("player1", PlayerPrefs.GetString("PlayerID"));
        }
    }

    [Fact]
    public void LoginRefusesAShortIdTypedOverAGoodOneWithoutSending()
    {
        using (GameRun run = new GameRun(ThreeServers))
        {
            run.Click("LoginButton");
            // A valid ID is typed first to show that the check reads the field's final text, abc,
            // and not an earlier value.
            run.Type("LoginID", "player1");
            LogIn(run, "abc");
            Assert.Equal("账户名和密码格式有误！", run.Label("LoginUI/LoginErrorLabel"));
            Assert.Empty(Sent(run, 3));
        }
    }

    [Fact]
    public void WithoutServerChoiceTheLoginEntersTheFirstOpenServerAtOnce()
    {
        using (GameRun run = new GameRun(GameRun.LoginScript))
        {
            // IS_SELECT_SERVER is static and shared with the other tests, so the finally block
            // sets it back to true even if a step throws.
            Global.IS_SELECT_SERVER = false;
            try
            {
                LogIn(run, "player1");
                // Half a second of game time lets the lobby window replace the login window.
                run.Wait(0.5f);
            }
            finally
            {
                Global.IS_SELECT_SERVER = true;
            }
            // With no server list to choose from, the client sends opcode 101 by itself, with user
            // id 10001 as its first field.
            Assert.Equal(10001L, Sent(run, 101).Single().Fields().ReadLong());
            Assert.True(Window<GameStartWnd>.Exist);
            Assert.False(Window<GameLoginWnd>.Exist);
            Assert.Equal("Player1", run.Label("GameStartWnd/PlayerName"));
        }
    }

    [Fact]
    public void ChoosingAServerSendsTheLoginKeysAndKeepsThatServersId()
    {
        using (GameRun run = new GameRun(ThreeServers + "101 102 b:-1"))
        {
            LogIn(run, "player1");
            run.Click("ServerID_03");
            PacketReader sent = Sent(run, 101).Single().Fields();
            Assert.Equal(10001L, sent.ReadLong());
            Assert.Equal("pwdkey-10001", sent.ReadUTF());
            Assert.Equal(3, Player.Gameserver);
            Assert.Equal("http://127.0.0.1:8080", Player.Ip);
        }
    }

    [Fact]
    public void GuestLoginRegistersAGeneratedAccountFirstAndLogsInWithItLater()
    {
        using (GameRun run = new GameRun(Registered + GameRun.LoginScript))
        {
            // The first guest press has no saved account. It registers a generated 32-character
            // name with a password, shows both in PwdTipUI without opening the server list, and
            // saves the name in the tourist data.
            run.Click("TouristLoginBtn");
            PacketReader sent = Sent(run, 1).Single().Fields();
            sent.ReadShort();
            string name = sent.ReadUTF();
            string pwd = sent.ReadUTF();
            Assert.Equal(32, name.Length);
            Assert.Equal(name, run.Label("PwdTipUI/UserNameLabel"));
            Assert.Equal(pwd, run.Label("PwdTipUI/PassWordLabel"));
            Assert.False(run.Active("ServerUI"));
            Assert.Equal(name, TouristLoginUtil.getTouristData()["username"]);
            run.Click("TipCloseBtn");
            run.Click("ServerClose");

            // The second press uses the saved account: opcode 1 has still gone out only once, and
            // opcode 3 logs in with the same name and password.
            run.Click("TouristLoginBtn");
            Assert.Single(Sent(run, 1));
            PacketReader login = Sent(run, 3).Single().Fields();
            login.ReadShort();
            Assert.Equal(name, login.ReadUTF());
            Assert.Equal(pwd, login.ReadUTF());
            Assert.Equal("Local状态1", run.Label("ServerUI/ServerID_01/Label_01"));
        }
    }

    [Fact]
    public void ANewUserAcceptsTheTermsAndCreatesARoleThenEntersTheLobby()
    {
        using (GameRun run = new GameRun(NewRole + "109 110 b:1"))
        {
            LogIn(run, "player1");
            // Choosing the server is answered with LoginsSTOC -1, so the terms panel opens instead
            // of the lobby.
            run.Click("ServerID_01");
            Assert.False(run.Active("ServerUI"));
            Assert.True(run.Active("UserCodeUI/labelList/label"));
            // Accepting the terms opens CreateRoleWnd. It asks for names with opcode 107 and byte
            // 1, and shows the first of the four #-separated names.
            run.Click("WriteMessageBtn");
            Assert.True(Window<CreateRoleWnd>.Exist);
            Assert.Equal(1, Sent(run, 107).Single().Fields().ReadByte());
            Assert.Equal("Moonfox", run.Label("CreateRoleWnd/ID/Label"));

            // Picking the other role sends 107 again, this time with byte 2.
            run.Click("WumanRole");
            Assert.Equal(2, Sent(run, 107)[1].Fields().ReadByte());
            run.Click("RanName");
            string name = run.Label("CreateRoleWnd/ID/Label");
            Assert.Contains(name, new[] { "Moonfox", "Sunhare", "Starowl", "Rainlynx" });
            // Entering the game checks the name with 109, answered 1, and then sends 103 with the
            // name and two bytes, both 2 after the role switch.
            run.Click("EnterGameButton");
            Assert.Equal(name, Sent(run, 109).Single().Fields().ReadUTF());
            PacketReader create = Sent(run, 103).Single().Fields();
            Assert.Equal(name, create.ReadUTF());
            Assert.Equal(2, create.ReadByte());
            Assert.Equal(2, create.ReadByte());
            run.Wait(0.5f);
            Assert.False(Window<CreateRoleWnd>.Exist);
            Assert.False(Window<GameLoginWnd>.Exist);
            // The lobby shows Moonfox, the name in the 106 role reply, which may differ from the
            // name RanName picked.
            Assert.Equal("Moonfox", run.Label("GameStartWnd/PlayerName"));
        }
    }

    [Fact]
    public void ARefusedOrDuplicateNameShowsTheServersAnswerAndCreatesNoRole()
    {
        using (GameRun run = new GameRun(NewRole + "109 110 b:2"))
        {
            LogIn(run, "player1");
            run.Click("ServerID_01");
            run.Click("WriteMessageBtn");
            run.Click("EnterGameButton");
            // A 109 answer of 2 shows the duplicate-name message.
            Assert.Equal("名字重复，换一个试试呢", run.Label("MessageBoxWnd/MessageLabel"));
            // LoadScript replaces the replies mid-test, so the next name check is answered with
            // -1, the illegal-character message.
            run.Server.LoadScript(NewRole + "109 110 b:-1");
            run.Type("CreateRoleWnd/ID", "bad*name");
            run.Click("EnterGameButton");
            Assert.Equal("bad*name", Sent(run, 109)[1].Fields().ReadUTF());
            Assert.Equal("名称含有非法字符", run.Label("MessageBoxWnd/MessageLabel"));
            // Neither refusal leads to a create request, and the create window stays open.
            Assert.Empty(Sent(run, 103));
            Assert.True(Window<CreateRoleWnd>.Exist);
        }
    }

    [Fact]
    public void ARefusedCreateStaysInTheCreateWindowAndALaterRefusedNameCreatesNothing()
    {
        // Cuts NewRole just before its 103 104 line and puts a single refused create reply, b:2,
        // in its place. This drops the role data and lobby lines that followed it.
        string refused = NewRole.Substring(0, NewRole.IndexOf("103 104")) + "103 104 b:2\n";
        using (GameRun run = new GameRun(refused + "109 110 b:1"))
        {
            LogIn(run, "player1");
            run.Click("ServerID_01");
            run.Click("WriteMessageBtn");
            run.Click("EnterGameButton");
            // The one create request was refused, which leaves CreateRoleWnd open and never
            // reaches the lobby.
            Assert.Single(Sent(run, 103));
            Assert.True(Window<CreateRoleWnd>.Exist);
            Assert.False(Window<GameStartWnd>.Exist);
            run.Server.LoadScript(refused + "109 110 b:-1");
            run.Click("EnterGameButton");
            // After the second name check is answered -1, no second 103 goes out, so the count
            // stays at one.
            Assert.Single(Sent(run, 103));
        }
    }

    [Fact]
    public void TheSdkSignInButtonsSignNobodyInOnThisPlatform()
    {
        using (GameRun run = new GameRun(GameRun.LoginScript))
        {
            // A build whose settings offer Xiaomi (1), Google (2) and Huawei (3) beside the login button.
            Global.login_type = "0#1#2#3";
            // Closing and reopening GameLoginWnd makes it open again under the new login_type. The
            // short wait lets the extra buttons appear before they are clicked.
            Window<GameLoginWnd>.Instance.Close();
            Window<GameLoginWnd>.Instance.Open();
            run.Wait(0.1f);
            run.Click("FBLogin");
            run.Click("GoogleLogin");
            run.Click("HuaWeiLogin");
            run.Wait(0.5f);
            // None of the three buttons sends a request, opens the server list or shows a message
            // box, and the normal login button is still shown.
            Assert.Empty(run.Server.Requests);
            Assert.False(run.Active("ServerUI"));
            Assert.False(run.Active("MessageBoxWnd"));
            Assert.True(run.Active("GameLoginWndUI/LoginButton"));
        }
    }
}
