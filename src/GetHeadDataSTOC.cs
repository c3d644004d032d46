/*
 * Reads the head image bytes with getByteData and stores them in Player.VoiceArrays. It then
 * refreshes the head on UserinformationWnd and GameStartWnd, each only if that window is open.
 */
using UnityEngine;
public class GetHeadDataSTOC : LinkReadAndWritePacket
{
    private sbyte[] voiceArray;
    private byte[] testArray;
    public GetHeadDataSTOC(int code, byte[] readData) : base(code, readData) { }

    public override void process()
    {
        testArray = getByteData();
        Log4NetUitl.unityLog("图像信息"+testArray.Length);
        logic();
    }
    private void logic()
    {
        // The two window checks are independent, so with both windows open each one gets
        // http_Head.
        Player.VoiceArrays = testArray;
        if (Window<UserinformationWnd>.Exist)
        {
            Window<UserinformationWnd>.Instance.http_Head();
        }
        if (Window<GameStartWnd>.Exist)
        {
            Window<GameStartWnd>.Instance.http_Head();
        }
        Log4NetUitl.unityLog("图像信息sss" + testArray.Length);
    }

}
