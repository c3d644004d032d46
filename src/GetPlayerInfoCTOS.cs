/// <summary>
/// Builds a player info request at construction with no fields of its own.
/// </summary>
public class GetPlayerInfoCTOS : LinkWriteOnlyPacket
{
    public GetPlayerInfoCTOS() : base(147)
    {
        logic();
    }

    private void logic()
    {
        try
        {

        }
        catch (System.IO.IOException e)
        {
        }
    }

}
