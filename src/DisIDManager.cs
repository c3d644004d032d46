/// <summary>
/// Table manager for DisIdItem rows, registered under the table name DisID.
/// </summary>
public class DisIDManager : TableManager<DisIdItem, DisIDManager>
{
    public DisIDManager() : base()
    { }

    public override string TableName()
    {
        return "DisID";
    }
}
