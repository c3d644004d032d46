/// <summary>
/// Reads goods id, type, goods count and buy count in that order, then passes only type to
/// ShoppingWnd.ShowHuiFu.
/// </summary>
public class ShoppingKindSTOC : LinkReadAndWritePacket
{
    private int goodsId;
    sbyte type;
    int goodsCount;
    int buyCount;
    public ShoppingKindSTOC(int code, byte[] readData) : base(code, readData) { }
    public override void process()
    {
        goodsId = readInt();
        type = readByte();
        goodsCount = readInt();
        buyCount = readInt();
        logic();
    }
    void logic()
    {
      Window<ShoppingWnd>.Instance.ShowHuiFu(type);
    }
}
