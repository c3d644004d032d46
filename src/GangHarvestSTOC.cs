/*
 * Reads a reward map of item id to count and turns each pair into a GoodsList_Struct for the award
 * window. It then calls TeamManager.GangHarvest.
 */
using System.Collections.Generic;

	public class GangHarvestSTOC : LinkReadAndWritePacket
	{
		private sbyte itemMapSize;

		private Dictionary<int, int> itemMap = new Dictionary<int, int>();

		public GangHarvestSTOC(int code, byte[] readData):base(code, readData)
		{
		}

		public override void process()
		{
			// The count is one signed byte, so it allows at most 127 pairs, and a negative count
			// reads none. Each pair is two ints, and a repeated item id makes Dictionary.Add
			// throw.
			itemMapSize = readByte();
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
			Singleton<TeamManager>.Instance.GangHarvest ();
		}
	}
