/**
 * 新手引导
 */
public class GetGuideNoviceSTOC : LinkReadAndWritePacket
{
    private string guideNovice;

    public GetGuideNoviceSTOC(int code, byte[] readData)
        : base(code, readData)
    {
    }

    /**
     * 数据读取处理
     */
    public override void process()
    {
        guideNovice = readUTF();
        // Unlike the queued ladder packets, the guide string goes straight to
        // GuideManager.getGuideNoviceSTOC while process runs.
        logic();
    }


    /**
     * 处理逻辑
     */
    private void logic()
    {
        Singleton<GuideManager>.Instance.getGuideNoviceSTOC(guideNovice);
    }

    /// 测试服务器返回空白
    public void TestServer()
    {
        // Feeds the same handler an empty string instead of received data.
        guideNovice = string.Empty;
        logic();
    }
}
