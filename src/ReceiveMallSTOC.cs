using System.Collections.Generic;

/// <summary>
/// Result of claiming a shop item; updates its state and day count in Player.MallMap and shows the
/// reward.
/// </summary>
public class ReceiveMallSTOC : LinkReadAndWritePacket
{
    //领取类型 1 为领取 0 为不领取
    sbyte type;
    //商品ID
    int goodsId;
    //物品数量
    int goodsmapsize;
    //领取天数
    sbyte dayCount;

    //物品列表
    Dictionary<int, GoodsList_Struct> goodsMap = new Dictionary<int, GoodsList_Struct>();
    public ReceiveMallSTOC(int code, byte[] readData) : base(code, readData) { }
    public override void process()
    {
        type = readByte();
        goodsId = readInt();
        // The goods count is read even when type is not 1, but the goods and day count are only
        // present and read when type is 1.
        goodsmapsize = readInt();
        // When nothing is claimed, dayCount keeps its default of 0 and is not written to an
        // existing shop entry below.
        if (type == 1)
        {
            for (int i = 0; i < goodsmapsize; i++)
            {
                GoodsList_Struct goodshouseNum = new GoodsList_Struct();
                goodshouseNum.toRead(this);
                goodsMap.Add(goodshouseNum.Itemid, goodshouseNum);
            }
            dayCount = readByte();
        }
        logic();
    }
    private void logic()
    {
        // An existing entry is updated in place; otherwise a new entry holding only id, state and
        // day count is added.
        if (Player.MallMap.ContainsKey(goodsId))
        {
            Player.MallMap[goodsId].State = type;
            if (type == 1)
            {
                Player.MallMap[goodsId].DayCount = dayCount;
            }
        }
        else
        {
            GoodsMall_Struct goodsMall_Struct = new GoodsMall_Struct();
            goodsMall_Struct.ItemId = goodsId;
            goodsMall_Struct.DayCount = dayCount;
            goodsMall_Struct.State = type;
            Player.MallMap.Add(goodsId, goodsMall_Struct);
        }
        // Shows the reward for goodsId only when it was claimed; this depends on ShoppingManager
        // knowing that id.
        if (type == 1)
        {
            Window<HintAwardWnd>.Instance.RewardShow(HintAwardWnd.GetItemBaseDic(Singleton<ShoppingManager>.Instance.GetItem(goodsId).itemBaseID));
        }
    }

}
