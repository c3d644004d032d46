/*
 * Builds request 2225, which names the member to steal from by a role id written as a long.
 */
using System.IO;

	public class GangMemberStealCTOS : LinkWriteOnlyPacket
	{
		private long roleId;
		public GangMemberStealCTOS(long roleId):base(2225)
		{
			this.roleId = roleId;
			logic ();
		}
		private void logic()
		{
			try
			{
				writeLong (this.roleId);
			}
			catch (IOException ex)
			{
			}
		}
	}
