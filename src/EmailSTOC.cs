/*
 * Reads an email's goods list and passes it, together with the type and email id, to the email
 * window when that window is open.
 */
using System.Collections.Generic;
using UnityEngine;

public class EmailSTOC : LinkReadAndWritePacket
{
    private int type;
    private int emailListsize;
    private long emailId;
    private  List<GoodsList_Struct> emailList=new List<GoodsList_Struct>();

    public EmailSTOC(int code, byte[] readData) : base(code, readData)
    {
    }

    public override void process()
    {
        type = readInt();
        emailListsize = readInt();
        emailId = readLong();
        // Exactly emailListsize GoodsList_Struct records follow the id; a count of 0 or less
        // leaves the list empty.
        for (int i = 0; i < emailListsize; i++)
        {
            var goodsList_Struct = new GoodsList_Struct();
            goodsList_Struct.toRead(this);
            emailList.Add(goodsList_Struct);
        }
        logic();
    }

    private void logic()
    {
        if(Window<EmailWnd>.Exist) Window<EmailWnd>.Instance.EmailShow(type,emailId,emailList);
    }
}
