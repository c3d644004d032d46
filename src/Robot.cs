/*
 * Defines Robot rows keyed by ID, a SmartInt converted to int, and RobotManager, which serves
 * them. The number, chance, interval and time columns arrive as strings for callers to parse.
 */
using ProtoBuf;

[ProtoContract(ImplicitFields = ImplicitFields.AllFields)]
public class Robot : ITableItem
{
    public SmartInt ID;
    public SmartInt typs;
    public string icon;
    public string number;
    public string chance;
    public string interval;
    public string time;

    public int Key()
    {
        return ID;
    }
}

public class RobotManager : TableManager<Robot, RobotManager>
{
    public RobotManager()
        : base()
    { }

    public override string TableName()
    {
        return "Robot";
    }
}
