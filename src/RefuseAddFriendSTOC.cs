/// <summary>
/// Reads one type byte into a field; logic takes no further action.
/// </summary>
public class RefuseAddFriendSTOC :LinkReadAndWritePacket
{
	private sbyte type;
	private long roleId;
	
	public RefuseAddFriendSTOC (int code, byte[] readData) : base(code, readData) { }
	
	public override void process ()
	{
		type=readByte();
		logic();
	}
	
	private void logic()
	{
	}
}
