/// <summary>
/// Reads a success flag, then a gang id. It hands both to TeamManager.AddGang and shows an OK box
/// with a joined or join-failed message.
/// </summary>
public class AddGangSTOC : LinkReadAndWritePacket
{
	
	private bool isSuccess;
	private long gangId;

	public AddGangSTOC (int code, byte[] readData) : base (code, readData)
	{
	}

	public override void process ()
	{
		isSuccess = readBoolean ();
		gangId = readLong ();
		logic ();
	}

	private void logic ()
	{
		Singleton<TeamManager>.Instance.AddGang (isSuccess, gangId);
		Window<MessageBoxWnd>.Instance.Show (isSuccess ? "恭喜您成功加入该社团！" : "抱歉，社团申请失败！", MessageBoxWnd.Style.OK);
	}

}
