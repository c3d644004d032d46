/*
 * Parses an int-prefixed list of ranking records and passes it to the ranking window's SetData.
 * This happens only when that window is open; otherwise the list is dropped.
 */
using System.Collections.Generic;

public class GetUploadRankSTOC : LinkReadAndWritePacket
{
    private int uploadListSize;

    private List<UploadRankingData_Struct> uploadlist = new List<UploadRankingData_Struct>();
    public GetUploadRankSTOC(int code, byte[] readData)
        : base(code, readData)
    {
    }

    public override void process()
    {
        uploadListSize = readInt();
        // The size is a signed int, so zero or a negative value reads nothing.
        for (int i = 0; i < uploadListSize; i++)
        {
            UploadRankingData_Struct uploadRankingData_Struct = new UploadRankingData_Struct();
            uploadRankingData_Struct.toRead(this);
            uploadlist.Add(uploadRankingData_Struct);
        }
        logic();
    }

    private void logic()
    {
        if (Window<UploadRankingWnd>.Exist)
        {
            Window<UploadRankingWnd>.Instance.SetData(uploadlist);
        }
    }
}
