/*
 * Decodes the result of a won ladder match: room and winner ids, advance count, rank, three reward
 * lists and the win counters. socketProcess records the win count on the player and hands the
 * three lists to GradeManager, keyed by number. It then closes the battle through
 * LadderLogicManager and reports two values through GooglePushManager. TestLadder fakes a result
 * with one reward item and queues it.
 */
using System.Collections.Generic;

/**
 * 获取胜利时的计算结果
 */
public class FieldVictoryLadderHighMatchSTOC : LinkReadAndWritePacket
{
    private int roomId;
    private long victoryId;
    private int advancedNum;
    private short rank;
    private short size;

    private List<GoodsList_Struct> goodslis_List = new List<GoodsList_Struct>();
    int regionUUId;
    int victoryCount;
    int atlasNum;
    short victorySize;
    short pointSize;
    List<GoodsList_Struct> victorygoodslis_List = new List<GoodsList_Struct>();
    List<GoodsList_Struct> pointgoodslis_List = new List<GoodsList_Struct>();

    public FieldVictoryLadderHighMatchSTOC(int code, byte[] readData)
        : base(code, readData)
    {
    }

    /**
     * 数据读取处理
     */
    public override void process()
    {
        roomId = readInt();
        victoryId = readLong();
        advancedNum = readInt();
        rank = readShort();
        // This short counts the first GoodsList_Struct list. The victory and point lists below
        // carry their own short counts and are read in that order.
        size = readShort();

        for (int i = 0; i < size; i++)
        {
            GoodsList_Struct struct_tmp = new GoodsList_Struct();
            struct_tmp.toRead(this);
            goodslis_List.Add(struct_tmp);
        }
        // These three ints sit between the first list and the victory list, so the lists must be
        // read in full for the fields to line up.
        regionUUId = readInt();
        victoryCount =readInt();
        atlasNum = readInt();
        victorySize = readShort();
        for(int i=0;i<victorySize;i++)
        {
            GoodsList_Struct gift_struct=new GoodsList_Struct();
            gift_struct.toRead(this);
            this.victorygoodslis_List.Add(gift_struct);
        }
        pointSize=readShort();
        for(int i=0;i<pointSize;i++)
        {
            GoodsList_Struct gift_struct=new GoodsList_Struct();
            gift_struct.toRead(this);
            this.pointgoodslis_List.Add(gift_struct);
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
        // IsTianti decides which counter receives victoryCount: LadderVictoryCount when true,
        // AllVictoryCount otherwise.
        if (Singleton<LadderDataManager>.Instance.IsTianti())
        {
            Player.LadderVictoryCount = this.victoryCount;
        }
        else
        {
            Player.AllVictoryCount = this.victoryCount;
        }
        // Keys are 0 for the first list, 1 for point rewards and 2 for victory rewards. This
        // differs from the wire order, where victory rewards come before point rewards.
        Dictionary<int, List<GoodsList_Struct>> glsDic = new Dictionary<int, List<GoodsList_Struct>>();
        glsDic.Add(0, goodslis_List);
        glsDic.Add(1, pointgoodslis_List);
        glsDic.Add(2, victorygoodslis_List);
        AbsBehaviour<GradeManager>.Instance.setVictoryGoodsList(glsDic);
        ManagerClass<LadderLogicManager>.Instance.closeBattleS2C(roomId, victoryId, advancedNum, rank, size, regionUUId);
        // atlasNum is reported under "batter" and victoryCount under "winningStreak".
        GooglePushManager.addGooglePHB("batter", this.atlasNum);
        GooglePushManager.addGooglePHB("winningStreak", victoryCount);
        base.socketProcess();
    }
    private void addExp(int count, int oldExp = 0)
    {
        LevelItem _levelItem = Singleton<LevelManager>.Instance.GetItem(Player.NewLevel);
        oldExp += count;
        if (oldExp > _levelItem.Exp)
        {
            oldExp -= _levelItem.Exp;
            Player.NewLevel += 1;
            addExp(oldExp);
        }
        else
        {
            Player.NewExp = oldExp;
        }
    }

    /// <summary>
    /// advancedNum is incremented rather than set, so repeated calls on one instance count up. The
    /// single reward is item 107 with count 100, added after any entries already in the list.
    /// </summary>
    public void TestLadder()
    {
        this.regionUUId = Singleton<LadderDataManager>.Instance.RegionUUId;
        this.roomId = Singleton<LadderDataManager>.Instance.RoomId;
        this.victoryId = Player.RoleID;
        advancedNum++;
        this.rank = 0;
        size = 1;
        for (int i = 0; i < size; i++)
        {
            GoodsList_Struct struct_tmp = new GoodsList_Struct();
            struct_tmp.Itemid = 107;
            struct_tmp.ItemNum = 100;
            goodslis_List.Add(struct_tmp);
        }
        logic();
    }
}
