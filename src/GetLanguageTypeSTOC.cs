/// <summary>
/// Reads one success boolean and only reports it to the debug log through Log4NetUitl.
/// </summary>
public class GetLanguageTypeSTOC :LinkReadAndWritePacket
{	
	private bool isSuccess;
	public GetLanguageTypeSTOC (int code, byte[] readData) : base(code, readData) { }
	
	public override void process ()
	{
		isSuccess = readBoolean();
		logic();
	}
	
	private void logic()
	{
		Log4NetUitl.Logs(LevelLog.Debug, "Is the language type successfully returned? isSuccess: "+isSuccess);
	}
}
