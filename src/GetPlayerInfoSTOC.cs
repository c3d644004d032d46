/*
 * Parses a stats reply and copies it onto Player. process reads counters, a counted Match_Struct
 * list, followType, and the club id and name in one fixed order. logic assigns them without
 * refreshing any window.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class GetPlayerInfoSTOC : LinkReadAndWritePacket
{
    private short itemCount;
    private int fabulousCount;
    private short friendCount;
    private int uploadCount;
    private int dekaronCount;
    private short maxRanking;
    private int totalIntegral;
    private int matchListSize;
    private int followType;
    private Int64 gangId;
    private string gangName;
    private List<Match_Struct> matchList = new List<Match_Struct>();
    public GetPlayerInfoSTOC(int code, byte[] readData) : base(code, readData) { }

    public override void process()
    {
        // Field order and widths must match what is sent: a short read where an int was sent
        // shifts every later field, including the match entries.
        itemCount = readShort();
        fabulousCount = readInt();
        friendCount = readShort();
        uploadCount = readInt();
        dekaronCount = readInt();
        maxRanking = readShort();
        totalIntegral = readInt();
        matchListSize = readInt();
        for (int i = 0; i < matchListSize; ++i)
        {
            Match_Struct tem = new Match_Struct();
            tem.toRead(this);
            matchList.Add(tem);
        }
        followType = readInt();
        gangId = readLong();
        gangName = readUTF();

        logic();


    }
    private void logic()
    {
        // Several targets have different names: uploadCount goes to Mcheckpoint, dekaronCount to
        // Dek, maxRanking to MaxRank, and gangId and gangName to ClubId and ClubName.
        Player.ItemCount = itemCount;
        Player.FabulousCount = fabulousCount;
        Player.Mcheckpoint = uploadCount;
        Player.Dek = dekaronCount;
        Player.MaxRank = maxRanking;
        Player.TotalIntegral = totalIntegral;
        Player.MatchListSize = matchListSize;
        Player.MatchList = matchList;
        Player.FollowType = followType;
        Player.ClubId = gangId;
        Player.ClubName = gangName;
    }
}
