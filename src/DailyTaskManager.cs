/*
 * Protobuf row type for daily tasks keyed by id, and a TableManager subclass that names the
 * "DailyTasks" table.
 */
using ProtoBuf;
[ProtoContract(ImplicitFields = ImplicitFields.AllFields)]
public class DailyTask : ITableItem
{
	public int id;

    public string condition;

    public string Icn1;

    public int taskType;

    public string Desc;
    
    public int Gold;

    public int Diamonds;

    public int Leaf;

    public string taskGoal;

    public int schedule;

    public int goodsId;

    public int goodsNum;

    public int Exp;
    /// <summary>
    /// protobuf-net numbers implicit fields alphabetically, so renaming or adding a field shifts
    /// how serialized data maps onto fields.
    /// </summary>
    public int Key()
    {
        return id;
    }

}
public class DailyTaskManager : TableManager<DailyTask, DailyTaskManager>
{
    public override string TableName()
    {
        return "DailyTasks";
    }
}
