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

    static PacketReader Sent(GameRun run, short opcode)
    {
        Request request = run.Server.Requests.LastOrDefault(r => r.Opcode == opcode);
        Assert.True(request != null, "not sent: " + opcode);
        return request.Fields();
    }

    static void Real(float seconds)
    {
        Scene.Wait(seconds, true);
    }

    [Fact]
    public void UploadPrintWndLoadsTheOfficialLevelsPicturesAndOpensTheChosenLevel()
    {
        using (GameRun run = GameRun.InLobby(PrintScript))
        {
            Window<UploadPrintWnd>.Instance.Open();
            UITexture first = Scene.Find("UploadPrintDekaron1").GetComponent<UITexture>();
            for (int i = 0; i < 50 && first.mainTexture == null; i++)
            {
                Real(0.1f);
            }
            Assert.NotNull(run.Server.Requests.FirstOrDefault(r => r.Opcode == 1401));
            Assert.Equal(501, Sent(run, 1303).ReadInt());
            Assert.Equal(2, first.mainTexture.width);
            Assert.Null(Scene.Find("UploadPrintDekaron2").GetComponent<UITexture>().mainTexture);

            run.Click("UploadPrintDekaron1Btn");
            PacketReader open = Sent(run, 403);
            Assert.Equal(4, open.ReadByte());
            Assert.Equal(501, open.ReadInt());

            run.Click("FastBtn");
            Assert.Equal(2, run.Server.Requests.Count(r => r.Opcode == 403));
            run.Click("UploadClose");
            Assert.False(Window<UploadPrintWnd>.Exist);
            Assert.True(run.Active("GameStartWnd"));
        }
    }
}
