/*
 * Request 1345 whose only payload is the int upload id, written during construction.
 */
using System.IO;

public class GetUploadBarrageCTOS : LinkWriteOnlyPacket
{
    private int uploadId;
    public GetUploadBarrageCTOS(int uploadIds)
        : base(1345)
    {
        uploadId = uploadIds;
        logic();
    }

    private void logic()
    {
        try
        {
            writeInt(uploadId);
        }
        catch (IOException e)
        {
        }
    }
}
