/*
 * Builds an upload-by-type query: an int entry count, followed by one byte key and one int value
 * per dictionary entry.
 */
using System.Collections.Generic;
public class GetUploadByTypeCTOS : LinkWriteOnlyPacket
{
    private int uploadTypeMapSize;
    private Dictionary<byte, int> uploadTypeMap = new Dictionary<byte, int>();
    public GetUploadByTypeCTOS(int uploadTypeMapSize, Dictionary<byte, int> uploadTypeMap) : base(1319)
    {
        this.uploadTypeMapSize = uploadTypeMapSize;
        this.uploadTypeMap = uploadTypeMap;
        logic();
    }

    private void logic()
    {
        try
        {
            // The count is written as passed, not taken from uploadTypeMap.Count: a count of 3
            // with two entries writes 3 and then two pairs.
            writeInt(uploadTypeMapSize);
            //循环字典
            foreach (KeyValuePair<byte, int> tempI in uploadTypeMap)
            {
                writeByte(tempI.Key);
                writeInt(tempI.Value);
            }
        }
        catch (System.IO.IOException e)
        {
        }
    }
}
