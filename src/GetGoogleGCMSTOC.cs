/**
 * 获取GoogleGCM
 * @since 2013-11-15 
 */
public class GetGoogleGCMSTOC : LinkReadAndWritePacket
{
    private bool isBack;
	public GetGoogleGCMSTOC(int code, byte[] readData) : base(code, readData)
	{
	}

	public override void process() 
	{
        // The body is a single boolean, copied into the static GooglePushManager.isBack and logged
        // at debug level as soon as it is read.
        isBack = readBoolean();
        logic();
    }

    private void logic()
    {
        GooglePushManager.isBack = isBack;
        Log4NetUitl.Logs(LevelLog.Debug, "" + isBack);
    }
}
