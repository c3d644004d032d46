/*
 * Defines the Ladder row keyed by id, with pointIdList stored as one unparsed string, and
 * LadderTableManager, which serves it under the table name Ladder.
 */
using ProtoBuf;
[ProtoContract(ImplicitFields = ImplicitFields.AllFields)]
public class Ladder : ITableItem {

		public int id;
        public string picture;
        public string tuJi;
        public int disnum;
        public string pointIdList;
        

        public int Key() {
            return id;
        }
	}

public class LadderTableManager : TableManager<Ladder, LadderTableManager>
{
    public LadderTableManager()
        : base()
    {
    }

    public override string TableName()
    {
        return "Ladder";
    }
}
