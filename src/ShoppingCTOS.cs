/// <summary>
/// 购买物品
/// </summary>
public class ShoppingCTOS : LinkWriteOnlyPacket
{
    //商品ID
    int goodsId;
    //购买类型  0 为折扣后的价格购买  1 为原价
    int type;
    /// <summary>
    /// Sends code 1103 with the goods id and then the purchase type, each as an int. A write
    /// IOException propagates out of the constructor.
    /// </summary>
    public ShoppingCTOS(int goodsId, int types) : base(1103)
    {
        this.goodsId = goodsId;
        this.type = types;
        toDo();
    }

    private void toDo()
    {
        try
        {
            writeInt(goodsId);
            writeInt(type);
           
        }
        catch (System.IO.IOException)
        {
            throw;
        }
    }

}
