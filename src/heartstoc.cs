
/**
 * 心跳
 * code 133
 */
public class HeartSTOC : LinkReadAndWritePacket
{

    private short retentionNum;
    public HeartSTOC(int code, byte[] readData)
        : base(code, readData)
    {
    }

    /**
     * 数据读取处理
     */
    public override void process()
    {
        //滞留消息数量 如果大于0，需要发信息再拿数据
        retentionNum = readShort();
        //处理逻辑
        logic();
    }

    /**
     * 逻辑处理
     */
    public void logic()
    {
        Log4NetUitl.unityLog(retentionNum + "滞留的消息数量！", null);
        // One GetRetentionDataCTOS request is written to Player.Ip for each retained message, so a
        // count of 3 sends three code-503 packets; a negative count sends none.
        if (retentionNum != 0)
        {
            for (int i = 0; i < retentionNum; i++)
            {
                GetRetentionDataCTOS packet = new GetRetentionDataCTOS();
                LinkWriteOnlyPacket.writePacket(Player.Ip, packet.getWriteData());
            }
        }
        // These refreshes run on every heartbeat, each only if its window is open. All of this
        // happens inside process rather than through the packet queue.
        if (Window<ShoppingWnd>.Exist) { Window<ShoppingWnd>.Instance.UpdateNow(); }
        if (Window<DailyTaskWnd>.Exist) { Window<DailyTaskWnd>.Instance.updateGode(); }
        if (Window<GameStartWnd>.Exist)
        {
            Window<GameStartWnd>.Instance.updateNow();
        }
    }
}
