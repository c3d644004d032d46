/// <summary>
/// Reads a type byte and then a friend id into fields; logic takes no further action.
/// </summary>
internal class DeleteFriendSTOC :LinkReadAndWritePacket
{
	private sbyte type;
	private long friendId;
	
	public DeleteFriendSTOC (int code, byte[] readData) : base(code, readData) { }
	
	public override void process ()
	{
		type=readByte();
		friendId=readLong();
		logic();
	}
	
	private void logic()
	{
	}
}
