/*
 * Decodes an int-counted list of GoodsList_Struct items and passes both the count and the list to
 * TaskManager.getTaskPrizeSTOC.
 */
using UnityEngine;
using System.Collections.Generic;
using Assets.Script.Common;

public class GetTaskPrizeSTOC: LinkReadAndWritePacket
{
	private int goodsListSize;
	private List<GoodsList_Struct> goodsList = new List<GoodsList_Struct>();
	
	public GetTaskPrizeSTOC (int code, byte[] readData) : base(code, readData) { }
	
	public override void process()
	{
		goodsListSize = readInt();
		// A zero or negative count sends an empty list, together with that same count, to
		// TaskManager.
		for(int i = 0;i<goodsListSize;i++)
		{
			GoodsList_Struct item = new GoodsList_Struct();
			item.toRead( this );
			goodsList.Add( item );
			
		}
		logic();
	}

	private void logic()
	{
		ManagerClass<TaskManager>.Instance.getTaskPrizeSTOC(goodsListSize,goodsList);
	}
}
