/*
 * Reads a role id, a head id byte and a byte array from getByteData, then sends the head id and
 * bytes to the team and see-panel windows when each is open.
 */
using UnityEngine;

public class GetMatchPlayerHeadSTOC : LinkReadAndWritePacket
{
    private long roleId;
    private sbyte headerId;
    private byte[] voiceArray;

    public GetMatchPlayerHeadSTOC(int code, byte[] readData) : base(code, readData)
    {
    }

    public override void process()
    {
        roleId = readLong();
        headerId = readByte();
        voiceArray = getByteData();
        logic();
    }

    private void logic()
    {
        if (Window<TeamWnd>.Exist) Window<TeamWnd>.Instance.showIcon(headerId, voiceArray);
        if (Window<SeePanelWnd>.Exist) Window<SeePanelWnd>.Instance.SetHead(headerId, voiceArray);
    }
}
