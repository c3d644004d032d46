/// <summary>
/// Reads a gang id, a new level and an experience value, in that order, and forwards all three to
/// TeamManager.Upgrade.
/// </summary>
public class UpgradeSTOC : LinkReadAndWritePacket
{
	private long gangId;

	private int level;

	private long exp;

	public UpgradeSTOC (int code, byte[] readData) : base (code, readData)
	{
	}

	public override void process ()
	{
		gangId = readLong ();
		level = readInt ();
		exp = readLong ();
		logic ();
	}

	private void logic ()
	{
		Singleton<TeamManager>.Instance.Upgrade (gangId,level,exp);
	}

}
