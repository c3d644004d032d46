/*
 * Each test here logs into the lobby with a reply script (Script, or a variant made with
 * string.Replace), clicks through the level-making windows, and then checks three things: labels,
 * the fields of requests the game sent, and files that reached a local FTP server. Before each
 * test the constructor resets static game state by reflection, then starts a server process and
 * keeps its pid. Dispose kills that process and waits for it to exit, so the next test can bind
 * the same port. Until pumps frames while pool-thread work finishes. MyLevels and ShopPack bring a
 * run to a shared starting window.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;

/// <summary>
/// Making levels (my levels, unlock and upload, sticker packs, level ranking, received flowers),
/// driven from the lobby against the game-server stand-in and the picture server the login reply
/// names (ProFTPD on 127.0.0.1:2121, started by stubs/FtpServer/start-ftp.sh on a folder of its own).
/// </summary>
public class LevelMakingTests : IDisposable
{
    /// <summary>
    /// Hex-encoded bytes that the script returns in the 1304 reply as level 301's marker picture;
    /// the first test expects the saved 301.png to hold exactly these bytes.
    /// </summary>
    const string Png = "89504e470d0a1a0a0000000d4948445200000002000000020802000000fdd49a730000001049444154789c63f8cfc000440c100a001fee03fd8b5f14d40000000049454e44ae426082";

    /// <summary>
    /// Hex-encoded bytes that PickPicture writes as the album pick; upload tests compare what the
    /// game sends or what lands on the FTP server against them.
    /// </summary>
    const string Picture = "89504e470d0a1a0a0000000d4948445200000001000000010802000000907753de0000000c49444154789c636068f80f00020301802461f5970000000049454e44ae426082";

    /// <summary>One own level 301 whose one marker is sticker 10001; no upload left, unlock costs 10 diamonds.</summary>
    const string Script = @"
1307 1308 b:1 h:1 i:301 i:0 i:1700000000 b:0 i:1 s:
147 148 h:0 i:5 h:0 i:1 i:7 h:0 i:0 i:0 i:0 l:0 s:
1303 1304 b:1 l:10001 f:0 f:0 f:1 f:1 f:0 i:301 x:" + Png + @"
1309 1310 z:true b:1 i:2 i:10
1311 1312 z:true
1305 1306 z:true h:0 b:1
1317 1318 z:true b:2
1351 1352 i:1 l:20002 s:Rival i:3 f:0.5 b:1
2101 2102 i:1 l:20002 s:Rival i:3 i:1700000000 b:1 b:1 s: b:1
1329 1330 i:5 l:20000 l:20001 s:Player1 s:春天 i:0 b:3 l:10000 l:20001 s:Player1 s:单个茬点 i:0 b:1 l:10100 l:20001 s:Player1 s:单个茬点 i:0 b:1 l:10200 l:20001 s:Player1 s:单个茬点 i:0 b:1 l:10300 l:20001 s:Player1 s:单个茬点 i:0 b:1 b:0
1339 1340 z:true l:20000
1321 1322 l:40000
1323 1324 z:true l:40000 b:1 s:单个茬点
1327 1328 z:true
2103 2104 z:true
1349 1350 z:true
1301 1302 b:1
1325 1326 i:1 l:30000 l:20002 b:0 b:3 i:1700000000 s:夏天 b:0 s:Rival i:4
";

    /// <summary>
    /// A fresh Guid gives every test instance its own temp folder, so one test's server files never
    /// mix with another's; Dispose deletes the whole folder.
    /// </summary>
    readonly string ftpRoot = Path.Combine(Path.GetTempPath(), "ftp-tests-" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// Folder handed to start-ftp.sh as the served root; uploads are looked up under it, e.g.
    /// UploadPoint/40000/40001.png.
    /// </summary>
    readonly string ftpFiles;
    /// <summary>
    /// Process id that start-ftp.sh prints; Dispose needs it to stop the server.
    /// </summary>
    readonly int ftpPid;

    /// <summary>
    /// xUnit builds a new instance for each test, so this reset and server start run once before
    /// every test.
    /// </summary>
    public LevelMakingTests()
    {
        // Each test is a new start of the program: the managers of own levels and stickers start empty.
        foreach (string field in new[] { "payerSelfCardManager", "playerSelfPointManager" })
            typeof(Player).GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        // The dictionaries held in these managers' static fields are cleared in place; fields that
        // are not an IDictionary are skipped by the as-cast.
        foreach (Type manager in new[] { typeof(ViewSelfPointManager), typeof(ViewPointShopManager) })
            foreach (FieldInfo f in manager.GetFields(BindingFlags.NonPublic | BindingFlags.Static))
                (f.GetValue(null) as System.Collections.IDictionary)?.Clear();
        // and so do the windows a test left open (their fields as declared).
        foreach (Type wnd in new[] { typeof(UploadRecordWnd), typeof(UploadWnd), typeof(UploadPointWnd), typeof(PointShowWnd), typeof(FlowerWnd), typeof(UploadRankingWnd), typeof(ClassificationUIWnd), typeof(PointShopWnd), typeof(ShowPointWnd), typeof(PointShowListWnd), typeof(EditPointPacketWnd), typeof(ReportUI) })
            typeof(Window<>).MakeGenericType(wnd).GetField("sInstance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        // Set before the server starts, because it is passed to the script as its folder argument.
        ftpFiles = Path.Combine(ftpRoot, "files");
        // Search upward from the test binaries for the folder that holds the script, because the
        // script path and the working directory are relative to it.
        string dir = AppDomain.CurrentDomain.BaseDirectory;
        // BaseDirectory ends in a separator, and GetDirectoryName("/a/b/") returns "/a/b", so
        // without TrimEnd('/') the loop would never climb a level.
        while (!File.Exists(Path.Combine(dir, "stubs/FtpServer/start-ftp.sh")))
            dir = Path.GetDirectoryName(dir.TrimEnd('/'));
        // The server's own pictures (stubs/FtpServer/files: level 301's marker 10001, single stickers
        // 10001, 10101, 10201, 10301, packs 20000 and 30000) are copied in by start-ftp.sh.
        ProcessStartInfo start = new ProcessStartInfo("bash", "stubs/FtpServer/start-ftp.sh " + ftpFiles)
        { WorkingDirectory = dir, UseShellExecute = false, RedirectStandardOutput = true };
        // Standard output is redirected because the script's only output is the server's pid.
        using (Process p = Process.Start(start))
        {
            // ReadToEnd runs before WaitForExit so a filled output pipe cannot block the script;
            // Trim drops the trailing newline before int.Parse.
            string pid = p.StandardOutput.ReadToEnd().Trim();
            p.WaitForExit();
            // The exit code is checked before parsing, so a failed start reports this message
            // rather than a FormatException from int.Parse.
            Assert.True(p.ExitCode == 0, "the FTP server did not start");
            ftpPid = int.Parse(pid);
        }
    }

    /// <summary>
    /// Runs after each test, whether it passed or failed.
    /// </summary>
    public void Dispose()
    {
        // GetProcessById throws ArgumentException when no process has that id, i.e. the server has
        // already exited; that case counts as stopped.
        try { Process.GetProcessById(ftpPid).Kill(); } catch (ArgumentException) { }
        // The next test's server takes the same port, so this one must be gone first.
        for (int i = 0; i < 50 && Directory.Exists("/proc/" + ftpPid); i++)
            System.Threading.Thread.Sleep(100);
        // A leftover temp folder is tolerated rather than failing the test at teardown.
        try { Directory.Delete(ftpRoot, true); } catch (IOException) { } catch (UnauthorizedAccessException) { }
    }

    /// <summary>
    /// Turns two hex characters into one byte, e.g. "1a0a" gives {0x1A, 0x0A}; an odd trailing
    /// character is dropped by the integer division.
    /// </summary>
    static byte[] Hex(string hex)
    {
        return Enumerable.Range(0, hex.Length / 2).Select(i => Convert.ToByte(hex.Substring(i * 2, 2), 16)).ToArray();
    }

    /// <summary>Runs frames until done holds, for work on pool threads (HTTP, FTP); 10 s at most.</summary>
    static void Until(GameRun run, Func<bool> done)
    {
        // At most 100 rounds of 0.1 s sleep plus 0.1 s of game time. On timeout it returns without
        // failing, so the assertion that follows is what reports the problem.
        for (int i = 0; i < 100 && !done(); i++)
        {
            // The sleep gives pool threads real time to finish HTTP or FTP work; Wait then runs
            // frames so main-thread code sees the results.
            System.Threading.Thread.Sleep(100);
            run.Wait(0.1f);
        }
    }

    /// <summary>
    /// Path of the message box text, which the game uses for confirmations, successes and refusals.
    /// </summary>
    const string Msg = "MessageBoxWnd/MessageLabel";

    /// <summary>The player picks pic.png (Picture) in the album.</summary>
    static void PickPicture(GameRun run)
    {
        // The file goes into run.Persistent because the scene message names it relative to that
        // folder, just as the album does.
        File.WriteAllBytes(Path.Combine(run.Persistent, "pic.png"), Hex(Picture));
        // "messgae" is the method name the MainScript receiver answers to, spelled as written; the
        // test requires the message to be delivered.
        Assert.True(PlayerHost.Scene.Message("MainScript", "messgae", "pic.png"));
    }

    /// <summary>
    /// Becomes true once a downloaded picture is on the UITexture, which makes it a natural Until
    /// condition for asynchronous fetches.
    /// </summary>
    static bool HasPicture(string path)
    {
        return PlayerHost.Scene.Find(path).GetComponent<UITexture>().mainTexture != null;
    }

    /// <summary>
    /// Returns the latest request with this opcode; LINQ Last throws if none was sent, which fails
    /// the test at that point.
    /// </summary>
    static GameServer.PacketReader Sent(GameRun run, int opcode)
    {
        return run.Server.Requests.Last(r => r.Opcode == opcode).Fields();
    }

    /// <summary>
    /// Opens My levels and waits until tile 301 exists; the caller owns the returned run and must
    /// dispose it.
    /// </summary>
    static GameRun MyLevels(string script = Script)
    {
        GameRun run = GameRun.InLobby(script);
        run.Click("UploadButton");
        Until(run, () => run.Active("UploadRecordMes/301"));
        Assert.True(Window<UploadRecordWnd>.Exist);
        return run;
    }

    [Fact]
    public void MyLevelsListsTheOwnUploadWithItsPictureOnceItsMarkerIsFetched()
    {
        // A first start: nothing has made the folder of the level pictures yet.
        string saved = Assets.Script.Common.AssetBundleLoger.ApplicationPersistentAssets + Assets.Script.Common.AssetBundleLoger.GetPathGap();
        // Removing the saved folder first forces the game to create it while saving the fetched
        // marker picture.
        if (Directory.Exists(saved))
            Directory.Delete(saved, true);
        using (GameRun run = MyLevels())
        {
            Assert.True(run.Active("UploadRecordMes/301"));
            Assert.True(HasPicture("UploadRecordMes/301"));
            // The picture fetched for level 301 must be saved under its id, byte for byte.
            Assert.Equal(Hex(Png), File.ReadAllBytes(saved + "301.png"));
            // 10 is the unlock price from the script's summary.
            Assert.Equal("10", run.Label("00/CanUploadLabel/CanUploadnumLabel"));
            Assert.Equal("5", run.Label("UploadRecordWnd/ZanNum"));
        }
    }

    [Fact]
    public void DeletingATickedLevelSendsItsIdAndRemovesItsTile()
    {
        using (GameRun run = MyLevels())
        {
            // The tile must be ticked first; the delete button acts on ticked tiles.
            run.Click("UploadRecordMes/301");
            run.Click("UploadRecordBtn");
            Assert.Equal("是否确定删除", run.Label(Msg));
            run.Click("MessageBoxWnd/OKButton");
            // Lets the 1305 reply be handled before the checks.
            run.Wait(0.3f);
            GameServer.PacketReader fields = Sent(run, 1305);
            // The 1305 request starts with the count of ticked levels (1), followed by each id.
            Assert.Equal(1, fields.ReadByte());
            Assert.Equal(301, fields.ReadInt());
            Assert.Equal("删除成功", run.Label(Msg));
            Assert.False(run.Active("UploadRecordMes/301"));
        }
    }

    [Fact]
    public void RenamingTheLevelsSendsTheNameAndShowsIt()
    {
        using (GameRun run = MyLevels())
        {
            run.Click("NameBtn");
            run.Type("InputName", "春天");
            run.Click("ChangeBtn");
            GameServer.PacketReader fields = Sent(run, 1317);
            // Leading byte 2 selects a rename in 1317; the int after it is not checked.
            Assert.Equal(2, fields.ReadByte());
            fields.ReadInt();
            Assert.Equal("春天", fields.ReadUTF());
            Assert.Equal("修改成功", run.Label(Msg));
            Assert.Equal("春天", run.Label("UploadRecordWnd/UploadName"));
        }
    }

    [Fact]
    public void ChoosingACategorySendsItAndShowsItsIcon()
    {
        using (GameRun run = MyLevels())
        {
            // The icon starts as shaix_01, so the later shaix_02 proves the change came from the
            // choice.
            Assert.Equal("shaix_01", PlayerHost.Scene.Find("UploadRecordWnd/TypeIcon").GetComponent<UISprite>().spriteName);
            run.Click("TypeBtn");
            Assert.Equal("人物", run.Label("Screen3/ScreenLabel"));
            run.Click("Screen3");
            run.Click("ScreenOKBtn");
            GameServer.PacketReader fields = Sent(run, 1317);
            // The same 1317 request with leading byte 1 carries the category; Screen3 (人物) sends
            // 2.
            Assert.Equal(1, fields.ReadByte());
            Assert.Equal(2, fields.ReadInt());
            Assert.False(Window<ClassificationUIWnd>.Exist);
            Assert.Equal("shaix_02", PlayerHost.Scene.Find("UploadRecordWnd/TypeIcon").GetComponent<UISprite>().spriteName);
        }
    }

    [Fact]
    public void AFlowerPriceIsCancelledAndSetAgainWithOneInFiveLevelsPriced()
    {
        // Five levels, 301 priced at 2 flowers; only 301 has a picture here.
        string five = Script.Replace("1307 1308 b:1 h:1 i:301 i:0 i:1700000000", "1307 1308 b:1 h:5 i:301 i:2 i:1700000000 i:302 i:0 i:1 i:303 i:0 i:2 i:304 i:0 i:3 i:305 i:0 i:4");
        // A 1348 reply line is appended because setting a price sends 1347, which the base Script
        // does not answer.
        using (GameRun run = GameRun.InLobby(five + "1347 1348 b:0\n"))
        {
            run.Click("UploadButton");
            Until(run, () => run.Active("UploadRecordMes/301"));
            // Only level 301 starts with a price, shown as 2 flowers.
            Assert.Equal("2", run.Label("301/FlowerSprite/FlowerCountLabel"));
            run.Click("301/SetBtn");
            run.Click("MessageBoxWnd/OKButton");
            // Confirming the cancel hides the flower count and turns the button back into a plain
            // 设置 button.
            Assert.False(run.Active("301/FlowerSprite"));
            Assert.Equal("设置", run.Label("301/SetBtn/SetLabel"));
            run.Click("301/SetBtn");
            // Two clicks on the add button give a price of 3, which 1347 must carry after the
            // level id.
            run.Click("AddLevelBtn");
            run.Click("AddLevelBtn");
            run.Click("OKSettingBtn");
            GameServer.PacketReader fields = Sent(run, 1347);
            Assert.Equal(301, fields.ReadInt());
            Assert.Equal(3, fields.ReadInt());
            Assert.Equal("3", run.Label("301/FlowerSprite/FlowerCountLabel"));
        }
    }

    [Fact]
    public void UnlockingTheSlotThenOpensTheUploadWindowWhereAPictureWithoutMarkersSendsNothing()
    {
        using (GameRun run = MyLevels())
        {
            // Slot 00 is the locked upload slot, so the first click asks whether to unlock it.
            run.Click("UploadRecordMes/00");
            Assert.Equal("是否解锁", run.Label(Msg));
            run.Click("MessageBoxWnd/OKButton");
            Assert.Equal("解锁成功", run.Label(Msg));
            // After unlocking, the slot reports one upload left, and the next click opens the
            // upload window instead.
            Assert.Equal("还可上传1张", run.Label("00/HaveLabel"));
            run.Click("MessageBoxWnd/OKButton");
            run.Click("UploadRecordMes/00");
            Assert.True(Window<UploadWnd>.Exist);
            PickPicture(run);
            // Scene.Click returns false because the send button ignores touches while the picture
            // has no marker.
            Assert.False(PlayerHost.Scene.Click("UploadWnd/Uploadbate"), "the send button takes touches only once a marker is placed");
            run.Wait(0.5f);
            Assert.DoesNotContain(run.Server.Requests, r => r.Opcode == 1301);
        }
    }

    [Fact]
    public void AMarkerPlacedOnThePickedPictureIsUploadedAndTheLevelsReopen()
    {
        // Changing b:0 to b:1 in the own-levels reply leaves one upload available, so the slot
        // opens the upload window without unlocking.
        using (GameRun run = GameRun.InLobby(Script.Replace("i:1700000000 b:0 i:1 s:", "i:1700000000 b:1 i:1 s:")))
        {
            run.Click("UploadButton");
            Until(run, () => run.Active("00/HaveLabel"));
            Assert.Equal("还可上传1张", run.Label("00/HaveLabel"));
            run.Click("UploadRecordMes/00");
            Assert.True(Window<UploadWnd>.Exist);
            PickPicture(run);
            // Marker icons appear only after the sticker pictures arrive from the FTP server.
            Until(run, () => run.Active("PointPanel/100/10001"));
            run.Click("PointPanel/100/10001");
            Assert.True(run.Active("DifferentSpriteList_text/10001"));
            run.Click("UploadWnd/Uploadbate");
            Until(run, () => run.Server.Requests.Any(r => r.Opcode == 1301));
            GameServer.PacketReader fields = Sent(run, 1301);
            // The 1301 request starts with marker count 1 and marker id 10001; the next 20 bytes
            // are skipped unchecked, and the rest must be the picked picture.
            Assert.Equal(1, fields.ReadByte());
            Assert.Equal(10001L, fields.ReadLong());
            fields.ReadBytes(20);
            Assert.Equal(Hex(Picture), fields.ReadRest());
            // After a successful upload the upload window closes and My levels opens again.
            Until(run, () => Window<UploadRecordWnd>.Exist);
            Assert.Equal("上传成功", run.Label(Msg));
            Assert.False(Window<UploadWnd>.Exist);
        }
    }

    [Fact]
    public void AMarkerWithoutAPickedPictureSendsNothing()
    {
        using (GameRun run = GameRun.InLobby(Script.Replace("i:1700000000 b:0 i:1 s:", "i:1700000000 b:1 i:1 s:")))
        {
            run.Click("UploadButton");
            Until(run, () => run.Active("00/HaveLabel"));
            run.Click("UploadRecordMes/00");
            Until(run, () => run.Active("PointPanel/100/10001"));
            run.Click("PointPanel/100/10001");
            // A marker is placed but no picture was picked, so sending must produce no 1301.
            run.Click("UploadWnd/Uploadbate");
            run.Wait(0.5f);
            Assert.DoesNotContain(run.Server.Requests, r => r.Opcode == 1301);
        }
    }

    [Fact]
    public void TheLevelRankingListsTheServersPlayers()
    {
        using (GameRun run = MyLevels())
        {
            run.Click("RankingBtn");
            Assert.Equal("Rival", run.Label("PersonageMessage1/20002/NameLabel"));
            Assert.Equal("1", run.Label("PersonageMessage1/20002/RankingLabel"));
        }
    }

    [Fact]
    public void ReceivedFlowersListTheGivers()
    {
        using (GameRun run = MyLevels())
        {
            run.Click("ZanSprite");
            // Opening the received flowers sends 2101, which starts with byte 1.
            Assert.Equal(1, Sent(run, 2101).ReadByte());
            Assert.Equal("Rival", run.Label("GuardWrap/Row0/RoleName"));
            Assert.Equal("3", run.Label("GuardWrap/Row0/FlowerNumItem"));
        }
    }

    [Fact]
    public void MyLevelsStillListTheLevelAfterLeavingThroughTheFlowerExchange()
    {
        using (GameRun run = MyLevels())
        {
            run.Click("ZanSprite");
            run.Click("ExchangeBtn");
            run.Wait(1f);
            run.Click("ShoppingWnd/CloseBtn");
            // The upload button, once used, is named after its depth.
            run.Click("GameStartWnd/1");
            Until(run, () => run.Active("UploadRecordMes/301"));
            // The tile must be listed again after leaving through the shop, and not only on the
            // first opening.
            Assert.True(run.Active("UploadRecordMes/301"));
        }
    }

    [Fact]
    public void MyLevelsPreviewShowsEachPlacementOnceAfterTheHomemadeListFetchesTheLevelAgain()
    {
        // The appended 1313 reply puts level 301 in the homemade list, so playing it fetches the
        // level a second time.
        using (GameRun run = GameRun.InLobby(Script + "1313 1314 i:1 l:30001 s:Author1 b:2 i:5 i:12 s:Spring i:1 i:301 i:0 i:0 i:0 i:1012 i:7\n"))
        {
            run.Click("UploadButton");
            Until(run, () => run.Active("UploadRecordMes/301"));
            Until(run, () => run.Active("RecordUIBtnClose"));
            run.Click("RecordUIBtnClose");
            // Playing the rival's level, here my 301, from the homemade list asks for it a second time.
            run.Click("HomemadeButton");
            Until(run, () => run.Active("30001/BtnEmailMessage/Player1Btn"));
            run.Click("30001/BtnEmailMessage/Player1Btn");
            // The game is asked to start (413) once the level's 1304 is in.
            Until(run, () => run.Server.Requests.Any(r => r.Opcode == 413));
            Until(run, () => run.Active("UploadClose"));
            run.Click("UploadClose");
            run.Click("GameStartWnd/1");
            run.Click("301/Btn");
            // Only one placement is drawn after the second fetch: Picture1 is active and Picture2
            // is not.
            Assert.True(run.Active("MapPrefab/ChildText/Picture1"));
            Assert.False(run.Active("MapPrefab/ChildText/Picture2"));
        }
    }

    [Fact]
    public void AnAlbumPictureOverAHundredKilobytesIsHalvedBeforeItIsUsed()
    {
        using (GameRun run = GameRun.InLobby(Script))
        {
            // Seed 1 makes the noise the same on every run; random pixels barely compress, so a
            // 300×300 PNG is far over 100 KB.
            Random random = new Random(1);
            UnityEngine.Texture2D noise = new UnityEngine.Texture2D(300, 300);
            noise.SetPixels(Enumerable.Range(0, 300 * 300).Select(i => new UnityEngine.Color((float)random.NextDouble(), (float)random.NextDouble(), (float)random.NextDouble())).ToArray());
            string file = Path.Combine(run.Persistent, "pic.png");
            File.WriteAllBytes(file, noise.EncodeToPNG());
            Assert.True(PlayerHost.Scene.Message("MainScript", "messgae", "pic.png"));
            // The 2×2 size is a placeholder; LoadImage resizes the texture to the file's real
            // size.
            UnityEngine.Texture2D used = new UnityEngine.Texture2D(2, 2);
            used.LoadImage(File.ReadAllBytes(file));
            // The game rewrites the album file in place, halved from 300 to 150 pixels wide.
            Assert.Equal(150, used.width);
        }
    }

    [Fact]
    public void AStickerPickedFromTheAlbumReachesThePictureServerAndIsAnnounced()
    {
        using (GameRun run = MyLevels())
        {
            run.Click("PointPack");
            PickPicture(run);
            run.Click("ChooseBtn");
            run.Click("AddsBtn");
            // Request 1327 is taken as the sign that the flow has finished, so both the FTP file
            // and the 1323 request can be checked.
            Until(run, () => run.Server.Requests.Any(r => r.Opcode == 1327));
            // The new sticker is stored under the pack id from the 1322 reply (40000) as id 40001.
            Assert.Equal(Hex(Picture), File.ReadAllBytes(Path.Combine(ftpFiles, "UploadPoint/40000/40001.png")));
            GameServer.PacketReader fields = Sent(run, 1323);
            Assert.Equal(40000L, fields.ReadLong());
            // 1323 announces pack 40000 followed by its sticker count, 1.
            Assert.Equal(1, fields.ReadByte());
            Assert.Equal("上传茬点成功！", run.Label(Msg));
        }
    }

    [Fact]
    public void RemovingAnOwnPackSendsItsIdAndDropsItsRow()
    {
        using (GameRun run = MyLevels())
        {
            run.Click("PointPack");
            Assert.Equal("春天", run.Label("StubbleGrid/20000/StubbleItemLabel"));
            // The row's cover picture is awaited first, so the click finds a fully built row.
            Until(run, () => HasPicture("20000/CoverTexture"));
            run.Click("20000/DownThisBtn");
            Assert.Equal("是否确定移除该茬点包！", run.Label(Msg));
            run.Click("MessageBoxWnd/OKButton");
            Assert.Equal(20000L, Sent(run, 1339).ReadLong());
            Assert.Equal("删除成功", run.Label(Msg));
            Assert.False(run.Active("StubbleGrid/20000"));
        }
    }

    [Fact]
    public void RemovingATickedStickerSendsItsPackAndDropsIt()
    {
        using (GameRun run = MyLevels())
        {
            // Replacing the script makes the 1340 reply name 10100, the pack of single sticker
            // 10101, instead of pack 20000.
            run.Server.LoadScript(GameRun.LoginScript + Script.Replace("1339 1340 z:true l:20000", "1339 1340 z:true l:10100"));
            run.Click("PointPack");
            Until(run, () => run.Active("PointListGrid/10101"));
            run.Click("RemoveBtn");
            Until(run, () => run.Active("ShowPointGrid/10101"));
            run.Click("ShowPointGrid/10101");
            run.Click("SureBtn");
            // The row disappears only after the 1340 reply is handled, so the test waits for it.
            Until(run, () => !run.Active("PointListGrid/10101"));
            Assert.Equal(10100L, Sent(run, 1339).ReadLong());
            Assert.False(run.Active("PointListGrid/10101"));
            // The other sticker, 10001, must stay listed.
            Assert.True(run.Active("PointListGrid/10001"));
        }
    }

    [Fact]
    public void TheStickerShopListsOfficialPacksAndDownloadsOne()
    {
        using (GameRun run = MyLevels())
        {
            run.Click("PointPack");
            run.Click("DownBtn");
            // Opening the shop sends 1325 with leading byte 0; rows show each pack's name and
            // provider.
            Assert.Equal(0, Sent(run, 1325).ReadByte());
            Assert.Equal("夏天", run.Label("StubbleLibraryGrid1/30000/StubbleItemLabel"));
            Assert.Equal("Rival", run.Label("StubbleLibraryGrid1/30000/SelectName"));
            run.Click("30000/DownThisBtn");
            GameServer.PacketReader fields = Sent(run, 1327);
            // The download request carries true and then the pack id.
            Assert.True(fields.ReadBool());
            Assert.Equal(30000L, fields.ReadLong());
            Assert.Equal("下载成功！", run.Label(Msg));
        }
    }

    [Fact]
    public void APackOfFourStickersWithACoverReachesThePictureServerAfterTheChecks()
    {
        using (GameRun run = MyLevels())
        {
            run.Click("PointPack");
            run.Click("MakeBtn");
            run.Type("AddNameInput", "秋天");
            run.Click("SaveBtn");
            // The checks run in order: no stickers, then fewer than four, then no cover.
            Assert.Equal("请先添加茬点！", run.Label(Msg));
            run.Click("AddPointBtn");
            Until(run, () => new[] { "10001", "10101", "10201", "10301" }.All(id => run.Active("ShowPointGrid/" + id)));
            run.Click("ShowPointGrid/10001");
            run.Click("ShowPointGrid/10101");
            run.Click("ShowPointGrid/10201");
            run.Click("SureBtn");
            run.Click("SaveBtn");
            // Three stickers are refused; a fourth is added below.
            Assert.Equal("上传失败，茬点必须大于3个！", run.Label(Msg));
            run.Click("AddPointBtn");
            run.Click("ShowPointGrid/10301");
            run.Click("SureBtn");
            run.Click("SaveBtn");
            Assert.Equal("请先添加封面！", run.Label(Msg));
            PickPicture(run);
            run.Click("AddCoverBtn");
            run.Click("SaveBtn");
            Until(run, () => run.Server.Requests.Any(r => r.Opcode == 1323));
            // Stickers are stored as 40001 to 40004 in the order they were picked, so the fourth,
            // 10301, is copied to 40004. The cover follows as 40005.
            Assert.Equal(File.ReadAllBytes(Path.Combine(ftpFiles, "UploadPoint/10300/10301.png")), File.ReadAllBytes(Path.Combine(ftpFiles, "UploadPoint/40000/40004.png")));
            Assert.Equal(Hex(Picture), File.ReadAllBytes(Path.Combine(ftpFiles, "UploadPoint/40000/40005.png")));
            GameServer.PacketReader fields = Sent(run, 1323);
            Assert.Equal(40000L, fields.ReadLong());
            // 1323 carries pack id 40000, sticker count 4 and the pack name.
            Assert.Equal(4, fields.ReadByte());
            Assert.Equal("秋天", fields.ReadUTF());
        }
    }

    [Fact]
    public void APackWhoseIdRequestFailsIsNotUploaded()
    {
        // With the pack-id reply replaced by drop, the id request fails; the pack must not be
        // announced, and the make window stays open.
        using (GameRun run = MyLevels(Script.Replace("1321 1322 l:40000", "1321 drop")))
        {
            run.Click("PointPack");
            run.Click("MakeBtn");
            run.Type("AddNameInput", "秋天");
            run.Click("AddPointBtn");
            Until(run, () => new[] { "10001", "10101", "10201", "10301" }.All(id => run.Active("ShowPointGrid/" + id)));
            foreach (string id in new[] { "10001", "10101", "10201", "10301" })
                run.Click("ShowPointGrid/" + id);
            run.Click("SureBtn");
            PickPicture(run);
            run.Click("AddCoverBtn");
            run.Click("SaveBtn");
            run.Wait(1f);
            Assert.DoesNotContain(run.Server.Requests, r => r.Opcode == 1323);
            Assert.True(Window<PointShowWnd>.Exist);
        }
    }

    /// <summary>The detail window of the shop's pack 30000 (Rival's) once its pictures are in.</summary>
    static GameRun ShopPack()
    {
        // Gets to the shop's pack 30000 detail window; the caller disposes the returned run.
        GameRun run = MyLevels();
        run.Click("PointPack");
        run.Click("DownBtn");
        Until(run, () => HasPicture("30000/CoverTexture"));
        run.Click("30000/CoverTexture");
        // Slot03's picture is awaited so all the pack's stickers are loaded before the checks.
        Until(run, () => HasPicture("PointShowListUIGrid/Slot03/Point"));
        Assert.Equal("提供者： Rival", run.Label("PointPerNameList"));
        return run;
    }

    [Fact]
    public void AFlowerForAShopPackIsPaidInDiamonds()
    {
        using (GameRun run = ShopPack())
        {
            // The flower price is shown as "X 5".
            Assert.Equal("X 5", run.Label("ZanLabel"));
            run.Click("NextZan");
            run.Wait(0.3f);
            GameServer.PacketReader fields = Sent(run, 2103);
            // 2103 names the provider 20002 first, then three unchecked bytes, then pack 30000.
            Assert.Equal(20002L, fields.ReadLong());
            fields.ReadBytes(3);
            Assert.Equal(30000L, fields.ReadLong());
            Assert.Equal("赠送成功", run.Label(Msg));
        }
    }

    [Fact]
    public void ReportingAShopPackSendsIt()
    {
        using (GameRun run = ShopPack())
        {
            run.Click("PointShowListWnd/ReportBtn");
            run.Click("ReportUI/ReportBtn");
            run.Wait(0.3f);
            GameServer.PacketReader fields = Sent(run, 1349);
            // The report request starts with byte 0, then the pack id; the report window closes
            // afterwards.
            Assert.Equal(0, fields.ReadByte());
            Assert.Equal(30000L, fields.ReadLong());
            Assert.False(Window<ReportUI>.Exist);
        }
    }

    [Fact]
    public void TheDetailWindowDownloadsTheShopPack()
    {
        using (GameRun run = ShopPack())
        {
            run.Click("DownPointBtn");
            Assert.Contains(run.Server.Requests, r => r.Opcode == 1327);
            // The download button hides once the pack is taken.
            Assert.False(run.Active("DownPointBtn"));
            Assert.Equal("下载成功！", run.Label(Msg));
        }
    }

    [Fact]
    public void TheEditWindowShowsAndRemovesAnOwnPack()
    {
        using (GameRun run = MyLevels())
        {
            run.Click("PointPack");
            run.Click("DownBtn");
            run.Click("SettingBtn");
            Until(run, () => HasPicture("SettingGrid/20000/CoverTexture"));
            run.Click("SettingGrid/20000/CoverTexture");
            Assert.Equal("春天", run.Label("PointNameLists"));
            // An own pack's detail window shows neither the report button nor the flower button.
            Assert.False(run.Active("PointShowListWnd/ReportBtn") || run.Active("NextZan"));
            run.Click("PointUIShowClose");
            run.Click("SettingGrid/20000/DownThisBtn");
            run.Click("MessageBoxWnd/OKButton");
            Assert.Equal(20000L, Sent(run, 1339).ReadLong());
            Assert.False(run.Active("SettingGrid/20000"));
        }
    }

    [Fact]
    public void ABlankOrReservedPackNameIsRefused()
    {
        using (GameRun run = MyLevels())
        {
            run.Click("PointPack");
            run.Click("MakeBtn");
            run.Click("AddPointBtn");
            string[] ids = { "10001", "10101", "10201", "10301" };
            Until(run, () => ids.All(id => run.Active("ShowPointGrid/" + id)));
            ids.ToList().ForEach(id => run.Click("ShowPointGrid/" + id));
            run.Click("SureBtn");
            PickPicture(run);
            run.Click("AddCoverBtn");
            // A name of only a space counts as blank and is refused.
            run.Type("AddNameInput", " ");
            run.Click("SaveBtn");
            Assert.Equal("茬点包名字不合法", run.Label(Msg));
            // 单个茬点 is the name the 1330 reply gives to the single-sticker packs; it is refused,
            // and the message is matched by prefix only.
            run.Type("AddNameInput", "单个茬点");
            run.Click("SaveBtn");
            Assert.StartsWith("茬点包名字不能为", run.Label(Msg));
            // Neither refusal may ask the server for a pack id.
            Assert.DoesNotContain(run.Server.Requests, r => r.Opcode == 1321);
        }
    }
}
