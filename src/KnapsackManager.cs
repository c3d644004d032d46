/*
 * Holds the player's inventory as a list of ItemBean entries built from item definitions.
 * RefreshCount replaces the whole list from a server snapshot, while OnUse and OnReward change it
 * in place. Lookups return the first entry with a matching ID, and IDs below 10 are never stored.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 背包数据
/// </summary>
public class KnapsackManager
{
    /// <summary>
    /// 背包里物品的bean
    /// </summary>
    private List<ItemBean> itemBeanList = new List<ItemBean>();

    /// <summary>
    /// 构造函数
    /// </summary>
    public KnapsackManager()
    {
    }

    /// <summary>
    /// 刷新列表
    /// </summary>
    /// <param name="list"></param>
    public void RefreshCount(List<UpGoods_Struct> list)
    {
        // The list is cleared first, so any entry absent from the snapshot is dropped.
        itemBeanList.Clear();
        for (int i = 0; i < list.Count; i++)
        {
            UpGoods_Struct goodsStruct = list[i];
            if (goodsStruct == null)
            {
                continue;
            }

            if (goodsStruct.ItemId < 10)//只添加道具不增加实物
            {
                continue;
            }

            AddOrRefreshKnapsack(goodsStruct);
        }
    }

    private void AddOrRefreshKnapsack(UpGoods_Struct goodsStruct)
    {
        int id = goodsStruct.ItemId;
        int count = goodsStruct.OverNum;
        if (count < 1 || id < 10)
        {
            return;
        }
        ItemBase item = Singleton<ItemBaseManager>.Instance.GetItem(id);
        if (item == null)
        {
            return;
        }

        // This always appends: a snapshot that holds the same ID twice yields two entries, and
        // lookups see only the first.
        itemBeanList.Add(new ItemBean(item, id, count));
    }

    public int GetItemCountForId(int id)
    {
        ItemBean bean = GetItemBeanForId(id);
        if (bean == null)
        {
            return 0;
        }
        return bean.Count;
    }
    public ItemBase GetItemInfoForId(int id)
    {
        ItemBean bean = GetItemBeanForId(id);
        if (bean == null)
        {
            return null;
        }
        return bean.ItemBase;
    }
    public ItemBean GetItemBeanForId(int id)
    {
        // Returns null when no entry matches, which the callers above turn into 0 or null.
        return itemBeanList.Find((ItemBean bean) => { return bean.ItemId == id; });
    }

    public List<ItemBean> GetListToShow()
    {
        // Returns the live list, so changes made by the caller alter the inventory.
        return itemBeanList;
    }

    public bool OnUse(int id, int count)
    {
        ItemBean bean = GetItemBeanForId(id);
        if (bean == null || bean.Count < count)
        {
            return false;
        }
        bean.Count -= count;
        // Example: with 3 held and 3 used, the count reaches 0 and the entry is removed. Asking
        // for 4 would return false and change nothing.
        if (bean.Count < 1)
        {
            itemBeanList.Remove(bean);
        }
        return true;
    }
    public void OnReward(int id, int count)
    {
        if (id < 10)
        {
            return;
        }
        ItemBean bean = GetItemBeanForId(id);
        if (bean == null)
        {
            ItemBase itemBase = Singleton<ItemBaseManager>.Instance.GetItem(id);
            if (itemBase == null)
            {
                return;
            }
            // A new entry takes count as given, even zero or negative; only RefreshCount filters
            // out counts below 1.
            bean = new ItemBean(itemBase, id, count);
            itemBeanList.Add(bean);
        }
        else 
        {
            bean.AddCount(count);
        }
    }
}
