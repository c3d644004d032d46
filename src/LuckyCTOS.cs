/// <summary>
/// 获取每日幸运的 信息
/// </summary>
class LuckyCTOS : LinkWriteOnlyPacket
{
    /// <summary>
    /// Sends code 703 with an empty body, since nothing is written.
    /// </summary>
    public LuckyCTOS() : base(703)
    {
        toDo();
    }
    public void toDo()
    {
        try
        {
        }
        catch (System.IO.IOException)
        {

        }
    }
}
