/*
 * Holds one reward item: a type, an item id and an amount.
 */
using UnityEngine;

public class RewardBean
{
    private int type;
    public int Type
    {
        get { return type; }
        set { type = value; }
    }
    private int itemid;
    public int Itemid
    {
        get { return itemid; }
        set { itemid = value; }
    }
    private int itemNum;
    public int ItemNum
    {
        get { return itemNum; }
        set { itemNum = value; }
    }

    /// <summary>
    /// The caller supplies the type; the item id and amount come from the GoodsList_Struct.
    /// </summary>
    public void toRead(int type, GoodsList_Struct goodsItem)
    {
        this.type = type;
        this.itemid = goodsItem.Itemid;
        this.itemNum = goodsItem.ItemNum;
    }
}
