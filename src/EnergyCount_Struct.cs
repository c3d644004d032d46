/// <summary>
/// Holds a role id and an energy count. readenergy reads the long id and then one signed byte.
/// </summary>
class EnergyCount_Struct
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

    public void readenergy(LinkReadAndWritePacket r)
    {
        roleID = r.readLong();
        energyCount = r.readByte();
    }
}
