/*
 * Defines SLevel rows keyed by Level, with Sopen, Bonus and JiangL kept as raw strings, and
 * SLevelTableManager, which serves them under the table name SLevel.
 */
using ProtoBuf;
[ProtoContract(ImplicitFields = ImplicitFields.AllFields)]
public class SLevel : ITableItem {
	public int Level;
	public int Exp;
	public int UpL;
	public string Sopen;
	public string Bonus;
	public int Number1;
	public int Number2;
    public int TGp;
	public int ExpN;
       public string JiangL;
    public int Key() {
		return Level;
        }
	}

public class SLevelTableManager : TableManager<SLevel, SLevelTableManager>
{
     public SLevelTableManager()
        : base()
    {
             }

        public override string TableName()
    {
        return "SLevel";
             }
}
