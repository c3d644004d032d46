/*
 * Decodes a rematch: the matched players, the map id, the atlas ids, each player's download
 * progress and the fight start time. Progress values are applied to the matching players during
 * reading. socketProcess then passes the players, map id, atlas ids and start time to
 * LadderLogicManager.resetMatchS2C.
 */
using System;
using System.Collections.Generic;

/**
 * 重新匹配
 */
public class ResetMatchSTOC : LinkReadAndWritePacket
{
    int matchPlayerSize;
    List<MatchPlayer_Struct> matchPlayerArray = new List<MatchPlayer_Struct>();
    int regionUUId;
    sbyte atlasLength;
    List<int> atlasList = new List<int>();
    sbyte downTypeNum;
    Dictionary<Int64, sbyte> downTypeMap = new Dictionary<long, sbyte>();
    /** 开始战斗的时间 */
    private int startFightTime;
    public ResetMatchSTOC(int code, byte[] readData)
        : base(code, readData)
    {
    }

    /**
     * 数据读取处理
     */
    public override void process()
    {
        matchPlayerSize = readInt();
        for (int i = 0; i < matchPlayerSize; i++)
        {
            MatchPlayer_Struct struct_tmp = new MatchPlayer_Struct();
            struct_tmp.toRead(this);
            matchPlayerArray.Add(struct_tmp);
        }
        
        regionUUId = readInt();
        atlasLength = readByte();
        for(int i = 0; i < atlasLength; i++)
        {
            int atlasId = readInt();
            atlasList.Add(atlasId);
            
        }
        downTypeNum = readByte();

        // Each entry is a pair of a long role id and a byte progress. A repeated role id makes
        // Dictionary.Add throw, which stops process before startFightTime is read.
        for (int i = 0; i < downTypeNum; i++)
        {
            Int64 roleId = readLong();
            sbyte roleProgress = readByte();
            downTypeMap.Add(roleId, roleProgress);
            Log4NetUitl.unityLogError("roleid====" + roleId + "===roleProgress===" + roleProgress, null);

        }
        // Progress is copied onto the player with the same RoleId; role ids with no matching
        // player are skipped.
        foreach (Int64 roleId in downTypeMap.Keys)
        {
            MatchPlayer_Struct mpstruct = matchPlayerArray.Find(p => p.RoleId == roleId);
            if (mpstruct != null)
            {
                mpstruct.setProgress(downTypeMap[roleId]);
            }

        }
        // startFightTime is the last field, after every variable-length section.
        startFightTime = readInt();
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
        ManagerClass<LadderLogicManager>.Instance.resetMatchS2C(this.matchPlayerArray, regionUUId, this.atlasList, startFightTime);
        base.socketProcess();
    }

    /// <summary>
    /// Adds one local entry for the current player with MatchCount 0; it neither reads nor queues.
    /// </summary>
    internal void TestLadder()
    {
        MatchPlayer_Struct mp_sturct = new MatchPlayer_Struct();
        mp_sturct.RoleId = Player.RoleID;
        mp_sturct.Name = Player.Name;
        mp_sturct.MatchCount = 0;
        matchPlayerArray.Add(mp_sturct);
    }
}
