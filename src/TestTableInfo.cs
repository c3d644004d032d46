/// <summary>
/// Row class filled from the TestTable table, keyed by its ID column.
/// </summary>
public class TestTableInfo {
private int iD ;//ID
private string item ;//物品
public TestTableInfo(){}//
/**获取,设置ID*/
public int ID
{
get { return iD; }
set { iD = value; }
}

/**获取,设置物品*/
public string Item
{
get { return item; }
set { item = value; }
}

}
