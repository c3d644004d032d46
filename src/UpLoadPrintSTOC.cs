/// <summary>
/// Handles an upload result: reads one type byte, closes the loading and upload windows if they are
/// open, then passes the byte to AddSelfCardCall.
/// </summary>
public class UpLoadPrintSTOC : LinkReadAndWritePacket
{
    private sbyte type;
    public UpLoadPrintSTOC(int code, byte[] readData)
        : base(code, readData)
    {
    }

    public override void process()
    {
        type = readByte();
        logic();
    }

    public void logic()
    {
        if (Window<LoadingWnd>.Exist)
        {
            Window<LoadingWnd>.Instance.Close(true);
        }
        if (Window<UploadWnd>.Exist)
        {
            Window<UploadWnd>.Instance.Close(true);
        }
        // This runs whether or not either window was open.
        Player.getPlayerSelfCardManager().AddSelfCardCall(type);
    }
}
