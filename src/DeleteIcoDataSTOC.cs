/*
 * Parses the batch-delete reply: a success flag, then a short-prefixed list of records each filled
 * by UploadFlower_Struct.toRead, then a count byte. The list and count go to the card manager's
 * DeleteIcoDataCall.
 */
using System.Collections.Generic;

/// <summary>
/// 批量删除自制地图
/// </summary>
public class DeleteIcoDataSTOC : LinkReadAndWritePacket
{
    bool back;

    short icoSize;

    sbyte count;

    private List<UploadFlower_Struct> icoList = new List<UploadFlower_Struct>();
    public DeleteIcoDataSTOC(int code, byte[] readData)
        : base(code, readData)
    {
    }

    public override void process()
    {
        back = readBoolean();

        icoSize = readShort();
        for (int i = 0; i < icoSize; i++)
        {
            UploadFlower_Struct uploadFlower_Struct = new UploadFlower_Struct();
            uploadFlower_Struct.toRead(this);
            icoList.Add(uploadFlower_Struct);
        }

        // The count sits after the records, so it can only be read once every record has consumed
        // its bytes.
        count = readByte();
        logic();
    }

    private void logic()
    {
        Player.getPlayerSelfCardManager().DeleteIcoDataCall(icoList, count);
    }
}
