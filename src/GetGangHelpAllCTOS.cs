/*
 * Builds request 2233, which asks for a gang's help entries; the payload is the gang id as a long.
 */
using System.IO;

	public class GetGangHelpAllCTOS : LinkWriteOnlyPacket
	{
		private long gangId;
		public GetGangHelpAllCTOS(long gangId):base(2233)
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
