/// <summary>
/// Reads one success flag for a report and passes it to ReportUI.ShowThis through Instance, with no
/// Exist check.
/// </summary>
public class GetReportSTOC : LinkReadAndWritePacket
{
    private bool isSuccess;
    public GetReportSTOC(int code, byte[] readData)
        : base(code, readData)
    {
    }

    public override void process()
    {
        isSuccess = readBoolean();
        logic();
    }

    private void logic()
    {
        Window<ReportUI>.Instance.ShowThis(isSuccess);
    }
}
