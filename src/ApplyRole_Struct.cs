/*
 * Holds one application record and fills it from a packet in fixed order: gangId, roleId and
 * applyTime as longs, level as an int, then name.
 */
using System;

public class ApplyRole_Struct
{
   public Int64 gangId;
   public Int64 roleId;
   public Int64 applyTime;//申请时间
   public Int32 level;
    public String name;
    public ApplyRole_Struct() { }
    public void toRead(LinkReadAndWritePacket r)
    {
        gangId = r.readLong();
        roleId = r.readLong();
        applyTime = r.readLong();
        level = r.readInt();
        name = r.readUTF();
    }
}
