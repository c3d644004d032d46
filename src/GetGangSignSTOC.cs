/*
 * Reads a help-count byte and an item reward map, then shows the items as GoodsList_Struct entries
 * in the award window.
 */
using System.Collections.Generic;

	public class GetGangSignSTOC : LinkReadAndWritePacket
	{
		private sbyte helpCount;

		private int itemMapSize;

		private Dictionary<int,int> itemMap = new Dictionary<int, int>();

		public GetGangSignSTOC(int code, byte[] readData):base(code, readData)
		{
		}

		public override void process()
		{
			helpCount = readByte();
			// Unlike the harvest and steal replies, the map size here is an int. A repeated item
			// id makes Dictionary.Add throw.
			itemMapSize = readInt();
			for (int i = 0; i < itemMapSize; i++) 
			{
				int key = readInt ();
				int val = readInt ();
				itemMap.Add (key, val);
			}
			logic ();
		}

		private void logic()
		{
			List<GoodsList_Struct> list = new List<GoodsList_Struct> ();
			foreach (int key in itemMap.Keys) 
			{
				list.Add (new GoodsList_Struct () { Itemid = key, ItemNum = itemMap [key] });
			}
			Window<HintAwardWnd>.Instance.RewardShow (list);
		}
	}
