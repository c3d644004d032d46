/*
 * Handles login results. OnLoginSuccess hashes the received code, passes code and hash to
 * U.SetPlatform, sends a LoginCTOS packet to Global.LOGIN_SERVER_URL and, when User.Gamelogincode
 * is 8, passes a second hash to the login window; the other three callbacks show their code in a
 * message box.
 */
using System.Linq;
using System.Text;
using System.Security.Cryptography;

public class ReturnManager : AndroidManager
{
    private const string START_REGISTOR_TOKEN = "register";
    private const string START_LOGIN_TOKEN = "login";
    private const string LAST_TOKEN = "obvitix";

    protected override string javaClassName
    {
        get
        {
            return "com.testobvitix.mi.Mitest";
        }
    }

    /// <summary>
    /// 登陆成功回调方法
    /// </summary>
    /// <param name="code">登陆成功回调方法的参数</param>
    public void OnLoginSuccess(string code)
    {
        // The login hash covers "login", the code and LAST_TOKEN concatenated in that order;
        // changing either constant or the order changes every hash.
        string codeMd5 = UserMd5(START_LOGIN_TOKEN + code + LAST_TOKEN);

        U.SetPlatform(code, codeMd5);

        LoginCTOS lo = new LoginCTOS(code, codeMd5, 1);

        LinkWriteOnlyPacket.writePacket(Global.LOGIN_SERVER_URL, lo.getWriteData());


        // Registration uses the same scheme with "register" as the prefix, so the two hashes of
        // one code differ.
        if (User.Gamelogincode == 8)
        {
            string result = UserMd5(START_REGISTOR_TOKEN + code + LAST_TOKEN);
             Window<GameLoginWnd>.Instance.MIRegion(code,result);

        }
    }


    /// <summary>
    /// Returns lowercase hex of the MD5 of the UTF-8 bytes; each byte is padded to two digits, so
    /// byte 0x0A gives "0a" and the 16-byte digest always yields 32 characters.
    /// </summary>
    public static string UserMd5(string str)
    {
        string CodeMd5 = str;
        StringBuilder sb = new StringBuilder(256);
        MD5 m = MD5.Create();
        byte[] b = m.ComputeHash(System.Text.Encoding.UTF8.GetBytes(CodeMd5));

        for (int i = 0; i < b.Length; i++)
        {
            sb.Append(b[i].ToString("x").PadLeft(2, '0'));
        }
        return sb.ToString();
    }



    /// <summary>
    /// 登陆失败回调方法
    /// </summary>
    /// <param name="code">登陆失败回调方法的参数</param>
    public void OnLoginFail(string code)
    {
        Window<MessageBoxWnd>.Instance.Show(code, MessageBoxWnd.StyleExt.Alpha);
    }



    /// <summary>
    /// 登陆取消回调方法
    /// </summary>
    /// <param name="code">登陆取消回调方法的参数</param>
    public void OnLoginCancel(string code)
    {
        Window<MessageBoxWnd>.Instance.Show(code, MessageBoxWnd.StyleExt.Alpha);
    }



    /// <summary>
    /// 登陆异常回调方法
    /// </summary>
    /// <param name="code">登陆异常回调方法的参数</param>
    public void OnLoginExcuted(string code)
    {
        Window<MessageBoxWnd>.Instance.Show(code, MessageBoxWnd.StyleExt.Alpha);
    }
}
