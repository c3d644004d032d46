/*
 * Holds one mail message (sender, text, title, type, attached goods, header id and state) and
 * decodes it from a packet. toRead consumes three longs, an int, three UTF strings, a type byte,
 * and a count byte followed by that many GoodsList_Struct entries. It then reads a final int and
 * byte.
 */
using System;
using System.Collections.Generic;

public class Email_Struct
{
    /// <summary>
    /// toRead appends to this list without clearing it, so reading twice into the same instance
    /// doubles the attachments.
    /// </summary>
    public List<GoodsList_Struct> goodslist_struct_List = new List<GoodsList_Struct>();
    long emailId;
    long roleId;
    long sendRoleId;
    int data;
    string sendRoleName;
    string emailText;
    string emailTitle;
    sbyte type;
    /// <summary>
    /// This is the attachment count on the wire. As an sbyte it reaches at most 127, and zero or a
    /// negative value reads no goods.
    /// </summary>
    sbyte awardSize;
    int headerId;
    sbyte state;
    public Email_Struct() { }
    public long EmailId
    {
        get
        {
            return emailId;
        }

        set
        {
            emailId = value;
        }
    }

    public long RoleId
    {
        get
        {
            return roleId;
        }

        set
        {
            roleId = value;
        }
    }

    public long SendRoleId
    {
        get
        {
            return sendRoleId;
        }

        set
        {
            sendRoleId = value;
        }
    }

    public int Data
    {
        get
        {
            return data;
        }

        set
        {
            data = value;
        }
    }

    public string SendRoleName
    {
        get
        {
            return sendRoleName;
        }

        set
        {
            sendRoleName = value;
        }
    }

    public string EmailText
    {
        get
        {
            return emailText;
        }

        set
        {
            emailText = value;
        }
    }

    public string EmailTitle
    {
        get
        {
            return emailTitle;
        }

        set
        {
            emailTitle = value;
        }
    }

    public sbyte Type
    {
        get
        {
            return type;
        }

        set
        {
            type = value;
        }
    }

    public sbyte AwardSize
    {
        get
        {
            return awardSize;
        }

        set
        {
            awardSize = value;
        }
    }

    public int HeaderId
    {
        get
        {
            return headerId;
        }

        set
        {
            headerId = value;
        }
    }

    public sbyte State
    {
        get
        {
            return state;
        }

        set
        {
            state = value;
        }
    }

    public void toRead(LinkReadAndWritePacket r)
    {
        emailId = r.readLong();
        roleId = r.readLong();
        sendRoleId = r.readLong();
        data = r.readInt();
        sendRoleName = r.readUTF();
        emailText = r.readUTF();
        emailTitle = r.readUTF();
        type = r.readByte();
        awardSize = r.readByte();
        // headerId and state follow the attachments on the wire, so they come out right only if
        // this loop consumes exactly awardSize entries.
        for (int i = 0; i < awardSize; i++)
        {
            GoodsList_Struct goodslist_struct = new GoodsList_Struct();
            goodslist_struct.toRead(r);
            goodslist_struct_List.Add(goodslist_struct);
        }
        // These last two fields are read only after every attachment entry has been consumed.
        headerId = r.readInt();
        state = r.readByte();
    }
}
