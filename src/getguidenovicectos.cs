/**
 * 新手引导CTOS
 */
public class GetGuideNoviceCTOS : LinkWriteOnlyPacket
{
    /// <summary>
    /// Code 1701; logic writes nothing, so the packet carries no body fields.
    /// </summary>
    public GetGuideNoviceCTOS()
        : base(1701)
    {
        logic();
    }
    /**
     * 逻辑处理
     */
    private void logic()
    {
        try
        {
            
        }
        catch (System.IO.IOException e)
        {
        }
    }
}
