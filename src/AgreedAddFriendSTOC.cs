/*
 * Reads an int count followed by that many Friend_Struct records into goodslis; logic takes no
 * further action.
 */
using Assets.Script;
using Assets.Script.Common;
using System.Collections.Generic;
using Assets.Script.IO.Event;

public class AgreedAddFriendSTOC :LinkReadAndWritePacket
{
	private int awardsize;
	private List<Friend_Struct> goodslis=new List<Friend_Struct>();
	
	
	public AgreedAddFriendSTOC (int code, byte[] readData) : base(code, readData) { }
	
	public override void process ()
	{
		awardsize = readInt();
		// A count of zero or less leaves the list empty.
		for(int i = 0;i<awardsize;i++)
		{
			Friend_Struct item = new Friend_Struct();
			item.toRead(this);
			goodslis.Add(item);
		}
		logic();
	}

	private void logic()
	{
	}
}
