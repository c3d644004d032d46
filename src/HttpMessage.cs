/*
 * Sends a request synchronously with Unity's WWW class and passes the response bytes to
 * HttpHandler.messageReceived. A static counter tracks consecutive failures: each timeout or error
 * raises it through isError and a success resets it. Once it reaches Global.SEND_MAX, the next
 * send shows a dialog whose OK handler resets the counter and returns to login.
 */
using System;
using UnityEngine;

/// <summary>
/// HTTP协议发包类
/// </summary>
public class HttpMessage
{
    private static HttpMessage _instance;
    /// <summary>
    /// Timeout in milliseconds; sendHttp divides it by 1000, so 4500 gives a 4.5-second deadline.
    /// </summary>
    public static int ThreaTime = 4500;//http 超时时间
    /// <summary>
    /// -------------------实例---------------
    /// </summary>
    public static HttpMessage Instance
    {
        get
        {
            if (_instance == null)
                _instance = new HttpMessage();
            return _instance;
        }
    }
    public static int sendCount = 0;//发送次数
    static MessageBoxWnd.OnClickOK hc = delegate(GameObject go)
    {
        sendCount = 0;
        WindowsManager.BackToLogin();
    };
    /// <summary>
    /// 发送同步  并且处理返回信息
    /// </summary>
    /// <param name="url"></param>
    /// <param name="message"></param>
    /// <returns></returns>
    public bool sendHttp(string url, byte[] message)
    {
        if (sendCount >= Global.SEND_MAX)
        {
            Global.GameState = 2;
            Window<MessageBoxWnd>.Instance.Show("服务器连接失败，点击确定返回登录界面", MessageBoxWnd.Style.OK);
            Window<MessageBoxWnd>.Instance.OnClickedOk = hc;
            return false;
        }
        try
        {
            WWW get = new WWW(url, message);
            float overTime = Time.realtimeSinceStartup + ThreaTime / 1000f;
            // Polls until the request finishes or reports an error, giving up through isError once
            // real time passes the deadline.
            while (!get.isDone && get.error == null)
            {
                if (Time.realtimeSinceStartup > overTime)
                    return isError();
            }
            if (get.error != null)
            {
                return isError();
            }
            Log4NetUitl.unityLog( get.bytes.Length+"完整字节长度",null);
            HttpHandler.messageReceived(get.bytes);
            sendCount = 0;
            get = null;
            return true;
        }
        catch (Exception e)
        {

        }
        return false;
    }

    /// <summary>
    /// Shows a timeout message and sends a login-status check to Player.Ip; Global.GameState is set
    /// to 2 here, as in the max-failure case.
    /// </summary>
    static bool isError()
    {
        sendCount++;
        Global.GameState = 2;
        Window<MessageBoxWnd>.Instance.Show("连接超时-----请稍后");
        GetLoginStatusCTOS msgGetLoginStatusCTOS = new GetLoginStatusCTOS(Player.RoleID, Player.Pwdkey);
        LinkWriteOnlyPacket.writePacket(Player.Ip, msgGetLoginStatusCTOS.getWriteData());
        return false;
    }


}
