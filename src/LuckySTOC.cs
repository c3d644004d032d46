/*
 * Decodes an award id and up to 127 goods entries. It gives the list to RewardWnd and then calls
 * ShowTurn with the award id.
 */
using System.Collections.Generic;
/// <summary>
/// 获取每日幸运 信息
/// </summary>
class LuckySTOC : LinkReadAndWritePacket
{
    int awardId;
    sbyte awardsize;
    List<GoodsList_Struct> goodlis = new List<GoodsList_Struct>();

    public LuckySTOC(int code, byte[] readData) : base(code, readData) { }
    public override void process()
    {
        awardId = readInt();
        awardsize = readByte();
        for (int i = 0; i < awardsize; i++)
        {
            GoodsList_Struct goods = new GoodsList_Struct();
            goods.toRead(this);
            goodlis.Add(goods);
        }
        logic();
    }
    public void logic()
    {
        Window<RewardWnd>.Instance.goodsList = goodlis;
        // With zero goods, goodlis[0] throws ArgumentOutOfRangeException, so ShowTurn is never
        // reached.
        Log4NetUitl.unityLog(goodlis[0].Itemid);
        Window<RewardWnd>.Instance.ShowTurn(awardId);
    }
}
