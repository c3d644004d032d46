/// <summary>
/// 开启自制编辑区
/// </summary>
public class UlocakSTOC : LinkReadAndWritePacket
{

    private bool type;

    public UlocakSTOC(int code, byte[] readData)
        : base(code, readData)
    {
    }

    public override void process()
    {
        type = readBoolean();
        logic();

    }

    private void logic()
    {
        // The unlock flag reaches the card manager only while the upload record window is open;
        // otherwise the reply has no effect.
        if (Window<UploadRecordWnd>.Exist)
            Player.getPlayerSelfCardManager().VsUnlockRecord(type);
    }


}
