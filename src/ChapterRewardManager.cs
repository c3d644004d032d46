/*
 * Protobuf row type for chapter rewards keyed by its Box number, with a TableManager subclass
 * naming the "ChapterReward" table.
 */
using ProtoBuf;
using UnityEngine;
//章节奖励表
[ProtoContract(ImplicitFields = ImplicitFields.AllFields)]
public class ChapterReward : ITableItem
{
    public int Box;
    public int Conditions;
    public string Item;
    public int Key()
    {
        return Box;
    }

}
public class ChapterRewardManager : TableManager<ChapterReward, ChapterRewardManager>
{
    public override string TableName()
    {
        return "ChapterReward";
    }
}
