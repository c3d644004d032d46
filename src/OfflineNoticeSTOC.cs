/*
 * Handles the server's notice that the account logged in on another device: process reads a type
 * byte, and logic shows an OK message box whose button quits the application.
 */
using UnityEngine;

public class OfflineNoticeSTOC : LinkReadAndWritePacket
{
    private sbyte type;
    private bool istype;
    public OfflineNoticeSTOC(int code, byte[] readData)
		: base(code, readData)
	{
	}

	public override void process()
	{
        //读取信息
        type = readByte();
		logic ();
	}

    void logic()
    {
        // istype makes the box appear at most once per packet instance.
        if (!istype)
        {
            string content = "你的帐号在另一台设备登陆，如非本人操作建议修改密码。";
            Window<MessageBoxWnd>.Instance.Show(content, MessageBoxWnd.Style.OK);
            Window<MessageBoxWnd>.Instance.OnClickedOk = event_type;
            istype = true;
        }

    }

    void event_type(GameObject go)
    {
        Application.Quit();
    }
}
