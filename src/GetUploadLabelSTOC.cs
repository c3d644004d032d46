/*
 * Parses an int-prefixed list of role records and shows them in the new print window.
 */
using System.Collections.Generic;

public class GetUploadLabelSTOC : LinkReadAndWritePacket
{
    private int uploadListSize;

    private List<UploadRole_Struct> uploadList = new List<UploadRole_Struct>();
    public GetUploadLabelSTOC(int code, byte[] readData)
        : base(code, readData)
    {
    }

    public override void process()
    {
        uploadListSize = readInt();
        for (int i = 0; i < uploadListSize; i++)
        {
            UploadRole_Struct uploadRole_Struct = new UploadRole_Struct();
            uploadRole_Struct.toRead(this);
            uploadList.Add(uploadRole_Struct);
        }
        logic();
    }

    private void logic()
    {
        // showNull gets the raw size before the Exist check, so Instance is reached even when the
        // window is not open.
        Window<UploadPrintXinWnd>.Instance.showNull(uploadListSize);
        if (Window<UploadPrintXinWnd>.Exist)
        {
            // The list is set before Refresh, in the same order GetUploadRoleSTOC uses for this
            // window.
            Window<UploadPrintXinWnd>.Instance.UploadRoleArr = uploadList;
            Window<UploadPrintXinWnd>.Instance.Refresh();
        }
    }
}
