/// <summary>
/// 点击购买按钮返回
/// </summary>
public class ShoppingSTOC : LinkReadAndWritePacket
{
    private int goodsId;
    private int goodsCount;
    private sbyte type;
    private sbyte dayCount;
    public ShoppingSTOC(int code, byte[] readData) : base(code, readData) { }
    public override void process()
    {
        // The wire order is type, count, id, day count, which differs from the field declarations,
        // and the reads must follow the wire.
        type = readByte();
        goodsCount = readInt();
        goodsId = readInt();
        dayCount = readByte();//每日购买次数
        logic();
    }
    public void logic()
    {
        // In quick-buy mode the result goes only to QuickBuyWnd.BuyCallBack and the method
        // returns. MallMap, the bag request and the reward hint are then skipped even on success.
        if(QuickBuyWnd.isQuickBuy)
        {
            bool success = type == 1;
            QuickBuyWnd.BuyCallBack(success, goodsId, goodsCount);
            return;
        }
        if (type == 1)
        {
            // A new object replaces any existing entry, so properties other than ItemId, DayCount
            // and State start at their defaults.
            GoodsMall_Struct goodsMall_Struct = new GoodsMall_Struct();
            goodsMall_Struct.ItemId = goodsId;
            goodsMall_Struct.DayCount = dayCount;
            goodsMall_Struct.State = type;
            Log4NetUitl.unityLog("DayCount:" + dayCount);
            // The entry is added when missing; an existing entry takes the new day count and
            // state.
            if (!Player.MallMap.ContainsKey(goodsId))
            {
                Player.MallMap.Add(goodsId, goodsMall_Struct);
            }
            else
            {
                Player.MallMap[goodsId] = goodsMall_Struct;
            }
            
            // After a successful purchase, a bag goods request is built and its bytes are written
            // to Player.Ip.
            GetBagGoodsCTOS getBagGoodsCtos = new GetBagGoodsCTOS();
            LinkWriteOnlyPacket.writePacket(Player.Ip, getBagGoodsCtos.getWriteData());
            HeartMessage.Instance.TGP();
            Window<HintAwardWnd>.Instance.RewardShow(HintAwardWnd.GetItemBaseDic(Singleton<ShoppingManager>.Instance.GetItem(goodsId).itemBaseID));
        }
        // Only types 1 and 0 are handled, so any other type shows nothing.
        if (type == 0)
        {
            Window<MessageBoxWnd>.Instance.Show("购买失败");
        }
    }

}
