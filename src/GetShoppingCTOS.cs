/// <summary>
/// 获取商城的信息
/// </summary>
public class GetShoppingCTOS : LinkWriteOnlyPacket
{
    /// <summary>
    /// Request 1101 has no body; the reply 1102 carries the full shop list.
    /// </summary>
    public GetShoppingCTOS() : base(1101)
    {
        toDo();
    }

    private void toDo()
    {
        try
        {

        }
        catch (System.IO.IOException)
        {
            throw;
        }
    }
}
