/**
 * 破除封印
 */
public class BreakSealHighMatchCTOS : LinkWriteOnlyPacket
{
    /** 地图id */
    private int regionUUId;
    /** 房间id */
    private int roomId;

    /// <summary>
    /// Code 1517; the body is regionUUId then roomId, both ints, in the same order as the
    /// constructor parameters.
    /// </summary>
    public BreakSealHighMatchCTOS(int regionUUIds,int roomIds)
        : base(1517)
    {
        regionUUId = regionUUIds;
        roomId = roomIds;
        logic();
    }

    private void logic()
    {
        try
        {
            writeInt(regionUUId);
            writeInt(roomId);
        }
        catch (System.IO.IOException e)
        {
        }
    }
}
