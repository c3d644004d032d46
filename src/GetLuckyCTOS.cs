/// <summary>
/// 获取每日幸运的信息
/// </summary>
public class GetLuckyCTOS : LinkWriteOnlyPacket
{
    /// <summary>
    /// Request 701 carries no body; the opcode alone asks for daily lucky-draw info.
    /// </summary>
    public GetLuckyCTOS() : base(701)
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
