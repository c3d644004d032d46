/*
 * Parses one page of challenge records: the total page count, the current page, then an
 * int-prefixed record list. If the upload history window is open, it receives the list and both
 * page numbers.
 */
using System.Collections.Generic;

public class GetUploadChallengeSTOC : LinkReadAndWritePacket
{
    private int tatolPage;

    private int page;

    private int uploadListSize;

    private List<UploadCheallenge_Struct> uploadList = new List<UploadCheallenge_Struct>();
    public GetUploadChallengeSTOC(int code, byte[] readData)
        : base(code, readData)
    {
    }

    public override void process()
    {
        tatolPage = readInt();
        page = readInt();
        uploadListSize = readInt();
        for (int i = 0; i < uploadListSize; i++)
        {
            UploadCheallenge_Struct uploadCheallenge_Struct = new UploadCheallenge_Struct();
            uploadCheallenge_Struct.toRead(this);
            uploadList.Add(uploadCheallenge_Struct);
        }
        logic();
    }

    private void logic()
    {
        if (Window<UploadHistoryWnd>.Exist)
        {
            // The list is assigned before Refresh is called with the page numbers, so it holds the
            // new records by then.
            Window<UploadHistoryWnd>.Instance.UploadRoleArr = uploadList;
            Window<UploadHistoryWnd>.Instance.Refresh(tatolPage, page);
        }
    }
}
