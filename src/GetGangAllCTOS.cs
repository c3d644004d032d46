/*
 * Builds request 2237; no fields are written to its payload.
 */
using System.IO;

	public class GetGangAllCTOS : LinkWriteOnlyPacket
	{
		public GetGangAllCTOS():base(2237)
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
