/*
 * Handles the register reply: process reads one signed error byte and logic writes a matching
 * message into GameLoginWnd's error label.
 */
using UnityEngine;

public class RegisterSTOC : LinkReadAndWritePacket
{
    private sbyte error;

    public RegisterSTOC(int code, byte[] readData)
		:base(code, readData)
    {
     
    }

    public override void process()
    {
        //读取信息
        error = readByte();
        logic();
    }

    public void logic()
    {

        // Codes -1 to -7 each set one text, with -3 and -7 setting the same one; 0, positive and
        // other values leave the label as it was. The checks are separate ifs, and at most one can
        // match.
        if (error == -1)
        {
            //当前已经存在此名字
            Window<GameLoginWnd>.Instance.mErrorLabel.text = "当前已经存在此名字";

        }
        if (error == -2)
        {
            //角色名长度错误小于4或大于22
            Window<GameLoginWnd>.Instance.mErrorLabel.text = "角色名长度错误小于4或大于22";

            
        }
        if (error == -3)
        {
            //密码格式不对
            Window<GameLoginWnd>.Instance.mErrorLabel.text = "密码格式不对";
        }
        if (error == -4)
        {
            //=邀请码不存在或已经使用 
            Window<GameLoginWnd>.Instance.mErrorLabel.text = "=邀请码不存在或已经使用 ";
        }
        if (error == -5)
        {
            //账号被被封
            Window<GameLoginWnd>.Instance.mErrorLabel.text = "账号被被封";
        }
        if (error == -6)
        {
            //密码长度小于4或大于22
            Window<GameLoginWnd>.Instance.mErrorLabel.text = "密码长度小于4或大于22";
        }
        if (error == -7)
        {
            //密码格式不对
            Window<GameLoginWnd>.Instance.mErrorLabel.text = "密码格式不对";
        }
    }
   
}
