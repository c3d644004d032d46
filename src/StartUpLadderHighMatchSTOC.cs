/*
 * Handles the start of a ladder match: process reads the match state, ladder and room ids, the
 * contestant list, the region id and a per-player maximum, in that order. logic adds 3 through
 * LadderDataManager.addTime and queues this packet with Player.addLinkReadAndWrite; when
 * socketProcess runs, it passes the parsed values to LadderLogicManager. TestLadder fills the same
 * fields with local sample data instead of reading them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class StartUpLadderHighMatchSTOC : LinkReadAndWritePacket
{
    private bool isState;       //是否开始匹配
    private int ladderId;       //天梯高手赛id
    private int roomId;         //比赛房间id
    private sbyte ladderHighSize;  //匹配玩家的数量
    private List<LadderHigh_Struct> ladderHigh_List = new List<LadderHigh_Struct>();  //参与者结构信息的长度
    private int regionUUId;     //天梯高手赛的UUId

    private sbyte singleMaxCount;//单人最大每轮答对的数量
    public StartUpLadderHighMatchSTOC(int code, byte[] readData)
	    : base (code, readData)
    {

    }

    public override void process()
    {
        //开始匹配状态
        isState = readBoolean();
        ladderId = readInt();   //天梯高手赛id
        roomId = readInt();     //比赛房间id
        // A signed byte, so a count of 0 or below reads no contestants.
        ladderHighSize = readByte();
        for (int i = 0; i < ladderHighSize; i++)
        {
            LadderHigh_Struct ladder = new LadderHigh_Struct();
            // Each struct reads its own fields from this packet, which must leave the cursor right
            // after the list for regionUUId.
            ladder.toRead(this);
            ladderHigh_List.Add(ladder);
        }
        regionUUId = readInt();
        singleMaxCount = readByte();
        logic();
    }

	private void logic ()
	{
        Singleton<LadderDataManager>.Instance.addTime(3);
        Player.addLinkReadAndWrite(this);
	}

	public override void socketProcess ()
	{
        ManagerClass<LadderLogicManager>.Instance.startLadderS2C(isState, ladderId, roomId, ladderHigh_List, regionUUId, singleMaxCount);
        // Runs the empty base hook after the hand-off.
        base.socketProcess ();
	}

    /// <summary>
    /// Builds four contestants without a server reply: the first is the local player (Player.Sex as
    /// head id, RoleID, Name), the rest get generated names and a random head id of 1 or 2, and all
    /// get empty point and prop lists. singleMaxCount stays 0.
    /// </summary>
    public void TestLadder()
    {
        isState = true;
        ladderId = 5;      //天梯高手赛id
        roomId = 1;       //比赛房间id
        ladderHighSize = 4;
        regionUUId = 1;
        for (int i = 0; i < ladderHighSize; i++)
        {
            LadderHigh_Struct ladder = new LadderHigh_Struct();
            ladder.ContestantId = 12345678910 + i;
            ladder.Name = "张三" + i;
            ladder.HeaderId = UnityEngine.Random.Range(1, 3);
            if(i == 0)
            {
                ladder.HeaderId = Player.Sex;
                ladder.ContestantId = Player.RoleID;
                ladder.Name = Player.Name;
            }
            ladder.ladderhigh_porint_struct_list = new List<LadderHigh_Porint_Struct>();
            ladder.ladderhigh_prop_struct_list = new List<LadderHigh_Prop_Struct>();
            ladderHigh_List.Add(ladder);
        }
        logic();
    }
}
