/*
 * Defines Lucky rows, with Chance as a float and the currency amounts as SmartInt, and
 * LuckyManager, which serves them under the table name Lucky.
 */
using ProtoBuf;
[ProtoContract(ImplicitFields = ImplicitFields.AllFields)]
public class Lucky : ITableItem {
	public SmartInt itemID;
	public int ID;
	public float Chance;
	public string Item;
    public SmartInt Gold;
    public SmartInt Diamond;
    public SmartInt Leaves;
    public SmartInt max;
    public SmartInt min;
    public int Key()
    {
        // Rows are keyed by itemID, converted from SmartInt to int, rather than by ID.
        return itemID;
    }
}

public class LuckyManager : TableManager<Lucky, LuckyManager>
{
    public LuckyManager()
        : base()
    {
    }

    public override string TableName()
    {
        return "Lucky";
    }
}
