/// <summary>
/// 获取玩家签到数据
/// </summary>
public class GetSignDataCTOS : LinkWriteOnlyPacket
{
    /// <summary>
    /// Request 303 has no body; it asks for the player's sign-in data.
    /// </summary>
    public GetSignDataCTOS() : base(303)
    {
        toDo();
    }

    public void toDo()
    {
        try {
        }
        catch (System.IO.IOException)
        {
           
        }
    }
}
