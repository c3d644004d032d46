/*
 * Builds request 2229, which asks for one gang's details by its id, written as a long.
 */
using System.IO;

	public class GetGangCTOS : LinkWriteOnlyPacket
	{
		private long gangId;
		public GetGangCTOS(long gangId):base(2229)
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
