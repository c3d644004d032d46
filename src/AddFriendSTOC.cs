/*
 * Reads a type byte and then one Friend_Struct. logic then only raises Player.EmailRedDot,
 * refreshing it on GameStartWnd if that window is open.
 */
using Assets.Script;
using Assets.Script.Common;

public class AddFriendSTOC :LinkReadAndWritePacket
{
	private sbyte type;
	private Friend_Struct friend=new Friend_Struct();

	public AddFriendSTOC (int code, byte[] readData) : base(code, readData) { }

	public override void process ()
	{
		type=readByte();
		friend.toRead(this);
		logic();
	}

	private void logic()
	{
		Player.EmailRedDot = true;
		if(Window<GameStartWnd>.Exist)
			Window<GameStartWnd>.Instance.Emailreddot();

	}
}
