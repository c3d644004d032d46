/*
 * Applies a currency update: it reads a long and two ints and copies them onto Player. It then
 * refreshes the money manager and any open shop or reward window, and logs any exception under the
 * 506 tag.
 */
using System;
/// <summary>
/// 玩家金币数值发生变化
/// </summary>
class RoleUpmoneySTOC : LinkReadAndWritePacket
{
    private long money;
    private int gold;
    private int leaf;
    public RoleUpmoneySTOC(int code, byte[] readData) : base(code, readData) { }
    public override void process()
    {
        money = readLong();
        gold = readInt();
        leaf = readInt();
        logic();
    }
    void logic()
   {
        try
        {
            // The cast keeps only the low 32 bits in an unchecked context, so 4294967297 becomes
            // 1. RefreshCount still receives the full long.
            Player.Gode = (int)money;
            Player.Diamond = gold;
            Player.Leave = leaf;
            Player.GetMoneyManager().RefreshCount(money,gold,leaf);
            if (Window<ShoppingWnd>.Exist)
            {
                Window<ShoppingWnd>.Instance.UpdateNow();
            }
            if (Window<RewardWnd>.Exist)
            {
                Window<RewardWnd>.Instance.myLeafLable.GetComponent<UILabel>().text = Player.Leave.ToString();
            }
        }
        catch (Exception e)
        {
            Log4NetUitl.unityLogError("506: " + e.ToString());
        }
    }
}
