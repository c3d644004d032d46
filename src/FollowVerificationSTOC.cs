/*
 * Reads one success flag and, only if the email window is open, passes it to that window's
 * mDelSel.
 */
using UnityEngine;

public class FollowVerificationSTOC : LinkReadAndWritePacket
{
    private bool isSuccess;

    public FollowVerificationSTOC(int code, byte[] readData) : base(code, readData)
    {
    }

    public override void process()
    {
        isSuccess = readBoolean();
        logic();
    }

    private void logic()
    {
        if (Window<EmailWnd>.Exist)
        {
           Window<EmailWnd>.Instance.mDelSel(isSuccess);
        }
    }
}
