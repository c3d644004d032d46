/// <summary>
/// 获取每日幸运 信息
/// </summary>
class GetLuckySTOC : LinkReadAndWritePacket
{
    sbyte luckyCount;
    public GetLuckySTOC(int code, byte[] readData) : base(code, readData) { }
    public override void process()
    {        
        // Consumes the packet's single byte into luckyCount before logic is called.
        luckyCount = readByte();
        logic();
    }
    public void logic()
    {
    }
}
