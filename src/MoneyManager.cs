/*
 * Keeps currency balances keyed by type id and spends them on shop entries. BuyProp picks the
 * first shop entry with ID 50 to 57 whose itemBaseID contains the item id, and BuyShopping deducts
 * price times count from the matching balance. OnReward adds to balances and RefreshCount
 * overwrites them.
 */
using System.Collections.Generic;
public class MoneyManager
{
    /// <summary>
    /// Keys 1 to 3 are written by RefreshCount, and OnReward accepts 1 to 10.
    /// </summary>
    private Dictionary<int, long> moneyDic = new Dictionary<int, long>();
    public MoneyManager() { }
    /// <summary>按道具ID购买道具</summary>
    public bool BuyProp(int itemId, int count)
    {
        Shopping[] allShops = Singleton<ShoppingManager>.Instance.GetAllItem();
        Shopping shoping = null;
        for (int i = 0; i < allShops.Length; i++)
        {
            Shopping shop = allShops[i];
            if (shop.ID >= 50 && shop.ID <= 57)
            {
                if (shop.itemBaseID.Contains(itemId.ToString()))
                {//购买的 itemBaseID 包含此 ID
                    shoping = shop;
                    break;
                }
            }
        }
        if (shoping == null)
        {
            return false;
        }
        // isGold is false here, so a classA 4 entry is charged from balance 2 at its diamonds
        // price.
        bool isSuccess = BuyShopping(shoping, count, false);
        return isSuccess;
    }
    private bool BuyShopping(Shopping mall, int count, bool isGold)
    {
        long cost = 0;
        // classA 4 maps to type 1 or 2 and other classes map to themselves. classA -1 therefore
        // looks up key -1, which no method here ever adds, so that purchase returns false.
        int type = mall.classA == 4 ? (isGold ? 1 : 2) : mall.classA;
        if (moneyDic.TryGetValue(type, out cost))
        {
            int d = (GetMallMoney(mall, isGold) * count);
            // Example: price 30, count 3 and balance 100 leave 10, while a balance of 80 fails and
            // stays unchanged.
            if (d > cost)
            {//购买失败
                return false;
            }
            //购买成功
            cost = cost - d;
            moneyDic[type] = cost;
            return true;
        }
        return false;
    }
    private int GetMallMoney(Shopping mall, bool isGold)
    {
        switch (mall.classA)
        {
            //-1钱 1金币 2钻石 3树叶
            case -1:
                return mall.dollar;
            case 1:
                return mall.gold;
            case 2:
                return mall.diamonds;
            case 3:
                return mall.leaf;
            case 4:
                //限时商品
                if (isGold)
                    return mall.gold;
                else
                    return mall.diamonds;
        }
        // Fallback price for an unmatched classA.
        return 9999;
    }
    internal void OnReward(int itemId, int itemNum)
    {
        // Ignores counts below 1 and ids outside 1 to 10.
        if (itemNum < 1|| itemId < 1 || itemId > 10)
        {
            return;
        }
        if (moneyDic.ContainsKey(itemId))
        {
            moneyDic[itemId] += itemNum;
        }
        else
        {
            moneyDic.Add(itemId, itemNum);
        }
    }
    /// <summary>
    /// Overwrites the three balances rather than adding to them.
    /// </summary>
    internal void RefreshCount(long gold, int diamond, int leaf)
    {
        moneyDic[1] = gold;
        moneyDic[2] = diamond;
        moneyDic[3] = leaf;
    }
}
