/**
 * 根据滞留人数获取其他的消息
 */
public class GetRetentionDataCTOS : LinkWriteOnlyPacket
{
    public GetRetentionDataCTOS()
        : base(503)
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
