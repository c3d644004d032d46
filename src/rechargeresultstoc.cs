/*
 * Decodes a payment result: a state byte, the transaction id and a first-recharge flag. The flag
 * goes to Player.FirstCharge at read time. socketProcess then shows a message chosen by state and
 * refreshes an open ShoppingWnd. It calls SocketMessage.CloseSocket(false) for every state and
 * runs the base handling.
 */
using LitJson;
using UnityEngine;

/**
 * 发送订单充值结果给客户端  返回充值状态
 */
public class RechargeResultSTOC : LinkReadAndWritePacket
{
    private sbyte state;
    private string transId;
    private sbyte rechargeFirst;

    public RechargeResultSTOC(int code, byte[] readData)
        : base(code, readData)
    {
    }
    /**
     * 数据读取处理
     */
    public override void process()
    {
        state = readByte();
        transId = readUTF();
        rechargeFirst = readByte();
        logic();
    }

    /**
     * 处理逻辑
     */
    private void logic()
    {
        Player.FirstCharge = rechargeFirst;
        Player.addLinkReadAndWrite(this);
    }
    /**
     * 处理
     */
    public override void socketProcess()
    {
        Log4NetUitl.unityLog("1", null);
        if (state == 1)
        {

            Window<MessageBoxWnd>.Instance.Show("充值成功", MessageBoxWnd.Style.OK);
            TD_BuyProp();
        }
        else if (state == -1)
        {
            // On a duplicate order, transId is passed to XMLDataUtil.DeleteNode, for
            // GoogleOrder.xml on Android and IosOrder.xml on every other platform.
            Window<MessageBoxWnd>.Instance.Show("订单重复", MessageBoxWnd.Style.OK);
            if (Application.platform == RuntimePlatform.Android)
            {
                XMLDataUtil.DeleteNode("GoogleOrder.xml", "getOrderId", transId);
            }
            else
            {
                XMLDataUtil.DeleteNode("IosOrder.xml", "getOrderToken", transId);
            }
        }
        else if (state == -2)
        {

            Window<MessageBoxWnd>.Instance.Show("验证错误", MessageBoxWnd.Style.OK);
        }
        else if (state == -3)
        {

            Window<MessageBoxWnd>.Instance.Show("充值错误", MessageBoxWnd.Style.OK);
        }
        // States other than 1, -1, -2 and -3 show no message but still reach this refresh.
        if (Window<ShoppingWnd>.Exist)
        {
            Window<ShoppingWnd>.Instance.UpdateNow();
        }
        SocketMessage.CloseSocket(false);
        base.socketProcess();
    }

    private void TD_BuyProp()
    {
        int id = GooglePlayShopping.Instance.GetShoppingId();

        Shopping shopping = Singleton<ShoppingManager>.Instance.GetItem(id);
        
        // TalkingData is told of the purchase only when the shop id from GooglePlayShopping
        // matches a Shopping entry.
        if (shopping != null)
        {
            TalkingDataHelper.Instance.BuyProp("购买钻石", 1, shopping.dollar);
        }
    }
}
