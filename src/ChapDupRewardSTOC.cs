/*
 * Decodes a reward result and applies it to Player: a type byte, a chapter id, a counted list of
 * box ids, then a counted list of goods. process must read every field in wire order before logic
 * runs, because each count decides how many of the following entries belong to its list.
 */
using System.Collections.Generic;
/// <summary>
///章节副本 宝箱的领取
/// </summary>
public class ChapDupRewardSTOC : LinkReadAndWritePacket
{
    
    /// <summary>
    /// 副本类型 1 为无尽 2 为章节
    /// </summary>
    sbyte type;
    /// <summary>
    /// 章节 id
    /// </summary>
    int dupId;
    /// <summary>
    /// 当前领取的宝箱数量
    /// </summary>
    sbyte boxSize;
    /// <summary>
    /// 宝箱 id
    /// </summary>
    List<int> boxLis = new List<int>();
    /// <summary>
    /// 物品列表大小
    /// </summary>
    short size;
    /// <summary>
    /// 物品列表
    /// </summary>
    List<GoodsList_Struct> goodslis = new List<GoodsList_Struct>();

    public ChapDupRewardSTOC(int code, byte[] readData) : base(code, readData) { }

    public override void process()
    {
        type = readByte();
        dupId = readInt();
        boxSize = readByte();
        // A zero or negative boxSize skips the loop, and the sbyte count caps the list at 127 ids.
        for (int i = 0; i < boxSize; i++)
        {
            boxLis.Add(readInt());
        }
        // This short is in the right place only if the box loop consumed exactly boxSize ints.
        size = readShort();
        for (int i = 0; i < size; i++)
        {
            GoodsList_Struct goodsList_Struct = new GoodsList_Struct();
            goodsList_Struct.toRead(this);
            goodslis.Add(goodsList_Struct);
        }
        logic();
    }

    void logic()
    {
        Log4NetUitl.unityLog("副本类型"+type+"章节ID"+dupId+"已经领取的箱子数量"+boxSize);
        foreach(GoodsList_Struct item in goodslis)
        {
            Log4NetUitl.unityLog("类型"+item.Itemid+"数量"+item.ItemNum);
                // Item ids 1 to 4 overwrite a Player value with the amount rather than adding to
                // it, and other ids are only logged. For example, id 2 with amount 50 sets
                // Player.Diamond to 50.
                if (item.Itemid == 1)             //get gold
                {
                    Player.Gode = item.ItemNum;
                }
                if (item.Itemid == 2)             //get Diamonds
                {
                    Player.Diamond = item.ItemNum;
                }
                if (item.Itemid == 3)             //get Laef
                {
                    Player.Leave = item.ItemNum;
                }
                if (item.Itemid ==4)                //get Physical
                {
                    Player.Physical = item.ItemNum;
                }
        }
    }
}
