/*
 * Parses a player profile reply and copies it onto User. process reads, in one fixed order:
 * roleId, autograph, a counted forum list, the fabulous, item, friend and ranking counters, exp,
 * the upload and dekaron counts, a counted match list, and the club id and name. logic assigns all
 * of these and derives User.MatchCount.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class GetPlayerRedisSTOC : LinkReadAndWritePacket
{
    private Int64 roleId;
    private string autograph;
    private int forumMapSize;
    private int fabulousCount;
    private short itemCount;
    private short friendCount;
    private short maxRanking;
    private int exp;
    private int uploadCount;
    private int dekaronCount;
    private int matchListSize;
    private Int64 gangId;
    private string gangName;
    private List<Forum_Struct> forumArray = new List<Forum_Struct>();
    private List<Match_Struct> matchList = new List<Match_Struct>();
    public GetPlayerRedisSTOC(int code, byte[] readData) : base(code, readData) { }

    public override void process()
    {
        
        roleId = readLong();
        autograph = readUTF();
        forumMapSize = readInt();
        // A count of zero or less reads no entries. Each Forum_Struct.toRead consumes its own
        // fields from this packet before fabulousCount is read.
        for(int i=0;i< forumMapSize; ++i)
        {
            Forum_Struct tem = new Forum_Struct();
            tem.toRead(this);
            forumArray.Add(tem);
        }
        fabulousCount = readInt();
        itemCount = readShort();
        friendCount = readShort();
        maxRanking = readShort();
        exp = readInt();
        uploadCount = readInt();
        dekaronCount = readInt();
        matchListSize = readInt();
        for (int i = 0; i < matchListSize; ++i)
        {
            Match_Struct tem = new Match_Struct();
            tem.toRead(this);
            matchList.Add(tem);
        }
        gangId = readLong();
        gangName = readUTF();
        logic();
    }
    private void logic()
    {
        User.RoleId=roleId;
        User.Autograph=autograph;
        User.ForumMapSize=forumMapSize;
        User.ForumMap=forumArray;
        User.MatchListSize=matchListSize;
        User.MatchList=matchList;
        User.FabulousCount=fabulousCount;
        User.ItemCount=itemCount;
        User.FriendCount= friendCount;
        User.MaxRanking=maxRanking;
        User.Exp=exp;
        User.Mcheckpoint=uploadCount;
        User.DekaronCount=dekaronCount;
        User.MatchListSize=matchListSize;
        User.MatchList=matchList;
        User.ClubId = gangId;
        User.ClubName = gangName;
        // User.MatchCount comes from the match entry whose MatchId is 0. If several entries match,
        // the last one wins; if none match, MatchCount keeps its earlier value. If MatchCount is
        // wider than short, the cast wraps large counts, e.g. 40000 becomes -25536.
        for (int i = 0; i < matchListSize; ++i)
        {
            int id = matchList[i].MatchId;
            if (id == 0)
            {
                User.MatchCount = (short)matchList[i].MatchCount;
                continue;
            }
        }
    }
}
