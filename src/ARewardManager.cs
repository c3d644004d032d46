/*
 * Protobuf row type for the "AReward" table, keyed by ID, and the TableManager subclass that
 * returns that table name.
 */
using ProtoBuf;
using UnityEngine;
[ProtoContract(ImplicitFields = ImplicitFields.AllFields)]
public class AReward : ITableItem
{
    public int ID;
    public string item;
    public int Key()
    {
        return ID;
    }

}


public class ARewardManager : TableManager<AReward, ARewardManager>
{
    string tableName = "AReward";
    public override string TableName()
    {
        return tableName;
    }

}
