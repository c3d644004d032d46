/*
 * Builds request 2221, which dissolves a gang; the only payload is the gang id as a long.
 */
using System.IO;

	public class DissolutionGangCTOS : LinkWriteOnlyPacket
	{
		private long gangId;

		public DissolutionGangCTOS(long gangId):base(2221)
		{
			this.gangId = gangId;

			logic ();
		}

		private void logic()
		{
			try
			{
				writeLong (this.gangId);
			}
			catch (IOException ex)
			{
			}
		}
	}
