/*
 * Holds one server listing entry: numeric id, ip, name, state, two port numbers and an icon type.
 * Unlike the other record classes here it has no toRead method, so its values arrive only through
 * the property setters. Each property reads and writes its backing field with no checks or
 * conversion.
 */
using System;

public class District_Struct
{
   private Int32 serverId;
    private String ip;
    private String name;
    private Int32 state;
    private Int32 gsPort;
    private Int32 rsPort;
    private sbyte iconType;
    public sbyte IconType
    {
        get
        {
            return iconType;
        }
        set
        {
            iconType = value;
        }

    }
    public Int32 ServerId
    {
        get
        {
            return serverId;
        }

        set
        {
            serverId = value;
        }
    }

    public string Ip
    {
        get
        {
            return ip;
        }

        set
        {
            ip = value;
        }
    }

    public string Name
    {
        get
        {
            return name;
        }

        set
        {
            name = value;
        }
    }

    public int State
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

    public int GsPort
    {
        get
        {
            return gsPort;
        }

        set
        {
            gsPort = value;
        }
    }

    public int RsPort
    {
        get
        {
            return rsPort;
        }

        set
        {
            rsPort = value;
        }
    }
}
