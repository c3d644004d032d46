/*
 * Request 1315 carrying one long role id, written when the constructor runs; IOExceptions from the
 * write are swallowed.
 */
using System.IO;

public class GetUploadByRoleIdCTOS : LinkWriteOnlyPacket
{
    private long roleId;
    public GetUploadByRoleIdCTOS(long roleIds)
        : base(1315)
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
        catch (IOException e)
        {
        }
    }
}
