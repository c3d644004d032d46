/**
 * 获取GoogleGCM
 **/
public class GetGoogleGCMCTOS : LinkWriteOnlyPacket
{
    private string regId;

    /// <summary>
    /// Code 2301; the body is regId, written as one UTF string during construction.
    /// </summary>
    public GetGoogleGCMCTOS(string regIds)
        : base(2301)
    {
        regId = regIds;

        logic();
    }

    /**
     * 逻辑处理
     */
    private void logic()
    {
        try
        {
            writeUTF(regId);
        }
        catch (System.IO.IOException e)
        {
        }
    }

}
