/*
 * Unity component that drives Google Play purchases: it maps an item to a store product id, asks
 * the native side to start payment, and on the callback saves the order to GoogleOrder.xml and
 * sends it to the server. Instance is set in Awake, so it is null until the component has awoken.
 * googlePayCallback uses the product id stored by the latest GetBuyGoogleItem call, so a purchase
 * must start there.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class GooglePlayShopping : MonoBehaviour 
{

    void Awake()
    {
        _instance = this;
    }

    string get_error_message;

    private static GooglePlayShopping _instance;
    //new singleton implementation
    public static GooglePlayShopping Instance
    {
        get
        {
            return _instance;
        }
    }

    private string googleItemId;

    private int mShoppingID;

    /// <summary>
    /// The message is JSON with getOrderId and getToken; the order is written to XML before
    /// sending, under the keys OrderSendTool.SendGoogleOrder reads back to resend it.
    /// </summary>
    private void googlePayCallback(string message)
    {
        JsonData jsonDB = JsonMapper.ToObject(message);

        string gOrderId =(jsonDB["getOrderId"]).ToString();
        string gToken = (jsonDB["getToken"]).ToString();
       

        Log4NetUitl.Logs(LevelLog.Debug, "-GooglePlayShopping---getOrderId :" + gOrderId);
        Log4NetUitl.Logs(LevelLog.Debug, "-GooglePlayShopping---gettoken received");


        Dictionary<string, string> googleOrderDic = new Dictionary<string, string>();
        googleOrderDic.Add("getOrderId", gOrderId);
        googleOrderDic.Add("getToken", gToken);
        googleOrderDic.Add("itemId",  googleItemId);

        XMLDataUtil.WriteXML("GoogleOrder.xml", googleOrderDic);

        RechargeOrderCTOS protocol = new RechargeOrderCTOS
                 (Player.RoleID, (sbyte)(int)GlobalRecharge.PlatformId,
                 gOrderId, gToken, googleItemId );

       LinkWriteOnlyPacket.writeSocketPacket(protocol.getWriteData());
        
    }

    public void GetBuyGoogleItem(int itemID,sbyte state)
    {
        
        googleItemId = GlobalRecharge.getGoogleItem(itemID);
        if (googleItemId == null) { return; }
        mShoppingID = itemID;

        Log4NetUitl.Logs(LevelLog.Debug, "state : " + state);

        // The caller passes the open state: 1 calls the native googlePays method with the product
        // id, and any other value shows an error box.
        if (state == 1)
        {
            API.CallMethod("googlePays", new object[] { googleItemId });
        }
        else {
            Window<MessageBoxWnd>.Instance.Show("充值服务器异常，请稍后再试", MessageBoxWnd.Style.OK);
        }
        
    }

    /// <summary>
    /// Asks for confirmation with the price from SingleGoods.dollar; the OK handler replaces any
    /// earlier one and passes this local product id to isSureRecharge.
    /// </summary>
    public void getBuyItem(int itemID)
    {
        string googleItemId = GlobalRecharge.getGoogleItem(itemID);
        if (googleItemId == null) { return; }
        mShoppingID = itemID;

        string leftDesc = "您是否要消费$ ";
        leftDesc = LocalizationUtil.getKey(leftDesc);
        string rightDesc = "购买礼包";
        rightDesc = LocalizationUtil.getKey(rightDesc);

      

        Window<MessageBoxWnd>.Instance.Show(leftDesc + SingleGoods.dollar + rightDesc);
        Window<MessageBoxWnd>.Instance.OnClickedOk = (click) =>
        {
            Log4NetUitl.Logs(LevelLog.Debug, "googleItemId : " + googleItemId);
            GameRechargeManager.isSureRecharge(googleItemId);
        };

    }


    public void GameHide(string message)
    {
        if (true == Window<GameStartWnd>.Exist)
        {

            Log4NetUitl.Logs(LevelLog.Debug, "GameHide" + message);
            Window<GameStartWnd>.Instance.Hide();

        }

    }


    /// <summary>
    /// Last item id for which either buy method found a product id; 0 before any.
    /// </summary>
    public int GetShoppingId()
    {


        return mShoppingID;
    }


   

}
