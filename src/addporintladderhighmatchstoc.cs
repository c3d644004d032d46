/*
 * Decodes a position update for a ladder match: room, player, coordinates, an id, the map id and a
 * list of HP changes. After the packet is queued, socketProcess forwards all of them to
 * LadderLogicManager.addPointS2C. TestLadder builds the same call locally from LadderDataManager
 * and the player's own id.
 */
using System.Collections.Generic;

/**
 * 天梯赛定位值
 */
public class AddPorintLadderHighMatchSTOC : LinkReadAndWritePacket
{
    private int roomId;
    private long roleId;
    private float xPorint;
    private float yPorint;
    private int disId;
    /** 地图唯一标识 */
    private int regionUUId;
    private int hpValueSize;
    private List<UpHpValue_Struct> hpValueList = new List<UpHpValue_Struct>();

    public AddPorintLadderHighMatchSTOC(int code, byte[] readData)
        : base(code, readData)
    {
    }

    /**
     * 数据读取处理
     */
    public override void process()
    {
        roomId = readInt();
        roleId = readLong();
        xPorint = readFloat();
        yPorint = readFloat();
        disId = readInt();
        regionUUId = readInt();
        // This count gives the number of UpHpValue_Struct entries that follow, each reading itself
        // through toRead(this); zero or a negative count leaves the list empty.
        hpValueSize = readInt();

        for (int i = 0; i < hpValueSize; i++)
        {
            UpHpValue_Struct struct_tmp = new UpHpValue_Struct();
            struct_tmp.toRead(this);
            hpValueList.Add(struct_tmp);
        }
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
        ManagerClass<LadderLogicManager>.Instance.addPointS2C(roomId, roleId, xPorint, yPorint, disId, regionUUId, this.hpValueList);
        base.socketProcess();
    }
    /// <summary>
    /// Calls socketProcess directly, skipping both reading and the queue. The parameters shadow the
    /// fields, which is why the fields are set through this.
    /// </summary>
    public void TestLadder(float xPorint, float yPorint, int disId = 0)
    {
        this.roomId = Singleton<LadderDataManager>.Instance.RoomId;
        this.regionUUId = Singleton<LadderDataManager>.Instance.RegionUUId;
        this.roleId = Player.RoleID;
        this.xPorint = xPorint;
        this.yPorint = yPorint;
        this.disId = disId;
        socketProcess();
    }
}
