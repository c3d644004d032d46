/*
 * Opens windows directly through Window<T>.Instance.Open while in the lobby, then clicks the
 * buttons and guide blockers they wire and checks labels, active objects and the requests the
 * server recorded. The upload-print test depends on the script's picture reply, so it polls until
 * the first slot has a texture. The guide tests call showGuide with a step number to start partway
 * through a sequence. Sent here takes the latest request of an opcode and fails the test if there
 * is none.
 */
using System.Linq;
using GameServer;
using PlayerHost;
using UnityEngine;
using Xunit;

/// <summary>
/// Windows no code opens (UploadPrintWnd, UploadGuideWnd, UploadNewguideWnd, UpdateNewExpWnd),
/// opened from the lobby as a window is and followed through the clicks their code wires.
/// </summary>
public class UnopenedWindowTests
{
    // A 2x2 PNG, the level picture at the end of GetUpLoadIMGSTOC 1304.
    const string Png = "89504e470d0a1a0a0000000d4948445200000002000000020802000000fdd49a730000001049444154789c63f8cfc000440c100a001fee03fd8b5f14d40000000049454e44ae426082";

    // One official level (501), its picture (the picture is the rest of the reply, so one a
    // request), and the level opening.
    const string PrintScript = @"
1401 1402 b:1 i:1 i:501
1303 1304 b:0 i:501 x:" + Png + @"
403 404 b:4 i:501 z:false
";

    /// <summary>
    /// Takes the last recorded request, so that when an opcode is sent more than once the newest
    /// fields are read; the assert gives a readable failure instead of a null reference.
    /// </summary>
    static PacketReader Sent(GameRun run, short opcode)
    {
        Request request = run.Server.Requests.LastOrDefault(r => r.Opcode == opcode);
        Assert.True(request != null, "not sent: " + opcode);
        return request.Fields();
    }

    static void Real(float seconds)
    {
        // Passes true to Scene.Wait; it is used only while waiting for the picture reply to be
        // applied.
        Scene.Wait(seconds, true);
    }

    [Fact]
    public void UploadPrintWndLoadsTheOfficialLevelsPicturesAndOpensTheChosenLevel()
    {
        using (GameRun run = GameRun.InLobby(PrintScript))
        {
            Window<UploadPrintWnd>.Instance.Open();
            UITexture first = Scene.Find("UploadPrintDekaron1").GetComponent<UITexture>();
            // Up to 50 steps of 0.1 s give the picture about 5 s to arrive; the loop ends as soon
            // as the texture is set.
            for (int i = 0; i < 50 && first.mainTexture == null; i++)
            {
                Real(0.1f);
            }
            Assert.NotNull(run.Server.Requests.FirstOrDefault(r => r.Opcode == 1401));
            Assert.Equal(501, Sent(run, 1303).ReadInt());
            // The texture is 2 pixels wide, matching the PNG at the end of the 1304 reply, and the
            // second slot stays empty because 1402 lists only one level.
            Assert.Equal(2, first.mainTexture.width);
            Assert.Null(Scene.Find("UploadPrintDekaron2").GetComponent<UITexture>().mainTexture);

            run.Click("UploadPrintDekaron1Btn");
            // Opening the chosen level sends 403 with byte 4 and then the level id 501.
            PacketReader open = Sent(run, 403);
            Assert.Equal(4, open.ReadByte());
            Assert.Equal(501, open.ReadInt());

            run.Click("FastBtn");
            // FastBtn sends another 403, making two in all.
            Assert.Equal(2, run.Server.Requests.Count(r => r.Opcode == 403));
            run.Click("UploadClose");
            Assert.False(Window<UploadPrintWnd>.Exist);
            // Closing the window returns to the lobby's GameStartWnd.
            Assert.True(run.Active("GameStartWnd"));
        }
    }

