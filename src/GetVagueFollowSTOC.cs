/*
 * Decodes one page of RecommendFriend_Struct entries. If NewFriendsWnd is open, it receives the
 * list and the total page count.
 */
using System.Collections.Generic;

public class GetVagueFollowSTOC :LinkReadAndWritePacket
{
	private int page;
	private int tatolPage;
	private int partListSize;
	private List<RecommendFriend_Struct> partList=new List<RecommendFriend_Struct>();
	
	public GetVagueFollowSTOC (int code, byte[] readData) : base(code, readData) { }
	
	public override void process ()
	{
		// The page number is read to keep the stream aligned; only tatolPage and the list reach
		// the window.
		page = readInt();
		tatolPage=readInt();
		partListSize=readInt();
		
		for(int i=0;i<partListSize;i++)
		{
			RecommendFriend_Struct follow = new RecommendFriend_Struct();
			follow.toRead(this);
			partList.Add(follow);
		}
		logic();
	}
	
	private void logic()
	{
		if(Window<NewFriendsWnd>.Exist)
		{
			Window<NewFriendsWnd>.Instance.SetNewData(partList,tatolPage);
		}
	}
}
