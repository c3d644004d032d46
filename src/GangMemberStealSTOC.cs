/*
 * Reads a success flag and a reward map. On success it shows the items in the award window and
 * calls TeamManager.GangHarvest(true); otherwise it shows a steal-failed message.
 */
using System.Collections.Generic;

	public class GangMemberStealSTOC : LinkReadAndWritePacket
	{
		private bool isSuccess;
		private sbyte itemMapSize;
		private Dictionary<int, int> itemMap = new Dictionary<int, int>();

		public GangMemberStealSTOC(int code, byte[] readData):base(code, readData)
		{
		}

		public override void process()
		{
			isSuccess = readBoolean ();
			// The map is read even when the flag is false: first a signed-byte count, then that
			// many int key/value pairs. A duplicate key makes Add throw.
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
			if (isSuccess) 
			{
				List<GoodsList_Struct> list = new List<GoodsList_Struct> ();
				foreach (int key in itemMap.Keys) 
				{
					list.Add (new GoodsList_Struct () { Itemid = key, ItemNum = itemMap [key] });
				}
				Window<HintAwardWnd>.Instance.RewardShow (list);
				Singleton<TeamManager>.Instance.GangHarvest (true);
			} 
			else 
			{
				Window<MessageBoxWnd>.Instance.Show ("偷取失败！！",MessageBoxWnd.Style.OK);
			}
		}
	}
