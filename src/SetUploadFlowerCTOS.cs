/*
 * Request 1347 whose payload is two ints, the upload id then the flower count, written in that
 * order when the constructor runs.
 */
using System.IO;

public class SetUploadFlowerCTOS : LinkWriteOnlyPacket
{
    private int uploadId;

    private int flowerNum;
    public SetUploadFlowerCTOS(int uploadId, int flowerNum)
        : base(1347)
    {
        this.uploadId = uploadId;
        this.flowerNum = flowerNum;
        logic();
    }

    private void logic()
    {
        try
        {
            writeInt(uploadId);
            writeInt(flowerNum);
        }
        catch (IOException e)
        {
        }
    }
}
