/*
 * Reads the single boolean reply to a forum post, logs it, and stores it in Player.Isforme.
 */
using UnityEngine;
public class AddForumSTOC : LinkReadAndWritePacket
{
    private bool back;

    public AddForumSTOC(int code, byte[] readData) : base(code, readData) { }

    public override void process()
    {
        back = readBoolean();
        logic();
    }

    private void logic()
    {
        Log4NetUitl.unityLog("回复成功"+back);
        Player.Isforme = back;
    }
}
