/*
 * Parses a map id and an int-prefixed barrage list, then logs the list size. The list goes to the
 * upload run window only when it is open; the map id is not passed on.
 */
using System.Collections.Generic;

public class GetUploadBarrageSTOC : LinkReadAndWritePacket
{
    private int mapId;

    private int barrageSize;

    private List<Barrage_Struct> barrageList = new List<Barrage_Struct>();
    public GetUploadBarrageSTOC(int code, byte[] readData)
        : base(code, readData)
    {
    }

    public override void process()
    {
        mapId = readInt();
        barrageSize = readInt();
        // A zero or negative size leaves the list empty.
        for (int i = 0; i < barrageSize; i++)
        {
            Barrage_Struct barrage_Struct = new Barrage_Struct();
            barrage_Struct.toRead(this);
            barrageList.Add(barrage_Struct);
        }
        logic();
    }

    private void logic()
    {
        Log4NetUitl.unityLog(barrageList.Count + "��Ļ���ݳ���", null);
        if (Window<UploadGameRunWnd>.Exist)
        {
            Window<UploadGameRunWnd>.Instance.barrageList = barrageList;
        }
    }
}
