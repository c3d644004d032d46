/*
 * Reads a count and that many Follow_Struct records, then gives the same list to the friends
 * window's all_follow and to the email window's GetFriends when each is open.
 */
using System.Collections.Generic;
using UnityEngine;

public class OpenFollowListSTOC : LinkReadAndWritePacket
{

    private int awardsize;
    private List<Follow_Struct> goodslis = new List<Follow_Struct>();
    public OpenFollowListSTOC(int code, byte[] readData) : base(code, readData)
    {
    }

    public override void process()
    {
        awardsize = readInt();
        // A count of 0 or less reads no records and passes on an empty list.
        for (int i = 0; i < awardsize; i++)
        {
            var follow = new Follow_Struct();
            follow.toRead(this);
            goodslis.Add(follow);
        }
        logic();
    }

    public void logic()
    {
        if(Window<NewFriendsWnd>.Exist){
            Window<NewFriendsWnd>.Instance.all_follow = goodslis;
        }
        if(Window<EmailWnd>.Exist){
            Window<EmailWnd>.Instance.GetFriends(goodslis);
        }

    }
}
