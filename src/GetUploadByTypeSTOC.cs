/*
 * Parses an int count and that many UploadRole_Struct entries, then gives the list to
 * UploadPrintXinWnd and refreshes it; if that window is closed, the list is discarded.
 */
using System.Collections.Generic;
using UnityEngine;
public class GetUploadByTypeSTOC : LinkReadAndWritePacket {
	
	
    private int uploadListSize;
    private List<UploadRole_Struct> uploadList = new List<UploadRole_Struct>();

    public GetUploadByTypeSTOC(int code, byte[] readData) : base(code, readData)
    {
    }

    public override void process()
    {
        uploadListSize = readInt();
        for (int i = 0; i < uploadListSize; ++i)
        {
            UploadRole_Struct temS = new UploadRole_Struct();
            temS.toRead(this);
            uploadList.Add(temS);
        }
        logic();
    }

    private void logic()
    {
        if (Window<UploadPrintXinWnd>.Exist)
        {
            // The list is assigned first, so the window already holds it when Refresh runs.
            Window<UploadPrintXinWnd>.Instance.UploadRoleArr = this.uploadList;
            Window<UploadPrintXinWnd>.Instance.Refresh();
        }
    }
}
