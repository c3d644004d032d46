/*
 * Incoming packet that reads a count-prefixed list of goods from its data. When the list is not
 * empty it closes the first-charge window, shows the goods in the award hint window and hides the
 * game-start window's first button.
 */
using System.Collections.Generic;

public class FirstRechargeSTOC : LinkReadAndWritePacket
{
    private int goodsListSize;

    private List<GoodsList_Struct> goods = new List<GoodsList_Struct>();

    public FirstRechargeSTOC(int code, byte[] readData):base(code, readData)
	{
		
	}

    public override void process()
    {
        this.goodsListSize = readInt();
       
        // A count of zero or less skips the loop, leaves goods empty and makes logic do nothing.
        for (int i = 0; i < goodsListSize; i++)
        {

            GoodsList_Struct temp = new GoodsList_Struct();
            temp.toRead(this);
            goods.Add(temp);
        }

        this.logic();
    }

    private void logic()
    {
        if (goodsListSize != 0)
        {
            if(Window<FirstChargeWnd>.Exist)
            {
                Window<FirstChargeWnd>.Instance.Close(true);
            }

            Window<HintAwardWnd>.Instance.RewardShow(goods);

            if(Window<GameStartWnd>.Exist)
            {
                Window<GameStartWnd>.Instance.mFirstButton.SetActive(false);
            }
        }

    }

   

}
