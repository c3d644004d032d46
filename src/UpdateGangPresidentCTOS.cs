/*
 * Builds request 2205, which hands the leader role to a member: that member's role id, then the
 * gang id, both as longs.
 */
using System.IO;

	public class UpdateGangPresidentCTOS : LinkWriteOnlyPacket
	{
		private long roleId;

		private long gangId;

		public UpdateGangPresidentCTOS(long roleId, long gangId):base(2205)
		{
			this.roleId = roleId;
			this.gangId = gangId;
			logic ();
		}

		private void logic()
		{
			try
			{
				writeLong(this.roleId);
				writeLong(this.gangId);
			}
			catch(IOException e)
			{
			}
		}
	}
