using ProtoBuf;
/// <summary>
/// Rows for the in-game mall.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllFields)]
public class Shopping : ITableItem
{
    public int ID;
    public int look;
    public string name;//商品名称
    public string name2;//商品第二名称
    public string Icon;//图标
    public string itemBaseID;//唯一id
    public int manyDays; // 几天礼包
    public int BuyNum;// 购买次数
    public int identification;//左上角商品标签，0：无，1：新品，2：热卖
    public int classA;//礼包分类 0.非礼包 1.标准礼包 2.超级礼包
    public int diamonds; //钻石
    public int gold;//金币数
    public int leaf;//叶子数量
    public int dollar;//美元


    public int Key()
    {
        return ID;
    }
}

public class ShoppingManager : TableManager<Shopping, ShoppingManager>
{
    public ShoppingManager()
        : base()
    { }

    /// <summary>
    /// The asset name "Mall" differs from the class name.
    /// </summary>
    public override string TableName()
    {
        return "Mall";
    }
}
