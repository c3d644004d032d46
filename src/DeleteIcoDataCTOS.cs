/*
 * Builds a batch-delete request: the count goes out as one signed byte, followed by that many ints
 * taken from the id list.
 */
using System.Collections.Generic;
using System.IO;
/// <summary>
/// 批量删除作品
/// </summary>
public class DeleteIcoDataCTOS : LinkWriteOnlyPacket
{
    sbyte uuIdSize;

    private List<int> uuidarray = new List<int>();
    public DeleteIcoDataCTOS(sbyte uuIdSizes,List<int > uuIdArray)
        : base((int)EmProtocol.EmdeleteIcoDataMsg)
    {
        uuIdSize = uuIdSizes;
        uuidarray = uuIdArray;
        logic();
    }

    private void logic()
    {
        try
        {
            writeByte(uuIdSize);
            // Only the first uuIdSize entries are written, so the list must hold at least that
            // many; a zero or negative size writes no ids.
            for (int i = 0; i < uuIdSize;i++ )
            {
                writeInt(uuidarray[i]);
            }
        }
        catch (IOException e)
        {

        }
    }
}
