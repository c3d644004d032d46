/*
 * Reads the bag contents reply, a type byte then a count of goods entries each decoded by
 * UpGoods_Struct, and copies item counts into Player's static fields before refreshing the bag
 * window, if open, and the knapsack manager with the full list.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 查看背包里物品返回
/// </summary>
public class GetBagGoodsSTOC : LinkReadAndWritePacket
{
	/// <summary>
	/// 类型
	/// </summary>
	private sbyte type;

	/// <summary>
	/// 背包能服务的大小
	/// </summary>
	private int size;
	/// <summary>
	/// 物品列表
	/// </summary>
	private List<UpGoods_Struct> list= new List<UpGoods_Struct>();
	
	public GetBagGoodsSTOC(int code, byte[] readData) : base(code, readData)
	{}
	
	public override void process()
	{
		type = readByte();
		size = readInt();
		for(int i=0;i<size;i++){
			UpGoods_Struct goods=new UpGoods_Struct();
			goods.toRead(this);
            list.Add(goods);

        }
        logic();
	}
	public void logic(){
		// Every counter is reset to zero first, so an item missing from the reply ends at zero
		// instead of keeping its previous count.
		Player.Glass = 0;
		Player.Star = 0;
		Player.ExpX2 = 0;
		Player.Clock = 0;
		Player.Bubble = 0;
		Player.Puk = 0;
		Player.Magnifier = 0;
		Player.Shield = 0;
		Player.Iphone = 0;
		Player.Refrigerator = 0;
		Player.Flowers = 0;
        Player.Jinmo = 0;
		// An item id matching none of the constants sets no counter but still stays in the list
		// passed on below; a repeated id leaves the last entry's OverNum.
		foreach(UpGoods_Struct pm in list){
			if(pm.ItemId == (int)Global.ITEM_NO.X2){
				Player.ExpX2 = pm.OverNum;
			}
			if(pm.ItemId == (int)Global.ITEM_NO.WACH){
				Player.Clock = pm.OverNum;
			}

            if (pm.ItemId == (int)Global.ITEM_NO.BOMB)
            {
                Player.Bubble = pm.OverNum;
            }
			if(pm.ItemId == (int)Global.ITEM_NO.PULL){
				Player.Puk = pm.OverNum;
			}
			// The glass item sets both Glass and Magnifier to the same count.
			if(pm.ItemId == (int)Global.ITEM_NO.GlASS){
				Player.Glass = pm.OverNum;
				Player.Magnifier = pm.OverNum;
			}
			if(pm.ItemId == (int)Global.ITEM_NO.SHIELD){
				Player.Shield = pm.OverNum;
			}
            if (pm.ItemId == (int)Global.ITEM_NO.JINMO)
            {
                Player.Jinmo = pm.OverNum;
            }
            if (pm.ItemId == (int)Global.ITEM_NO.STAR)
            {
                Player.Star = pm.OverNum;
            }
			if(pm.ItemId == (int)Global.ITEM_NO.IPHONE){
				Player.Iphone = pm.OverNum;
			}
			if(pm.ItemId == (int)Global.ITEM_NO.REFRIGERATOR){
				Player.Refrigerator = pm.OverNum;
			}
			if(pm.ItemId == (int)Global.ITEM_NO.FLOWER){
				Player.Flowers = pm.OverNum;
			}
		}
		if(Window<GoodsBagWnd>.Exist){
			Window<GoodsBagWnd>.Instance.updateGoodsCount(list);
		}
        Player.GetKanpsackManager().RefreshCount(list);
	}
}
