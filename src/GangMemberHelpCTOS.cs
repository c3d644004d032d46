/*
 * Builds request 2223, which names the member to help by a role id written as a long.
 */
using System.IO;

	public class GangMemberHelpCTOS : LinkWriteOnlyPacket
	{
		private long roleId;
		public GangMemberHelpCTOS(long roleId):base(2223)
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
