/// <summary>
/// 单个好友的 数据 
/// </summary>
class EnergyCount_Strutct
{
    long roleID;
    sbyte energyCount;

    public long RoleID
    {
        get
        {
            return roleID;
        }

        set
        {
            roleID = value;
        }
    }

    public sbyte EnergyCount
    {
        get
        {
            return energyCount;
        }

        set
        {
            energyCount = value;
        }
    }

    /// <summary>
    /// Reads the same layout as EnergyCount_Struct.readenergy: a long role id, then one signed
    /// byte. Counts above 127 therefore cannot be carried.
    /// </summary>
    public void readenergy(LinkReadAndWritePacket  r)
    {
        roleID = r.readLong();
        energyCount = r.readByte();
    }
}
