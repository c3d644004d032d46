/*
 * Reads the reply to an achievement reward claim: a type byte, a count, then that many goods
 * entries, each decoded by GoodsList_Struct from this same packet. If the achievement window is
 * open it shows the award with the type and goods; otherwise HeartMessage.Instance.TGP is called.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 领取达成目标类型奖励返回
/// </summary>
public class CompleteAchievementSTOC : LinkReadAndWritePacket
{
    /// <summary>
    /// 类型
    /// </summary>
    private sbyte type;
    /// <summary>
    /// 物体NUM
    /// </summary>
    private int goodsListSize;
    /// <summary>
    /// 物体航道
    /// </summary>
    private List<GoodsList_Struct> goodsList = new List<GoodsList_Struct>();
    public CompleteAchievementSTOC(int code, byte[] readData)
        : base(code, readData)
    {
    }
    public override void process()
    {
        type = readByte();
        goodsListSize = readInt();
        // A count of zero or less leaves the goods list empty.
        for (int i =0;i<goodsListSize;i++)
        {
            GoodsList_Struct goodsListStruct = new GoodsList_Struct();
            goodsListStruct.toRead(this);
            goodsList.Add(goodsListStruct);
        }
        logic();
    }
    private void logic()
    {
        if (Window<AchievementWnd>.Exist)
        {
            Window<AchievementWnd>.Instance.ShowAward(type,goodsList);
        }
        else
        {
            HeartMessage.Instance.TGP();
        }
    }
}
