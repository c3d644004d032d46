/*
 * Reads a single size byte into a field; logic takes no further action.
 */
using Assets.Script;
using Assets.Script.Common;
using Assets.Script.IO.Event;

internal class RecommendFriendSTOC :LinkReadAndWritePacket
{
	private sbyte size;
	
	public RecommendFriendSTOC (int code, byte[] readData) : base(code, readData) { }
	
	public override void process ()
	{
		size=readByte();
		logic();
	}
	
	public void logic()
	{
	}
	
}
