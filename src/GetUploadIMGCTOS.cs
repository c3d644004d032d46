/*
 * Request 1303 whose only payload is the int image id, written when the constructor runs.
 */
using System.IO;

public class GetUploadIMGCTOS : LinkWriteOnlyPacket
{
    private int imageId;
    public GetUploadIMGCTOS(int imageIds)
        : base(1303)
    {
        imageId = imageIds;
        logic();
    }

    private void logic()
    {
        try
        {
            writeInt(imageId);
        }
        catch (IOException e)
        {
        }
    }
}
