/// <summary>
/// 玩家签到
/// </summary>
public class SignCTOS : LinkWriteOnlyPacket
{
    /// <summary>
    /// Request 301 has no body; the server replies with SignSTOC (302).
    /// </summary>
    public SignCTOS() : base(301)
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
