/*
 * Decodes a notice that a ladder-match contestant dropped out, giving the room, contestant and map
 * ids. After queueing, socketProcess forwards them to LadderLogicManager.lostConnectLadderS2C.
 */
using System;

/**
 * 玩家掉线通知
 */
public class LadderHighHalfwayExceptionSTOC : LinkReadAndWritePacket
{
    /** 房间 */
    private int roomId;
    /** 掉线id */
    private long contestantId;
    /** 地图排号 */
    private int regionUUId;

    public LadderHighHalfwayExceptionSTOC(int code, byte[] readData)
        : base(code, readData)
    {
    }

    /**
     * 数据读取处理
     */
    public override void process()
    {
        roomId = readInt();
        contestantId = readLong();
        regionUUId = readInt();

        logic();
    }

    /**
     * 处理逻辑
     */
    private void logic()
    {
        Player.addLinkReadAndWrite(this);
    }

    /**
     * 处理
     */
    public override void socketProcess()
    {
        ManagerClass<LadderLogicManager>.Instance.lostConnectLadderS2C(roomId, contestantId, regionUUId);
        base.socketProcess();
    }

    public void TestLadder()
    {
        // Random.Range with ints excludes the upper bound, so a list of 4 gives an index from 0 to
        // 3. An empty list gives 0, and the indexing below then throws.
        int index = UnityEngine.Random.Range(0, Singleton<LadderDataManager>.Instance.LadderHigh_struct_List.Count);
        regionUUId = Singleton<LadderDataManager>.Instance.RegionUUId;
        this.roomId = Singleton<LadderDataManager>.Instance.RoomId;
        contestantId = Singleton<LadderDataManager>.Instance.LadderHigh_struct_List[index].ContestantId;
        logic();
    }
}
