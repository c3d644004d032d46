/*
 * Starts a native payment for a mapped item, and on the result callback sends the order token to
 * the game server. The item ID is held in a static field between the two steps, so a second
 * purchase started before the callback replaces it.
 */
using UnityEngine;

/// <summary>
/// 华为支付类
/// </summary>
public class HwPayUtil : MonoBehaviour
{
    private static string huaweiItemId = null;

    /// <summary>
    /// 发起华为支付
    /// </summary>
    public static void GetBuyHwItem(int itemID, sbyte state)
    {
        // An item with no mapping returns quietly, before any native call or message.
        huaweiItemId = GlobalRecharge.getGoogleItem(itemID);
        if (huaweiItemId == null)
        {
            return;
        }
        Log4NetUitl.Logs(LevelLog.Debug, "state : " + state);
        if (state == 1)
        {
            API.CallMethod("hwPay", huaweiItemId);
        }
        else
        {
            Window<MessageBoxWnd>.Instance.Show("充值服务器异常，请稍后再试", MessageBoxWnd.Style.OK);
        }
    }

    private void hwPayCallback(string token)
    {
        if (token == "error")
        {
            Log4NetUitl.Logs(LevelLog.Debug, "取消购买");
            return;
        }
        Log4NetUitl.Logs(LevelLog.Debug, GlobalRecharge.PlatformId + " | " + huaweiItemId + "华为支付成功后回调unity");

        // The one token fills both token arguments of the order.
        RechargeOrderCTOS rechargeOrderCTOS = new RechargeOrderCTOS(Player.RoleID, (sbyte)GlobalRecharge.PlatformId, token,token, huaweiItemId);
        LinkWriteOnlyPacket.writeSocketPacket(rechargeOrderCTOS.getWriteData());
    }
}
