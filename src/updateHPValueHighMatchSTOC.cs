/// <summary>
/// Reads a role id and an int HP value, queues the packet with Player.addLinkReadAndWrite, and in
/// socketProcess passes both to LadderLogicManager.updateHpHighMatch.
/// </summary>
public class UpdateHPValueHighMatchSTOC : LinkReadAndWritePacket
{
	private long roleId;//血量变化的角色
	private int HPValue;//变化的值

    public UpdateHPValueHighMatchSTOC (int code, byte[] readData)
		: base (code, readData)
	{
	}

	public override void process ()
	{
        roleId = readLong();
        HPValue = readInt();
        logic();
	}

	private void logic ()
	{
        Player.addLinkReadAndWrite(this);
    }

    public override void socketProcess()
    {
        ManagerClass<LadderLogicManager>.Instance.updateHpHighMatch(roleId, HPValue);
        base.socketProcess();
    }
}
