/*
 * Reads the reward-claim reply as an int count followed by that many achievement ids, then passes
 * the list to the award window's RewardShowNext.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 返回领取达标系统奖励
/// </summary>
public class GiveRewardSTOC : LinkReadAndWritePacket
{
    /// <summary>
    /// 达成任务id列表大小
    /// </summary>
    private int achienementIdListSize;
    /// <summary>
    /// 达成任务id列表
    /// </summary>
    private List<int> achienementIdList = new List<int>();

    public GiveRewardSTOC(int code, byte[] readData)
        : base(code, readData)
    {
    }
    public override void process()
    {
        achienementIdListSize = readInt();
        for(int i=0;i<achienementIdListSize;i++)
        {
            int achienementid=readInt();
            achienementIdList.Add(achienementid);
        }
        logic();
    }
    private void logic()
    {
        // An empty list, including one from a count of zero or less, opens nothing.
        if(achienementIdList.Count>0)
            Window<AchAwardWnd>.Instance.RewardShowNext(achienementIdList);
    }
}
