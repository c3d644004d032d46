/*
 * Login request under opcode 101; the constructor writes the account id as a long and then the
 * login token through writeUTF.
 */
using System.IO;
using UnityEngine;

public class LoginProcedureCTOS : LinkWriteOnlyPacket
{
    //登录请求
    /**
     * sdk账户
     */
    private long userId;
    /**
     * sdk对应的登录令牌
     */
    private string tokey;

    public LoginProcedureCTOS(long userId, string tokey) : base(101)
    {
        this.userId = userId;
        this.tokey = tokey;
        toDo();
    }

    public  void toDo()
    {
        try
        {
            writeLong(userId);
            writeUTF(tokey);
        }
        catch (IOException e)
        {

        }

    }

}
