/*
 * Holds a dupId, dupNum, dupStar and resetNum record. toRead fills it from an int, a short and two
 * bytes, in that order.
 */
using System;

public class Duplicate_Struct
{
    private Int32 dupId;
    private Int16 dupNum;
    private sbyte dupStar;
    private sbyte resetNum;

    public Duplicate_Struct() { }
    public int DupId
    {
        get
        {
            return dupId;
        }

        set
        {
            dupId = value;
        }
    }

    public short DupNum
    {
        get
        {
            return dupNum;
        }

        set
        {
            dupNum = value;
        }
    }

    public sbyte DupStar
    {
        get
        {
            return dupStar;
        }

        set
        {
            dupStar = value;
        }
    }

    public sbyte ResetNum
    {
        get
        {
            return resetNum;
        }

        set
        {
            resetNum = value;
        }
    }

    /// <summary>
    /// The order must match the sender. Reading resetNum before dupStar would swap the two byte
    /// values without raising any error.
    /// </summary>
    public void toRead(LinkReadAndWritePacket r) 
    {
        dupId = r.readInt();
        dupNum = r.readShort();
        dupStar = r.readByte();
        resetNum = r.readByte();
    }
}
