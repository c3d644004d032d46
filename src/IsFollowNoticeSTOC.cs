/*
 * Reads one flag into Player.EmailRedDot and, if the game start window is open, has it refresh its
 * email red dot.
 */
using UnityEngine;

public class IsFollowNoticeSTOC : LinkReadAndWritePacket
{
    private bool isNotice;

    public IsFollowNoticeSTOC(int code, byte[] readData) : base(code, readData)
    {
    }

    public override void process()
    {
        isNotice = readBoolean();
        logic();
    }

    private void logic()
    {
        Player.EmailRedDot = isNotice;
        if (Window<GameStartWnd>.Exist)
        {
            Window<GameStartWnd>.Instance.Emailreddot();

        }
    }
}
