/*
 * Reads one int flower count and hands it to GooglePushManager.addGooglePHB under the fixed key
 * "flowers". Nothing is stored on the packet beyond the count field.
 */
using UnityEngine;
using Assets.Script.IO.Event;

	/// <summary>
	/// 启动游戏获取鲜花
	/// </summary>
public class GetReceivedFlowerNumSTOC : LinkReadAndWritePacket
{
	/// <summary>
	/// The received flower number.
	/// </summary>
	private int flowerNum;
	
	public GetReceivedFlowerNumSTOC (int code, byte[] readData) : base(code, readData) { }
	
	public override void process ()
	{
		flowerNum = readInt();
		logic();
	}
	
	private void logic ()
	{
		GooglePushManager.addGooglePHB("flowers",flowerNum);
	}
}
