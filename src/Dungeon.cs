/*
 * Defines the Dungeon row, a protobuf-net record keyed by ID, and DungeonManager, which serves
 * those rows under the table name Dungeon.
 */
using ProtoBuf;
/// <summary>
/// With ImplicitFields.AllFields, protobuf-net numbers every field implicitly in alphabetical order
/// of name, so renaming or adding a field changes the tags the binary table is read with.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllFields)]
public class Dungeon : ITableItem
{
    public int ID;
    public string Mp;
    public string typs;
    public string Activity;
    public int Appear;
    public string Start;
    public string End;
    public string Description;
    public string Goods;
    public int Consumption;
    public int Limited;
    public int RefreshInterval;
    public string Jli;
    public string Maps;
    public int Atime;
    public int Btime;
    public int Lei;
    public int JLv;


    public int Key() { return this.ID; }

}
public class DungeonManager : TableManager<Dungeon, DungeonManager>
{
    public DungeonManager()
        : base()
    { }

    public override string TableName()
    {
        return "Dungeon";
    }
}
