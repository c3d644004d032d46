/**
 * 心跳包请求
 */
public class HeartCTOS : LinkWriteOnlyPacket
{
    public HeartCTOS()
        : base(133)
    {
        toDo();
    }

    public void toDo()
    {
        try
        {

        }
        catch (System.IO.IOException e)
        {
        }
    }
}
