/*
 * Builds request 2203, which sets a gang's entry level: the gang id as a long, then the level as
 * an int.
 */
using System.IO;

public class SetGangCTOS : LinkWriteOnlyPacket
{
	private long gangId;

	private int level;

	public SetGangCTOS (long gangId, int level) : base (2203)
	{
		this.gangId = gangId;
		this.level = level;
		logic ();
	}

	private void logic ()
	{
		try {
			writeLong (this.gangId);
			writeInt (this.level);
		} catch (IOException e) {
		}
	}
}
