/*
 * Receives an image along with its print records: a byte-prefixed print list, an int image id and
 * the remaining bytes. These are registered with the view manager and the bytes are written to
 * <id>.png under the persistent assets folder. RemoveID is called on the loader only when the
 * upload record window is closed.
 */
using System.Collections.Generic;
using System.IO;
using Assets.Script.Common;

public class GetUpLoadIMGSTOC : LinkReadAndWritePacket
{
    private sbyte ptintLength;

    private int imageid;

    private byte[] imageArray;

    private List<Print_Struct> printArray = new List<Print_Struct>();
    public GetUpLoadIMGSTOC(int code, byte[] readData)
        : base(code, readData)
    {
    }

    public override void process()
    {
        ptintLength = readByte();
        for (int i = 0; i < ptintLength; i++)
        {
            Print_Struct print_Struct = new Print_Struct();
            print_Struct.toRead(this);
            printArray.Add(print_Struct);
        }
        imageid = readInt();
        imageArray = getByteData();
        logic();
    }

    private void logic()
    {
        Player.getPlayerSelfCardManager().getViewManager().addCardDic(printArray, imageid, imageArray);
        string folder = AssetBundleLoger.ApplicationPersistentAssets + AssetBundleLoger.GetPathGap();
        // For image id 42, the file is folder plus 42.png, and any existing file there is
        // overwritten.
        string filePath = folder + imageid + ".png";
        // The folder is created first because File.WriteAllBytes throws when the directory does
        // not exist.
        if (!Directory.Exists(folder))
        {
            Directory.CreateDirectory(folder);
        }
        File.WriteAllBytes(filePath, imageArray);
        if (!Window<UploadRecordWnd>.Exist && AssetBundleLoger.Uwwwloadobj != null)
        {
            CWWWTest wwwTest = AssetBundleLoger.Uwwwloadobj.GetComponent<CWWWTest>();
            wwwTest.RemoveID(imageid);
        }
    }
}
