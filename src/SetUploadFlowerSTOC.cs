/// <summary>
/// Reads one result byte and forwards it to the upload record window's CallSet only when that
/// window is open.
/// </summary>
public class SetUploadFlowerSTOC : LinkReadAndWritePacket
{
    private sbyte callType;
    public SetUploadFlowerSTOC(int code, byte[] readData)
        : base(code, readData)
    {
    }

    public override void process()
    {
        callType = readByte();
        logic();
    }

    private void logic()
    {
        if (Window<UploadRecordWnd>.Exist)
        {
            Window<UploadRecordWnd>.Instance.CallSet(callType);
        }
    }
}
