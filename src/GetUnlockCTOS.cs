/*
 * Request 1309 with no payload; the write step is an empty try block.
 */
using System.IO;

public class GetUnlockCTOS : LinkWriteOnlyPacket
{
    public GetUnlockCTOS()
        : base(1309)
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
