/*
 * Binds to natively linked iOS purchase functions and sends completed purchases to the game
 * server. Start sets up the store only on the iPhone player. BuyCommodity maps the item, checks
 * availability and starts the purchase. ProvideContent takes the resulting token, saves it with
 * the item ID to IosOrder.xml and then sends the order. The static commodityID carries the item
 * from BuyCommodity to ProvideContent.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class IOSPurchaseUtil : MonoBehaviour
{
    /// <summary>
    /// "__Internal" resolves these functions against code linked into the app binary itself rather
    /// than a separate library.
    /// </summary>
    [DllImport("__Internal")]
    private static extern void InitIAPManager();   //初始化购买服务

    [DllImport("__Internal")]
    private static extern bool IsProductAvailable();             //判断是否能支付

    [DllImport("__Internal")]
    private static extern void BuyProduct(string s);

    private static string commodityID;     //商品ID

    private void ProvideContent(string token)   //提供内容
    {
        Log4NetUitl.unityLog("商品ID：" + commodityID + "[信息来自iOS]提供内容");

        #region 将订单号与商品ID写入本地
        System.Collections.Generic.Dictionary<string, string> dic = new System.Collections.Generic.Dictionary<string, string>();
        dic.Add("getOrderToken", token);
        dic.Add("itemId", commodityID);
        // The order is written to local storage before the packet is built, so the token is on the
        // device before any send is attempted.
        XMLDataUtil.WriteXML("IosOrder.xml", dic);
        #endregion

        // Unlike the other payment path, the second token argument is empty here.
        RechargeOrderCTOS rechargeOrderCTOS = new RechargeOrderCTOS(Player.RoleID, (sbyte)GlobalRecharge.PlatformId, token, string.Empty, commodityID);

        LinkWriteOnlyPacket.writeSocketPacket(rechargeOrderCTOS.getWriteData());
    }

    void Start()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Log4NetUitl.unityLog("初始化IOS内购支付");
            InitIAPManager();
        }
    }

    /// <summary>
    /// 购买商品
    /// </summary>
    public static void BuyCommodity(int itemID, sbyte state)
    {
        commodityID = GlobalRecharge.getGoogleItem(itemID);

        if (commodityID == null)
        {
            Debug.Log("购买商品 为空");
            return;
        }

        Debug.Log("commodityID: " + commodityID);

        // When no purchase is possible, only a log line is written and the player sees no message.
        if (IsProductAvailable() == false)
        {
            Log4NetUitl.unityLog("无法购买此商品！请联系客服！");
        }
        else
        {
            if (state == 1)
            {
                BuyProduct(commodityID);     //步骤2，发出购买消息
            }
            else
            {
                Window<MessageBoxWnd>.Instance.Show("充值服务器异常，请稍后再试", MessageBoxWnd.Style.OK);
            }
        }
    }
}
