/*
 * Re-sends purchase orders saved in local XML files. SendGoogleOrder reads each saved order with
 * the same keys googlePayCallback writes and sends a recharge packet for each one, while
 * SendIOSOrder reads saved orders and only logs their item ids.
 */
using UnityEngine;
using System.Collections.Generic;

public class OrderSendTool
{

    /**发送谷歌遗漏的订单*/
    public static void SendGoogleOrder(string name)
    {
        string[] xmlKeys = {"getOrderId", "getToken", "itemId"};

        List<XMLBaseData> list = XMLDataUtil.ReadOrderXML(name, new GoogleOrderModel(), xmlKeys);
        
        // A missing file or an empty list means nothing to send; each order goes out with the
        // current role id and platform.
        if (list == null || list.Count < 1) { return; }
            
        for (int i = 0; i < list.Count; i++)
        {
            GoogleOrderModel orderModel = (GoogleOrderModel)list[i];

            Log4NetUitl.Logs(LevelLog.Debug, "orderList[i].OrderId:  " + orderModel.OrderId);

            RechargeOrderCTOS protocol = new RechargeOrderCTOS
              (Player.RoleID, (sbyte)(int)GlobalRecharge.PlatformId, orderModel.OrderId,
             orderModel.Token, orderModel.ItemId);
            
            LinkWriteOnlyPacket.writeSocketPacket(protocol.getWriteData());


        }
      

      
    }

    /**发送苹果充值遗漏订单*/
    public static void SendIOSOrder(string name)
    {

        // Unlike the Google file, these keys are one combined order token plus the item id.
        string[] xmlKeys = { "getOrderToken", "itemId" };

        List<XMLBaseData> list = XMLDataUtil.ReadOrderXML(name, new IOSOrderModel(), xmlKeys);

        if (list == null || list.Count < 1) { Log4NetUitl.unityLog("订单没有");  return; }
        Log4NetUitl.unityLog("有订单");

        for (int i = 0; i < list.Count; i++)
        {
            IOSOrderModel orderModel = (IOSOrderModel)list[i];

            Log4NetUitl.unityLog("orderList[i].ItemId: " + orderModel.ItemId);

        
        }
    }
}
