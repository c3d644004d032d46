/**
 * 破除封印
 */
public class BreakSealHighMatchSTOC : LinkReadAndWritePacket
{
    /** 地图id */
    private int regionUUId;
    /** 房间id */
    private int roomId;
    /** 选手id */
    private long roleId;
    /** 持续发包间隔 */
    private int effectiveTime;

    public BreakSealHighMatchSTOC(int code, byte[] readData)
        : base(code, readData)
    {
    }

    /**
     * 数据读取处理
     */
    public override void process()
    {
        // Wire order: int map id, int room id, long player id, int interval.
        regionUUId = readInt();
        roomId = readInt();
        roleId = readLong();
        effectiveTime = readInt();
        
        logic();
    }

    /**
     * 处理逻辑
     */
    private void logic()
    {
        // Reading only queues the packet. The fields reach LadderLogicManager.breakSealHigh from
        // socketProcess, before the base handling runs.
        Player.addLinkReadAndWrite(this);
    }

    /**
     * 处理
     */
    public override void socketProcess()
    {
        ManagerClass<LadderLogicManager>.Instance.breakSealHigh(regionUUId, roomId, roleId, effectiveTime);
        base.socketProcess();
    }
}
