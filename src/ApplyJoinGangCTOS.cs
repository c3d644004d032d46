/*
 * Builds request 2209, which asks to join the gang whose id is written as a long.
 */
using System.IO;

	public class ApplyJoinGangCTOS : LinkWriteOnlyPacket
	{		
		private long gangId;
		public ApplyJoinGangCTOS(long gangId):base(2209)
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
