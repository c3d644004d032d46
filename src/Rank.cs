/*
 * Defines Rank rows keyed by ID, with Items and Material kept as raw strings, and RankManager,
 * which serves them under the table name Rank.
 */
using ProtoBuf;

[ProtoContract(ImplicitFields = ImplicitFields.AllFields)]
public class Rank : ITableItem {
    	 public int ID;
         public string Name;
		 public int Exps;
         public int Tiao;
         public int Jian;
         public string Items;
         public string Material;

        public int Key() {
		return ID;
        }
}

public class RankManager : TableManager<Rank, RankManager>
{
    public RankManager()
        : base()
    { }

    public override string TableName()
    {
        return "Rank";
    }
}
