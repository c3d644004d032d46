/// <summary>
/// Sends code 1105 with the goods id as one int. A write IOException is rethrown out of the
/// constructor.
/// </summary>
public class ReceiveMallCTOS : LinkWriteOnlyPacket
{
    int goodsId;
    public ReceiveMallCTOS(int goodsId) : base(1105)
    {
        this.goodsId = goodsId;
        toDo();
    }

    private void toDo()
    {
        try
        {
            writeInt(goodsId);
        }
        catch (System.IO.IOException)
        {
            throw;
        }
    }
}
