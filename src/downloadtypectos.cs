/**
 * 切换下载类型
 */
public class DownloadTypeCTOS : LinkWriteOnlyPacket
{
    /** 地图排号id */
    private int regionUUId;
    /** 切换下载类型 */
    private sbyte downType;

    /// <summary>
    /// Code 1525; the body is regionUUId as an int followed by downType as a single byte, written
    /// during construction.
    /// </summary>
    public DownloadTypeCTOS(int regionUUId,sbyte downType)
        : base(1525)
    {
        this.regionUUId = regionUUId;
        this.downType = downType;
        logic();
    }

    private void logic()
    {
        try
        {
            writeInt(regionUUId);
            writeByte(downType);
        }
        catch (System.IO.IOException e)
        {
        }
    }
}
