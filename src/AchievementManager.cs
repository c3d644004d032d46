/*
 * Protobuf row type keyed by Id, plus a TableManager subclass whose table name is "ChengJiu"
 * rather than the class name.
 */
using ProtoBuf;
[ProtoContract(ImplicitFields = ImplicitFields.AllFields)]
public class Achievement : ITableItem
{
    public int Id;
    public int TaskType;
    public int CJB;
    public string Desc;
    public int Schedule;
    public string Items;
    public int Key()
    {
        return Id;
    }

}
public class AchievementManager : TableManager<Achievement, AchievementManager>
{
    public override string TableName()
    {
        return "ChengJiu";
    }
}
