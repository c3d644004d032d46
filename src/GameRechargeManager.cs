/*
 * Wraps the recharge protocol calls: a blocking check of whether recharge is open for the current
 * platform, and sending an order with its token to the server once GlobalRecharge.State allows it.
 */
using UnityEngine;


/// <summary>
//===================================
//充值管理
//===================================
/// </summary>
public static class GameRechargeManager
{
    public static CountDownLatch latch = null;

    public static sbyte checkRecharge()
    {
        latch = DownLatchManager.getNewCountDownLatch(1, Time.time);
        GetOpenRechargeCTOS protocol =
            new GetOpenRechargeCTOS((int)GlobalRecharge.PlatformId);

       LinkWriteOnlyPacket.writeSocketPacket(protocol.getWriteData());
        // Blocks until the latch is counted down; its parameter must then hold the server's sbyte
        // answer, and the shared latch is then cleared.
        latch.Await();
        sbyte result = (sbyte)latch.parameter;
        latch = null;
        return result;
    }

   


    public static void sendPay(string orderId, string token,
     string platformItemId)
    {

        RechargeOrderCTOS protocol = new RechargeOrderCTOS
            (Player.RoleID, (sbyte)(int)GlobalRecharge.PlatformId,
             orderId, token, platformItemId);
 
       LinkWriteOnlyPacket.writeSocketPacket(protocol.getWriteData());
    }



    public static void isSureRecharge(string googleItemId)
    {



        // State 1 means open; the order id and token come from the values stored in
        // GlobalRecharge.
        if (GlobalRecharge.State == 1)
        {
            sendPay(GlobalRecharge.getOrderId, GlobalRecharge.getToken, googleItemId);
        }
        else
        { 
            Window<MessageBoxWnd>.Instance.Show("充值异常", MessageBoxWnd.Style.OK);
        }
           

    }


}