    [Fact]
    public void UploadGuideWndWelcomesThenLiftsTheUploadButtonAndWalksTheDifferenceSteps()
    {
        using (GameRun run = GameRun.InLobby(PrintScript))
        {
            // The guide acts on the upload windows' objects, so UploadWnd is opened before it; the
            // asserts that follow show UploadPrintWnd open and UploadPrintXinWnd not.
            Window<UploadWnd>.Instance.Open();
            Window<UploadGuideWnd>.Instance.Open();
            Assert.StartsWith("欢迎来到自制关卡界面", run.Label("LabelShows"));
            Assert.True(Window<UploadPrintWnd>.Exist);
            Assert.False(Window<UploadPrintXinWnd>.Exist);

            // Each click on BoxCollider, the guide's blocker, moves the guide one step on.
            run.Click("BoxCollider");
            Assert.Equal("点击图中的位置，上传一张图片", run.Label("LabelShows"));
            // While this step highlights it, UploadAddBtn sits under TopPanel; a later click after
            // step 3 returns it to UploadPrintUI.
            Assert.Equal("TopPanel", Scene.Find("UploadAddBtn").transform.parent.name);

            // Step 3 waits for a caller (the picture's upload); from there the blocker leads on.
            Window<UploadGuideWnd>.Instance.showGuide(3);
            Assert.Equal("通过双指滑动可以缩放图片以及位置", run.Label("LabelShows"));
            Assert.True(run.Active("ScaleGuide"));
            run.Click("BoxCollider");
            Assert.Equal("UploadPrintUI", Scene.Find("UploadAddBtn").transform.parent.name);
            Assert.False(run.Active("ScaleGuide"));
            run.Click("BoxCollider");
            Assert.True(run.Active("SilderGuide"));
            run.Click("BoxCollider");
            // Two clicks pass the slider step, and then the delete-point step shows DeleteDis and
            // hides AddDis.
            run.Click("BoxCollider");
            Assert.Equal("点击茬点，移出图片即可删除该点位", run.Label("LabelShows"));
            Assert.False(run.Active("SilderGuide"));
            Assert.True(run.Active("DisGuide/DeleteDis"));
            Assert.False(run.Active("DisGuide/AddDis"));

            // Steps 8 and 9 lift the upload button, which still uploads (the loading window) once the guide ends.
            run.Click("BoxCollider");
            Assert.False(run.Active("DisGuide"));
            run.Click("BoxCollider");
            // The collider is enabled by hand so the click can reach the button; ending the guide
            // closes UploadGuideWnd, and the upload opens LoadingWnd.
            Scene.Find("Uploadbate").GetComponent<BoxCollider>().enabled = true;
            run.Click("Uploadbate");
            Assert.False(Window<UploadGuideWnd>.Exist);
            Assert.True(Window<LoadingWnd>.Exist);
        }
    }

    [Fact]
    public void UploadNewguideWndShowsTheTableStepsAndEndsAtStepNinety()
    {
        using (GameRun run = GameRun.InLobby(""))
        {
            Window<UploadNewguideWnd>.Instance.Open();
            // Starting at step 81 shows the pointer "dian" and puts GameShows at y 325.
            Window<UploadNewguideWnd>.Instance.showGuide(81);
            Assert.Equal("点击这里选择一张图片", run.Label("LabelShows"));
            Assert.True(run.Active("dian"));
            Assert.Equal(325f, Scene.Find("GameShows").transform.localPosition.y);

            run.Click("BoxCollider");
            Assert.Equal("满足条件后点击上传", run.Label("LabelShows"));
            Assert.False(run.Active("dian"));
            // The next step hides the pointer and moves GameShows down to y -300.
            Assert.Equal(-300f, Scene.Find("GameShows").transform.localPosition.y);

            run.Click("BoxCollider");
            // Clicking past the last step sends 1703 and closes the window.
            Assert.Contains(run.Server.Requests, r => r.Opcode == 1703);
            Assert.False(Window<UploadNewguideWnd>.Exist);
        }
    }

    [Fact]
    public void UpdateNewExpWndShowsEachGainedLevelAndItsUnlocksThenStoresTheLevel()
    {
        using (GameRun run = GameRun.InLobby(""))
        {
            // The static fields are set before Open because the window reads them when it opens;
            // it then steps from Lv.2 up to newLevel 3, one level per NextLevelBtn click.
            UpdateNewExpWnd.newLevel = 3;
            UpdateNewExpWnd.newExp = 40;
            Window<UpdateNewExpWnd>.Instance.Open();
            Assert.Equal("等级提升为Lv.2", run.Label("UpdateLabel"));
            Assert.Equal("排位", run.Label("Module1/Label"));
            // At Lv.2 only the first unlock slot is shown.
            Assert.False(run.Active("Module2"));

            run.Click("NextLevelBtn");
            Assert.Equal("等级提升为Lv.3", run.Label("UpdateLabel"));
            Assert.Equal("成就", run.Label("Module2/Label"));
            Assert.Equal("mokuai_chengjiu", Scene.Find("Module2").GetComponent<UISprite>().spriteName);

            run.Click("NextLevelBtn");
            // The click after the last level closes the window and copies newLevel and newExp into
            // Player.
            Assert.False(Window<UpdateNewExpWnd>.Exist);
            Assert.Equal(3, Player.NewLevel);
            Assert.Equal(40, Player.NewExp);
        }
    }
}
