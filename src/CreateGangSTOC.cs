/// <summary>
/// Reads a signed result byte, then a gang id, in that order, and passes both unchanged to
/// TeamManager.CreateTeam.
/// </summary>
public class CreateGangSTOC : LinkReadAndWritePacket
{
	private sbyte typeNum;
	private long gangId;

	public CreateGangSTOC (int code, byte[] readData) : base (code, readData)
	{
	}

	public override void process ()
	{
		typeNum = readByte ();
		gangId = readLong ();
		logic ();
	}

	private void logic ()
	{
		Singleton<TeamManager>.Instance.CreateTeam (typeNum, gangId);
	}
}
