/**
 * 更新新手引导
 */
public class UpdateGuideNoviceCTOS : LinkWriteOnlyPacket
{
    private string guideNovice;

    /// <summary>
    /// Code 1703; the body is the guide string, written as one UTF string when the packet is built.
    /// </summary>
    public UpdateGuideNoviceCTOS(string guideNovices)
        : base(1703)
    {
        guideNovice = guideNovices;
        logic();
    }

    /**
     * 逻辑处理
     */
    private void logic()
    {
        try
        {
            writeUTF(guideNovice);
        }
        catch (System.IO.IOException e)
        {
        }
    }
}
