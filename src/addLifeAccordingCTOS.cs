/*
 * Builds an upload of named images: an image count byte, then for each entry a UTF name, an int
 * byte length and the bytes.
 */
using System.Collections.Generic;
using UnityEngine;
public class addLifeAccordingCTOS : LinkWriteOnlyPacket
{
    private byte imageNum;
    private Dictionary<string, byte[]> lifesMap = new Dictionary<string, byte[]>();
    public addLifeAccordingCTOS(byte imageNum, Dictionary<string, byte[]> lifeMap) : base(135)
    {
        this.imageNum = imageNum;
        foreach (KeyValuePair<string, byte[]> tem in lifeMap)
        {
            lifesMap.Add(tem.Key, tem.Value);
        }
        logic();
    }

    private void logic()
    {

        try
        {
            // imageNum is written as given rather than from lifesMap.Count. An entry named "a"
            // with 3 bytes goes out as "a", then 3, then those 3 bytes.
            writeByte(imageNum);
            foreach (KeyValuePair<string, byte[]> tempM in lifesMap)
            {
                Log4NetUitl.unityLog("上传图片名称" + tempM.Key);
                writeUTF(tempM.Key);
                writeInt(tempM.Value.Length);
                writeBytes(tempM.Value);
            }
        }
        catch (System.IO.IOException e)
        {
            throw;
        }
    }
}
