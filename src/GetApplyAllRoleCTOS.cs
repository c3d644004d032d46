/*
 * Builds request 2239; no fields are written to its payload.
 */
using System.IO;

	public class GetApplyAllRoleCTOS : LinkWriteOnlyPacket
	{
		public GetApplyAllRoleCTOS(long roleId):base(2239)
		{
			logic ();
		}
		private void logic()
		{
			try
			{
				
			}
			catch (IOException ex)
			{
			}
		}
	}
