/*
 * Defines Tip rows, each an ID and Content text, and TipManager, which serves them from the table
 * named Tips.
 */
using ProtoBuf;
[ProtoContract(ImplicitFields = ImplicitFields.AllFields)]
public class Tip : ITableItem {
		public int ID;
		public string Content;

        public int Key()
{
            return ID;
         }
     }

public class TipManager : TableManager<Tip, TipManager>
{
     public TipManager()
        : base()
    { }

        public override string TableName()
    {
        return "Tips";
     }
}
