/*
 * Reads a success flag and then a role id, in that order, and hands both to the email window's
 * ShowDel.
 */
using UnityEngine;

public class DeleteEmailSTOC : LinkReadAndWritePacket
{
    private bool isSuccess;
    private long acceptRoleId;

    public DeleteEmailSTOC(int code, byte[] readData) : base(code, readData)
    {
    }

    public override void process()
    {
        isSuccess = readBoolean();
        acceptRoleId = readLong();
        logic();
    }

    private void logic()
    {
        Window<EmailWnd>.Instance.ShowDel(isSuccess,acceptRoleId);
    }
}
