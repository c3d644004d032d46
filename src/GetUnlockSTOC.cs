/*
 * Reads an unlock flag and a byte-prefixed list of goods records. It then stores both on the card
 * manager, replacing its goods list with this packet's list object.
 */
using System.Collections.Generic;

/// <summary>
/// 解锁
/// </summary>
public class GetUnlockSTOC : LinkReadAndWritePacket
{
    private bool type;

    private sbyte goodsArraySize;

    private List<GoodsList_Struct> goodsArray = new List<GoodsList_Struct>();
    public GetUnlockSTOC(int code, byte[] readData)
        : base(code, readData)
    {
    }

    public override void process()
    {
        type = readBoolean();
        goodsArraySize = readByte();
        // A signed byte count above 127 arrives negative and reads no records.
        for (int i = 0; i < goodsArraySize; i++)
        {
            GoodsList_Struct goodslist_struct = new GoodsList_Struct();
            goodslist_struct.toRead(this);
            goodsArray.Add(goodslist_struct);
        }
        logic();
    }

    private void logic()
    {
        Player.getPlayerSelfCardManager().goodsArray = goodsArray;
        Player.getPlayerSelfCardManager().typeUnlocked = type;
    }
}
