/*
 * Handles the server's reply to role creation: process reads one signed status byte and logic
 * shows the matching message box.
 */
using UnityEngine;

public class CreateRoleSTOC : LinkReadAndWritePacket
{
    private sbyte errorCode;

    public CreateRoleSTOC(int code, byte[] readData)
		:base(code, readData)
    {
     
    }

    public override void process()
    {
        errorCode = readByte();
        logic();
    }

    public void logic()
	{

        // Only status 1 also stores the value on CreateRoleWnd.createError; -1, 0 and 2 only show
        // a message, and any other value shows nothing.
        if (errorCode == -1)
        {
			Window<MessageBoxWnd>.Instance.Show("名称含有非法字符", MessageBoxWnd.StyleExt.Alpha);
            return;
		}
        else if (errorCode == 0)
        {
            Window<MessageBoxWnd>.Instance.Show("角色程度错误", MessageBoxWnd.StyleExt.Alpha);
            return;
        }
        else if (errorCode == 1)
        {
            Window<MessageBoxWnd>.Instance.Show("角色创建成功", MessageBoxWnd.StyleExt.Alpha);
            Window<CreateRoleWnd>.Instance.createError = errorCode;
		}
        else if (errorCode == 2)
        {
			Window<MessageBoxWnd>.Instance.Show("名字重复，换一个试试呢", MessageBoxWnd.StyleExt.Alpha);
		}
    }
   
}
