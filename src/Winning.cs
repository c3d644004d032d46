/*
 * Defines Winning rows, each an ID and an Item string, and WinningManager, which loads them from
 * the lowercase table name winning.
 */
using ProtoBuf;
[ProtoContract(ImplicitFields = ImplicitFields.AllFields)]
public class Winning : ITableItem{

		public int ID;
		public string Item;
         public int Key()
         {
            return ID;
         }
     }
public class WinningManager : TableManager<Winning, WinningManager>
{
     public WinningManager()
        : base()
    { }

        public override string TableName()
    {
        return "winning";
     }
}
