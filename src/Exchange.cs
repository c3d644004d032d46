/*
 * Defines the Exchange row keyed by ID, with Items and Consume kept as raw strings, and
 * ExchangeManager, which serves it under the table name Exchange.
 */
using ProtoBuf;
[ProtoContract(ImplicitFields = ImplicitFields.AllFields)]
public class Exchange : ITableItem
{
    public int ID;
    public int Tj;
    public int Two;
    public string Items;
    public string Consume;

    public int Key() { return this.ID; }
}

public class ExchangeManager : TableManager<Exchange, ExchangeManager>
{
    public ExchangeManager()
        : base()
    { }

    public override string TableName()
    {
        return "Exchange";
    }
}
