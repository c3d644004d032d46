/// <summary>
/// Requests one player's details under code 169 by writing the role id as a single long. An
/// IOException while writing is caught and dropped.
/// </summary>
public class GetPlayerInfoByIdCTOS : LinkWriteOnlyPacket
{
    long roleId;
    public GetPlayerInfoByIdCTOS(long roleIds) : base(169)
    {
        roleId = roleIds;
        logic();
    }
    private void logic()
    {
        try
        {
            writeLong(roleId);
        }
        catch (System.IO.IOException)
        {
           
        }
    }
}
