/// <summary>
/// 背包里的物品
/// </summary>
public class ItemBean
{
    private int itemId;
    private int count;
    private ItemBase itemBase;

    /// <summary>
    /// Takes the definition first and then the ID and count, which differs from the field order.
    /// </summary>
    public ItemBean(ItemBase itemBase, int itemId, int num)
    {
        this.itemId = itemId;
        count = num;
        this.itemBase = itemBase;
    }

    public int ItemId
    {
        get { return itemId; }
        set { itemId = value; }
    }

    public int Count
    {
        get { return count; }
        set { count = value; }
    }

    public ItemBase ItemBase
    {
        get { return itemBase; }
        set { itemBase = value; }
    }

    /// <summary>
    /// KnapsackManager.OnReward uses this to stack rewards onto an entry. A negative amount lowers
    /// the count, with no floor at zero.
    /// </summary>
    internal void AddCount(int count)
    {
        this.count += count;
    }
}
