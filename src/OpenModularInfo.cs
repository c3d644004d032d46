/// <summary>
/// Row class for the OpenModular table: Id is the level threshold key, and Modular is a
/// '#'-separated module list parsed by WorldConfig.
/// </summary>
public class OpenModularInfo {
private int id ;//ID
private string modular ;//开放模块
private string describe ;//描述
public OpenModularInfo(){}//
/**获取,设置ID*/
public int Id
{
get { return id; }
set { id = value; }
}

/**获取,设置开放模块*/
public string Modular
{
get { return modular; }
set { modular = value; }
}

/**获取,设置描述*/
public string Describe
{
get { return describe; }
set { describe = value; }
}

}
