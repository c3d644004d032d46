/*
 * Sends request 1307 with no payload; the try block writes nothing.
 */
using System.IO;

public class GetAllIcoDataCTOS : LinkWriteOnlyPacket
{
    public GetAllIcoDataCTOS()
        : base(1307)
    {
        logic();
    }

    private void logic()
    {
        try
        {
        }
        catch (IOException e)
        {
        }
    }
}
