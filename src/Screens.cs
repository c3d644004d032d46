/*
 * Defines Screens rows keyed by ID and ScreensManager, which loads them from the table named ShaiX
 * rather than one named after the class.
 */
using ProtoBuf;
[ProtoContract(ImplicitFields = ImplicitFields.AllFields)]
public class Screens : ITableItem {
    public int ID;
    public int LeiX;
    public string Name1;
    public string Icon;

    public int Key() {
		return ID;
        }
}

public class ScreensManager : TableManager<Screens, ScreensManager>
{
    public ScreensManager()
        : base()
    { }

    public override string TableName()
    {
        return "ShaiX";
    }
}
