/*
 * Reads a status byte and then a follow id, and copies the status into the friends window and the
 * see-panel window when each is open.
 */
using UnityEngine;

public class DeleteFollowSTOC : LinkReadAndWritePacket
{
    private sbyte type;
    private long followId;

    public DeleteFollowSTOC(int code, byte[] readData) : base(code, readData)
    {
    }

    public override void process()
    {
        type = readByte();
        followId = readLong();
        logic();
    }

    private void logic()
    {
        if (Window<NewFriendsWnd>.Exist) Window<NewFriendsWnd>.Instance.type = type;
        if (Window<SeePanelWnd>.Exist) Window<SeePanelWnd>.Instance.type = type;
    }
}
