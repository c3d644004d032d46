/*
 * Reads two counted lists of FollowNotice_Struct records back to back and hands them to the second
 * email window, which then rebuilds its display.
 */
using System.Collections.Generic;
using UnityEngine;

public class GetFollowNoticeSTOC : LinkReadAndWritePacket
{
    private int awardsize;
    private int followsize;
    private List<FollowNotice_Struct> goodslis = new List<FollowNotice_Struct>();
    private List<FollowNotice_Struct> followLis = new List<FollowNotice_Struct>();
    public GetFollowNoticeSTOC(int code, byte[] readData) : base(code, readData)
    {
    }

    public override void process()
    {
       // The first count and all of its records must be consumed before the second count is read,
       // since both lists share one stream.
       awardsize = readInt();
        if (awardsize!=0)
        {
            for (int i = 0; i < awardsize; i++)
            {
                var goodsList_Struct = new FollowNotice_Struct();
                goodsList_Struct.toRead(this);
                goodslis.Add(goodsList_Struct);
            }
        }else
        {
            // A zero count only logs a message, and the list stays empty.
            Log4NetUitl.unityLog("没有动态");

        }
        followsize = readInt();
        if (followsize != 0)
        {
            for (int i = 0; i < followsize; i++)
            {
                var follow = new FollowNotice_Struct();
                follow.toRead(this);
                followLis.Add(follow);
            }
        }
        else
        {
            Log4NetUitl.unityLog("没有动态");

        }
        logic();
    }

    private void logic()
    {
        if(Window<EmailTwoWnd>.Exist)
        {
            // The window's current lists are emptied and then replaced by this packet's lists, the
            // first going to FriendPushArr and the second to SystemPushArr, before DataProcess
            // runs.
            Window<EmailTwoWnd>.Instance.FriendPushArr.Clear();
            Window<EmailTwoWnd>.Instance.SystemPushArr.Clear();
            Window<EmailTwoWnd>.Instance.FriendPushArr = goodslis;
            Window<EmailTwoWnd>.Instance.SystemPushArr = followLis;
            Window<EmailTwoWnd>.Instance.DataProcess();
        }
    }
}
