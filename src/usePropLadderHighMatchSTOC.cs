/*
 * Handles the result of an item use in a ladder match: process reads room, role and item ids, a
 * list of per-contestant release entries and the region id, then queues the packet; socketProcess
 * passes them to LadderLogicManager.usePropS2C. The two TestLadder overloads build the release
 * list locally from LadderDataManager and ItemBaseManager instead of reading it.
 */
using System.Collections.Generic;

public class UsePropLadderHighMatchSTOC : LinkReadAndWritePacket  
{
	private int roomId;//比赛房间id
	private long roleId;//使用道具的roleid   
	private int itemId;//道具Id
	private sbyte ladderHighSize;//释放道具的长度
    private List<LadderReleaseItem_Struct> releaseitemlis_List = new List<LadderReleaseItem_Struct>();//种类道具信息描述结构体
	private int regionUUId;//天梯高手赛参加id
	public UsePropLadderHighMatchSTOC (int code, byte[] readData)
		: base (code, readData)
	{

	}

	public override void process ()
	{
        roomId = readInt();
        roleId = readLong();
        itemId = readInt();
        // Signed count; 0 or below reads no entries.
        ladderHighSize = readByte();
        for (int i = 0; i < ladderHighSize; i++)
        {
            LadderReleaseItem_Struct  ladder = new LadderReleaseItem_Struct();
            // Each entry reads its own fields, which must leave the cursor on regionUUId.
            ladder.toRead(this);
            releaseitemlis_List.Add(ladder);
        }
        regionUUId = readInt();
		logic ();
	}

	private void logic ()
	{
        Player.addLinkReadAndWrite(this);
	}

	public override void socketProcess ()
	{
        ManagerClass<LadderLogicManager>.Instance.usePropS2C(roomId, roleId, itemId, ladderHighSize, releaseitemlis_List, regionUUId);
        base.socketProcess ();
	}

    /// <summary>
    /// Builds one entry for the local player with a single prop, whose SurplusTime is the item's
    /// Gcd cut to int, then queues the packet as process does.
    /// </summary>
    public void TestLadder(int itemId)
    {
        this.itemId = itemId;
        roomId = Singleton<LadderDataManager>.Instance.RoomId;
        roleId = Player.RoleID;
        regionUUId = Singleton<LadderDataManager>.Instance.RegionUUId;
        LadderReleaseItem_Struct ladder = new LadderReleaseItem_Struct();
        ladder.ContestantId = Player.RoleID;
        LadderHigh_Prop_Struct pro = new LadderHigh_Prop_Struct();
        pro.ItemId = itemId;
        pro.SurplusTime = (int)Singleton<ItemBaseManager>.Instance.GetItem(pro.ItemId).Gcd;           
        ladder.PropList.Add(pro);

        releaseitemlis_List.Add(ladder);
        logic();
    }

    /// <summary>
    /// Builds one entry for each of the first four contestants in LadderDataManager, so that list
    /// must hold at least four or the indexer throws; every entry is added even with an empty prop
    /// list. Unlike process, it calls socketProcess at once instead of queueing.
    /// </summary>
    public void TestLadder(int itemId, long roleId)
    {
        this.itemId = itemId;
        roomId = Singleton<LadderDataManager>.Instance.RoomId;
        regionUUId = Singleton<LadderDataManager>.Instance.RegionUUId;
        this.roleId = roleId;
        for (int i = 0; i < 4;i++ )
        {
            LadderReleaseItem_Struct ladder = new LadderReleaseItem_Struct();
            ladder.ContestantId = Singleton<LadderDataManager>.Instance.LadderHigh_struct_List[i].ContestantId;
            LadderHigh_Prop_Struct pro = new LadderHigh_Prop_Struct();
            pro.ItemId = itemId;
            pro.SurplusTime = (int)Singleton<ItemBaseManager>.Instance.GetItem(itemId).Gcd;

            //Mu 2表示对别人使用，其他只对自己使用
            if( Singleton<ItemBaseManager>.Instance.GetItem(itemId).Mu == 2)
            {
                if(roleId  != ladder.ContestantId)
                {
                    ladder.PropList.Add(pro);
                    // PropSize follows the list count, which is 1 here.
                    ladder.PropSize = (short)ladder.PropList.Count;
                }
            }
            else
            {
                if (roleId == ladder.ContestantId)
                {
                    ladder.PropList.Add(pro);
                    ladder.PropSize = (short)ladder.PropList.Count;
                }
            }
            
            releaseitemlis_List.Add(ladder);
        }
        socketProcess();
    }
}
