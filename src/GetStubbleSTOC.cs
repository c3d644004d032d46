/*
 * Parses a byte-prefixed list of print records and logs the count. If the upload run window is
 * open, it stores the list there and calls RandomPoint, then LoadAtack. Whenever the loader object
 * exists, its CWWWTest gets removeloading. localData runs the same logic on three fixed records
 * instead of the stream.
 */
using System.Collections.Generic;
using Assets.Script.Common;

public class GetStubbleSTOC : LinkReadAndWritePacket
{
    private sbyte ptintLength;

    private List<Print_Struct> printArray = new List<Print_Struct>();
    public GetStubbleSTOC(int code, byte[] readData)
        : base(code, readData)
    {
    }

    public override void process()
    {
        ptintLength = readByte();
        // The length is a signed byte, so a value above 127 arrives negative and no records are
        // read.
        for (int i = 0; i < ptintLength; i++)
        {
            Print_Struct print_Struct = new Print_Struct();
            print_Struct.toRead(this);
            printArray.Add(print_Struct);
        }
        logic();
    }

    private void logic()
    {
        Log4NetUitl.unityLog("�������" + ptintLength, null);
        if (Window<UploadGameRunWnd>.Exist)
        {
            Window<UploadGameRunWnd>.Instance.UpLoadPrintStruct = printArray;
            Window<UploadGameRunWnd>.Instance.RandomPoint();
            Window<UploadGameRunWnd>.Instance.LoadAtack();
        }
        if (AssetBundleLoger.Uwwwloadobj != null)
        {
            CWWWTest wwwTest = AssetBundleLoger.Uwwwloadobj.GetComponent<CWWWTest>();
            wwwTest.removeloading();
        }
    }

    public void localData()
    {
        List<Print_Struct> list = new List<Print_Struct>();
        list.Add(new Print_Struct() { ImageId = 2L, Xprint = -262.8677f, Yprint = -3.724594f, Zoom_x = 1f, Zoom_y = 1f, RotationAngle = 0f });
        list.Add(new Print_Struct() { ImageId = 134L, Xprint = 37.41718f, Yprint = -76.23184f, Zoom_x = 1f, Zoom_y = 1f, RotationAngle = 0f });
        list.Add(new Print_Struct() { ImageId = 133L, Xprint = 74.36078f, Yprint = 179.217f, Zoom_x = 1f, Zoom_y = 1f, RotationAngle = 0f });
        // ptintLength is not set here, so the logged count keeps its last parsed value, or zero.
        printArray = list;
        logic();
    }
}
