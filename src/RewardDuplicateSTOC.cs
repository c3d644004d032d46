/*
 * Decodes a five-field header and a short-counted list of GoodsList_Struct rewards. The list is
 * passed to LevelSucceedWnd.PrizeDate only if that window is open.
 */
using System.Collections.Generic;
using Assets.Script.Common;

public class RewardDuplicateSTOC : LinkReadAndWritePacket
{
	private sbyte back;
	private sbyte type;
	private int dupId;
	private sbyte dupStar;
	private sbyte dupNum;
	private short size;
	private List<GoodsList_Struct> goodList = new List<GoodsList_Struct>();
	
	public RewardDuplicateSTOC (int code, byte[] readData) : base(code, readData) { }
	
	public override void process ()
	{
		back = readByte();
		type = readByte();
		dupId = readInt();
		dupStar = readByte();
		dupNum = readByte();
		// The count is a signed short, so a zero or negative value reads no items.
		size = readShort();
		for(int i = 0;i<size;i++)
		{
			GoodsList_Struct item = new GoodsList_Struct();
			item.toRead(this);
			goodList.Add(item);
		}
		logic();
	}
	
	public void logic ()
	{
		// When LevelSucceedWnd is closed, the decoded rewards are dropped.
		if(!Window<LevelSucceedWnd>.Exist)
			return;
		Window<LevelSucceedWnd>.Instance.PrizeDate(goodList);
	}
}
