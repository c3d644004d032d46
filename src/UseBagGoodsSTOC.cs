/*
 * Reads the item-use reply as a success flag, item id and quantity. On success it asks for the bag
 * contents again with GetBagGoodsCTOS, so counts refresh from the server's reply; on failure it
 * shows a message box.
 */
using UnityEngine;
/// <summary>
/// 使用背包的道返回
/// </summary>
public class UseBagGoodsSTOC : LinkReadAndWritePacket
{
	/// <summary>
	/// 使用成功or失败
	/// </summary>
	private bool isUse;
	/// <summary>
	/// 物品UID
	/// </summary>
	private int tempId;
	/// <summary>
	/// 使用数量
	/// </summary>
	private int goodsNum;
	
	public UseBagGoodsSTOC(int code, byte[] readData) : base(code, readData)
	{}
	
	public override void process()
	{
		isUse = readBoolean();
		tempId = readInt();
		goodsNum = readInt();
		logic();
	}
	private void logic(){
		if(isUse){
			GetBagGoodsCTOS msgGetBagGoodsCTOS=new GetBagGoodsCTOS();
			LinkWriteOnlyPacket.writePacket(Player.Ip, msgGetBagGoodsCTOS.getWriteData());
		}else{
			Window<MessageBoxWnd>.Instance.Show("道具使用失败",MessageBoxWnd.StyleExt.Alpha);
		}
	}
}
