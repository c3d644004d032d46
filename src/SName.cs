/*
 * Defines SName rows and SNameManager, which, besides key lookup, finds the first row whose Name
 * exceeds a given value.
 */
using ProtoBuf;
[ProtoContract(ImplicitFields = ImplicitFields.AllFields)]
public class SName : ITableItem {
		public int Id;
		public int Name;
		public string Number;

		public int Key() {
            return Id;
        }
	}

public class SNameManager : TableManager<SName, SNameManager>
{
     public SNameManager()
        : base()
    {
     }

        public override string TableName()
    {
        return "SName";
     }

    public SName getItem(int Key)
    {
        // Scans in table order and returns the first row whose Name is greater than Key. For
        // example, with Names 10, 20 and 30, Key 15 gives the row with 20, and Key 30 gives null.
        for (int i = 0; i < this.GetAllItem().Length; i++) {
            if (Key < this.GetAllItem()[i].Name) {
                return this.GetAllItem()[i];
            }
        }
        return null;
    }
}
