/// <summary>
/// Requests ranking data under code 601, sending the ranking type as one byte. IOExceptions while
/// writing are swallowed.
/// </summary>
public class GetRankingCTOS : LinkWriteOnlyPacket
{
    byte type;
    public GetRankingCTOS(byte type) : base(601)
    {
        this.type = type;
        toDo();
    }
    public void toDo()
    {
        try
        {
            writeByte(type);
        }
        catch (System.IO.IOException)
        {

        }
    }
}
