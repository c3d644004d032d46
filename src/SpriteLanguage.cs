/*
 * Defines SpriteLanguage rows keyed by ID, with Chinese, English and Chain strings, and
 * SpriteLanguagesManager, which hands out the whole row array through Getlanguages.
 */
using ProtoBuf;

[ProtoContract(ImplicitFields = ImplicitFields.AllFields)]
public class SpriteLanguage : ITableItem
{

    public int ID;
    public string Chinese;
    public string English;
    public string Chain;
    public int Key()
    {
        return ID;
    }
}

public class SpriteLanguagesManager : TableManager<SpriteLanguage, SpriteLanguagesManager> {
	
	public SpriteLanguagesManager()
        : base()
    {
		
	}

    public override string TableName()
    {
        return "SpriteLanguage";
    }

    public SpriteLanguage[] Getlanguages()
    {
        // Returns the manager's own array, so a caller's changes to it affect the table.
        return GetAllItem();
    }


}
