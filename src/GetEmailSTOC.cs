/*
 * Reads a count and that many Email_Struct records into a map keyed by EmailId, then gives the map
 * to the email window if it is open.
 */
using System.Collections.Generic;
using UnityEngine;

public class GetEmailSTOC : LinkReadAndWritePacket
{
    private int emailListsize;
    private Dictionary<long,Email_Struct> emailMap=new Dictionary<long, Email_Struct>();
    public GetEmailSTOC(int code, byte[] readData) : base(code, readData)
    {
    }

    public override void process()
    {
        emailListsize = readInt();
        for (int i = 0; i < emailListsize; i++)
        {
            var email = new Email_Struct();
            email.toRead(this);
            // Dictionary.Add throws on a duplicate EmailId, which stops processing before logic
            // runs.
            emailMap.Add(email.EmailId,email);
        }
        logic();
    }

    public void logic()
    {
        if (Window<EmailWnd>.Exist)
        {
            Window<EmailWnd>.Instance.SetData(emailMap);
            Window<EmailWnd>.Instance.emailMap = emailMap;
        }
    }
}
