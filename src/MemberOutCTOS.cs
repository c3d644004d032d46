/*
 * Builds request 2215, which leaves a gang; the gang id is the only payload, written as a long.
 */
using System.IO;

	public class MemberOutCTOS : LinkWriteOnlyPacket
	{
		private long gangId;
		public MemberOutCTOS(long gangId):base(2215)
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
