/*
 * Builds request 2227; no fields are written to its payload.
 */
using System.IO;

	public class GangHarvestCTOS : LinkWriteOnlyPacket
	{
		public GangHarvestCTOS():base(2227)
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
