/*
 * Builds request 2213, which removes a member from a gang.
 */
using System.IO;

	public class ExpelGangCTOS : LinkWriteOnlyPacket
	{
		private long roleId;

		private long gangId;

		/// <summary>
		/// The payload is the member's role id, then the gang id, both written as longs.
		/// </summary>
		public ExpelGangCTOS(long roleId, long gangId):base(2213)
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
