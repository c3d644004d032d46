/*
 * Request 1403 whose only payload is the int upload id, written when the constructor runs;
 * IOExceptions are swallowed.
 */
using System.IO;

public class GetStubbleCTOS : LinkWriteOnlyPacket
{
    private int uoloadId;
    public GetStubbleCTOS(int uoloadIds)
        : base(1403)
    {
        uoloadId = uoloadIds;
        logic();
    }

    private void logic()
    {
        try
        {
            writeInt(uoloadId);
        }
        catch (IOException e)
        {
        }
    }
}
