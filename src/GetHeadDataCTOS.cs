/// <summary>
/// Builds a head image fetch request at construction with no fields of its own.
/// </summary>
public class GetHeadDataCTOS : LinkWriteOnlyPacket
{
    public GetHeadDataCTOS() : base(121)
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
