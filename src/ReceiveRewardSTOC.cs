/*
 * Parses a reward reply: a count byte, an int rank, then an int-prefixed goods list. The rank and
 * goods are then set on the level success window.
 */
using System.Collections.Generic;
/// <summary>
/// 领取奖励
/// </summary>
public class ReceiveRewardSTOC : LinkReadAndWritePacket
{
    sbyte count;

    int rank;

    private int size;


    private List<GoodsList_Struct> goodslist_struct_List = new List<GoodsList_Struct>();
    public ReceiveRewardSTOC(int code, byte[] readData)
        : base(code, readData)
    {
    }

    public override void process()
    {
        count = readByte();
        rank = readInt();
        size = readInt();
        for (int i = 0; i < size;i++ )
        {
            GoodsList_Struct goodslist_struct = new GoodsList_Struct();
            goodslist_struct.toRead(this);
            goodslist_struct_List.Add(goodslist_struct);
        }
        logic();
    }

    private void logic()
    {
        // With the success window closed, this returns early and the rank and goods are discarded.
        if (!Window<LevelSucceedWnd>.Exist)
        {
            return;
        }
        Window<LevelSucceedWnd>.Instance.SetRank(rank);
        Window<LevelSucceedWnd>.Instance.PrizeDate(goodslist_struct_List);
    }
}
