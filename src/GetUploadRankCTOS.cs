/*
 * Request 1351 with no payload; the write step is an empty try block.
 */
using System.IO;

public class GetUploadRankCTOS : LinkWriteOnlyPacket
{
    public GetUploadRankCTOS()
        : base(1351)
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
