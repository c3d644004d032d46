/*
 * Decodes an int-counted list of Flowers_Struct followed by a type byte. If FlowerWnd is open, the
 * list is stored in the window field that the type selects.
 */
using System.Collections.Generic;
using Assets.Script.IO.Event;
using Assets.Script;
using Assets.Script.Common;

public class GetFlowersDataSTOC :LinkReadAndWritePacket
{
	private int flowersNum;
	private List<Flowers_Struct> flowerList=new List<Flowers_Struct>();
	private sbyte typeData;
	
	public GetFlowersDataSTOC (int code, byte[] readData) : base(code, readData) { }
	
	public override void process ()
	{
		flowersNum= readInt();
		for(int i = 0;i < flowersNum;i++)
		{
			Flowers_Struct oos = new Flowers_Struct();
			oos.toRead(this);
			flowerList.Add(oos);
		}
		// The type byte follows the list, so every entry must be read before the type can be
		// reached.
		typeData=readByte();
		logic();
	}
	
	private void logic()
	{
		Log4NetUitl.unityLog(flowerList.Count+"鱼鱼",null);
		if(Window<FlowerWnd>.Exist)
		{
			// Types 1, 2 and 3 set guard, dynamic and flowerList; any other value stores nothing.
			if(typeData == 1)
				Window<FlowerWnd>.Instance.guard = flowerList;
			else if(typeData == 2)
				Window<FlowerWnd>.Instance.dynamic = flowerList;
			else if(typeData == 3)
				Window<FlowerWnd>.Instance.flowerList = flowerList;
		}
	}
}
