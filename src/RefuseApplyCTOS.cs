/*
 * Builds request 2211, which rejects an applicant by sending the applicant's role id and then the
 * gang id, both as longs.
 */
using System.IO;

	public class RefuseApplyCTOS : LinkWriteOnlyPacket
	{
		private long roleId;
		private long gangId;
		public RefuseApplyCTOS(long roleId, long gangId):base(2211)
		{
			this.roleId = roleId;
			this.gangId = gangId;
			logic ();
		}
		private void logic()
		{
			try
			{
				writeLong (this.roleId);
				writeLong (this.gangId);
			}
			catch (IOException ex)
			{
			}
		}
	}
