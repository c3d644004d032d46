/*
 * Decodes an experience int and an int-counted list of GoodsList_Struct rewards. It logs the
 * experience and passes both values to GradeManager.setRewardLevel.
 */
using System.Collections.Generic;
using Assets.Script.Common;


public class GetLevelAndExpSTOC : LinkReadAndWritePacket
{
	private int exp;
	private int goodsListSize;
	private List<GoodsList_Struct> goodsList=new List<GoodsList_Struct>();
	
	public GetLevelAndExpSTOC (int code, byte[] readData) : base(code, readData) { }
	
	public override void process ()
	{
		exp = readInt();
		goodsListSize =readInt();
		// Each item reads its own bytes through toRead, so the loop must finish before logic runs.
		for(int i=0;i<goodsListSize;i++)
		{
			GoodsList_Struct item = new GoodsList_Struct();
			item.toRead(this);
			goodsList.Add(item);
		}
		logic();
	}
	
	private void logic ()
	{
		Log4NetUitl.unityLog(exp+"当前回退经验  升级",null);
		AbsBehaviour<GradeManager>.Instance.setRewardLevel(exp,goodsList);
	}
}
