/*
 * Reads one success flag and passes it straight to the user information window's ReturnSet.
 */
using UnityEngine;

public class UpdateFollowTypeSTOC : LinkReadAndWritePacket
{
    private bool isSuccess;

    public UpdateFollowTypeSTOC(int code, byte[] readData) : base(code, readData)
    {
    }

    public override void process()
    {
        isSuccess = readBoolean();
        logic();
    }

    private void logic()
    {
        Window<UserinformationWnd>.Instance.ReturnSet(isSuccess);
    }
}
