/*
 * Defines Package rows with 64-bit IDs. They implement ITableItems and load through
 * TableManagerlong, so lookups take a long key.
 */
using ProtoBuf;
[ProtoContract(ImplicitFields = ImplicitFields.AllFields)]
public class Package : ITableItems {
		public long ID;
		public int Mu;
		public string Picture;

    public long Key() {
	    return ID;
    }
}

public class PackageManager : TableManagerlong<Package, PackageManager>
{
    public PackageManager()
        : base()
    { }

    public override string TableName()
    {
        return "Package";
         }
     }
