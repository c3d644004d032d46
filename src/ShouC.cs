/*
 * Defines ShouC rows keyed by ID, with Items, Name and Desc strings, and ShouCManager, which
 * serves them under the table name ShouC.
 */
using ProtoBuf;
[ProtoContract(ImplicitFields = ImplicitFields.AllFields)]
public class ShouC : ITableItem {
		public int ID;
		public string Items;
		public string Name;
		public string Desc;

         public int Key()
{
		return ID;
    }
}

public class ShouCManager : TableManager<ShouC, ShouCManager>
{
     public ShouCManager()
        : base()
    { }

        public override string TableName()
    {
        return "ShouC";
     }
}
