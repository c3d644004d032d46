/*
 * Builds the item-use request under code 203; the constructor stores the item id and quantity and
 * writes them immediately as two ints in that order.
 */
using UnityEngine;
using System.IO;
/// <summary>
/// 使用背包的道具
/// </summary>
public class UseBagGoodsCTOS : LinkWriteOnlyPacket
{
	/// <summary>
	/// 物品UID
	/// </summary>
	private int tempId;
	/// <summary>
	/// 使用数量
	/// </summary>
	private int goodsNum;
	
	public UseBagGoodsCTOS(int tempId, int goodsNum) : base(203)
	{
		this.tempId=tempId;
		this.goodsNum=goodsNum;
		toDo();
	}
	public void toDo()
	{
		try
		{
			writeInt(tempId);
			writeInt(goodsNum);
		}
		catch(IOException e)
		{
			e.ToString();
		}
	}
}
