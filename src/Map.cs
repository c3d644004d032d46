/*
 * Defines Map rows keyed by Id, with Probable, Typs, Picture and Item kept as raw strings, and
 * MapManagerTable, which serves them under the table name Map.
 */
using ProtoBuf;
using System.Linq.Expressions;



[ProtoContract(ImplicitFields = ImplicitFields.AllFields)]
public class Map : ITableItem 
     {
        public int Id;
        public int Zu;
        public string Tou;
        public string Probable;
        public string Typs;
        public string Picture;
		public int Time;
        public string Item;

    public int Key()
    {
        return Id;
    }
}

public class MapManagerTable : TableManager<Map, MapManagerTable>
{
     public MapManagerTable()
        : base()
    { }

    public override string TableName()
    {
        return "Map";
         }
     }
