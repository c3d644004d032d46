/*
 * Decodes two int-counted Friend_Struct lists. If FriendsWnd is open, the window gets the first
 * list and its count, and Yet then sends GiveFriendEnergyCTOS to Player.Ip. Each friend name in
 * the first list is logged whether or not the window is open.
 */
using System.Collections.Generic;
using Assets.Script;
using Assets.Script.Common;

internal class LoadFriendListSTOC :LinkReadAndWritePacket
{
	private int awardsize;
	private int applysize;
	private List<Friend_Struct> goodslis=new List<Friend_Struct>();
	private List<Friend_Struct> applylis=new List<Friend_Struct>();
	private string url =string.Empty;
	
	public LoadFriendListSTOC (int code, byte[] readData) : base(code, readData) { }
	
	public override void process ()
	{
		awardsize = readInt();
		for(int i = 0;i<awardsize;i++)
		{
			Friend_Struct item = new Friend_Struct();
			item.toRead(this);
			goodslis.Add(item);
		}
		// The second count can only be read after every entry of the first list, because all
		// entries come from the same stream in sequence.
		applysize=readInt();
		for(int i=0;i<applysize;i++)
		{
			Friend_Struct item=new Friend_Struct();
			item.toRead(this);
			applylis.Add(item);
		}
		Load();
	}

	public void Load()
	{
		// url must be set here, because Yet reads it to address the outgoing packet.
		url=Player.Ip;
		if(Window<FriendsWnd>.Exist)
		{
			Window<FriendsWnd>.Instance.awardsize = awardsize;
			Window<FriendsWnd>.Instance.goodslist = goodslis;
			Yet();
		}
		foreach(Friend_Struct item in goodslis)
		{
			Log4NetUitl.unityLog(item.FriendName+"名称",null);
		}
	}
	
	public void Yet()
	{
		GiveFriendEnergyCTOS invitation = new GiveFriendEnergyCTOS();
		LinkWriteOnlyPacket.writePacket(url, invitation.getWriteData());
	}
}
