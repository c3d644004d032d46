/**
 * 天梯赛定位值
 */
public class AddPorintLadderHighMatchCTOS : LinkWriteOnlyPacket
{
    private int roomId;
    private float xPorint;
    private float yPorint;
    private int regionUUId;

    /// <summary>
    /// Code 1507; the body is roomId as an int, the two coordinates as floats, then regionUUId as
    /// an int, all written during construction.
    /// </summary>
    public AddPorintLadderHighMatchCTOS(int roomIds, float xPorints, float yPorints, int regionUUIds)
        : base(1507)
    {
        roomId = roomIds;
        xPorint = xPorints;
        yPorint = yPorints;
        regionUUId = regionUUIds;
        logic();
    }

    private void logic()
    {
        try
        {
            writeInt(roomId);
            writeFloat(xPorint);
            writeFloat(yPorint);
            writeInt(regionUUId);
        }
        catch (System.IO.IOException e)
        {
        }
    }
}
