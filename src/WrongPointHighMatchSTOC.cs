/// <summary>
/// Reads one role id and queues the packet; when socketProcess runs it calls
/// LadderLogicManager.cutTime for that role with true.
/// </summary>
public class WrongPointHighMatchSTOC :LinkReadAndWritePacket
{
	private long roleId;//超时门的角色Id
    public WrongPointHighMatchSTOC (int code, byte[] readData)
		: base (code, readData)
	{
	}

	public override void process ()
	{
        roleId = readLong();
		logic ();
	}

	private void logic ()
	{
        Player.addLinkReadAndWrite(this);
    }

	public override void socketProcess ()
	{
        ManagerClass<LadderLogicManager>.Instance.cutTime(roleId, true);
        base.socketProcess();
	}
}
