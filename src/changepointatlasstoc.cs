/*
 * Decodes a ladder-match change of locating point and atlas. While reading, it adds 2 through
 * LadderDataManager.addTime and queues the packet. socketProcess then passes every decoded value
 * to LadderLogicManager.changePointAtlas.
 */
using System.Collections.Generic;

/**
 * 天梯赛赛改变定位点及图集
 */
public class ChangePointAtlasSTOC : LinkReadAndWritePacket
{
    /** 地图排号id */
    private int regionUUId;
    /** 房间id */
    private int roomId;
    /** 图集id */
    private int atlasId;
    /** 图集围观几方数量 */
    private sbyte courtNum;
    /** 快慢下载 */
    private sbyte type;

    private List<ChangeAtlas_Struct> changeAtlasList = new List<ChangeAtlas_Struct>();

    public ChangePointAtlasSTOC(int code, byte[] readData)
        : base(code, readData)
    {
    }

    /**
     * 数据读取处理
     */
    public override void process()
    {
        regionUUId = readInt();
        roomId = readInt();
        atlasId = readInt();
        // courtNum is a signed byte that counts the ChangeAtlas_Struct records. type comes after
        // those records, so all of them must be consumed first or type reads the wrong bytes; a
        // negative count reads none.
        courtNum = readByte();

        for (int i = 0; i < courtNum; i++)
        {
            ChangeAtlas_Struct struct_tmp = new ChangeAtlas_Struct();
            struct_tmp.toRead(this);
            changeAtlasList.Add(struct_tmp);
        }
        type = readByte();
        logic();
    }

    /**
     * 处理逻辑
     */
    private void logic()
    {
        Singleton<LadderDataManager>.Instance.addTime(2f);
        Player.addLinkReadAndWrite(this);
    }

    /**
     * 处理
     */
    public override void socketProcess()
    {
        ManagerClass<LadderLogicManager>.Instance.changePointAtlas(regionUUId, roomId, atlasId, courtNum, changeAtlasList, type);
        base.socketProcess();
    }
}
