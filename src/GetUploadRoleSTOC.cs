/*
 * Parses an int-prefixed list of creator records and drops those with no uploads. The rest are
 * shown in the new print window when it is open.
 */
using System.Collections.Generic;
/// <summary>
/// 上传新版关卡获取自制创作者
/// </summary>
public class GetUploadRoleSTOC : LinkReadAndWritePacket
{

    int uploadRoleArraySize;

    private List<UploadRole_Struct> uploadRoleArray = new List<UploadRole_Struct>();
    public GetUploadRoleSTOC(int code, byte[] readData)
        : base(code, readData)
    {
    }

    public override void process()
    {
        uploadRoleArraySize = readInt();
        for (int i = 0; i < uploadRoleArraySize; i++)
        {
            UploadRole_Struct uploadRole_Struct = new UploadRole_Struct();
            uploadRole_Struct.toRead(this);
            uploadRoleArray.Add(uploadRole_Struct);
        }
        logic();
    }
    private void logic()
    {
        // Removing at i shifts the next record into slot i, so i is stepped back to revisit that
        // slot. For example, sizes [0,0,3] remove both zeros and keep 3.
        for (int i = 0; i < uploadRoleArray.Count;i++ )
        {
            if (uploadRoleArray[i].UploadIdArraySize < 1)
            {
                uploadRoleArray.Remove(uploadRoleArray[i]);
                i--;
            }
        }
        if (Window<UploadPrintXinWnd>.Exist)
        {
            Window<UploadPrintXinWnd>.Instance.UploadRoleArr = uploadRoleArray;
            Window<UploadPrintXinWnd>.Instance.Refresh();
        }
    }

}
