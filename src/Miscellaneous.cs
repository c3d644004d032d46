/*
 * Defines Miscellaneous rows, each an id, a factor and an info string, keyed by id through
 * SmartInt's int conversion, and MiscellaneousManager, which serves them.
 */
using ProtoBuf;


[ProtoContract(ImplicitFields = ImplicitFields.AllFields)]
public class Miscellaneous : ITableItem
{
    public SmartInt id;
    public SmartInt factor;
    public string info;

    public int Key()
    {
        return id;
    }
}

public class MiscellaneousManager : TableManager<Miscellaneous, MiscellaneousManager>
{
    public MiscellaneousManager()
        : base()
    { }

    public override string TableName()
    {
        return "Miscellaneous";
    }
}
