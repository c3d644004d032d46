/**
 * 打开充值接口
 *  platformId 应用编号
 */
public class GetOpenRechargeCTOS : LinkWriteOnlyPacket
{
    private int platformId;

    /// <summary>
    /// Code 1201; the body is the single int platformId, written during construction so the packet
    /// is filled once it is built.
    /// </summary>
    public GetOpenRechargeCTOS(int platformIds)
        : base(1201)
    {
        platformId = platformIds;
        logic();
    }

    private void logic()
    {
        try
        {
            writeInt(platformId);
        }
        catch (System.IO.IOException e)
        {
        }
    }
}
