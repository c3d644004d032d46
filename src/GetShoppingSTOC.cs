/*
 * Decodes the shop catalogue: an int count, then that many GoodsMall_Struct entries keyed by
 * ItemId. The map and the count are then stored on Player.
 */
using System.Collections.Generic;
/// <summary>
/// 获取商城的信息
/// </summary>
public class GetShoppingSTOC : LinkReadAndWritePacket
{
    //商品个数
    int mallmapsize ;
   
    Dictionary<int, GoodsMall_Struct> mallMap = new Dictionary<int, GoodsMall_Struct>();
    
    public GetShoppingSTOC(int code, byte[] readData) : base(code, readData) { }

    public override void process()
    {
        mallmapsize = readInt();
        for(int i=0;i<mallmapsize;i++)
        {
            GoodsMall_Struct goods = new GoodsMall_Struct();
            goods.toRead(this);
            // A repeated ItemId makes Add throw, so logic never runs and Player keeps its old map.
            mallMap.Add(goods.ItemId,goods);
        }
        logic();
    }

    private void logic()
    {
        // Player now shares this dictionary, so later edits made by ReceiveMallSTOC and
        // ShoppingSTOC change this same map.
        Player.MallMap = mallMap;
        Player.MallMapSize = mallmapsize;
    }
}
