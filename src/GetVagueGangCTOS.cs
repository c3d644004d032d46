/*
 * Builds request 2243, which searches gangs by a name string written as UTF.
 */
using System.IO;

	public class GetVagueGangCTOS : LinkWriteOnlyPacket
	{
		private string name;

		public GetVagueGangCTOS(string name):base(2243)
		{
			this.name = name;
			logic ();
		}

		private void logic()
		{
			try
			{
				writeUTF(this.name);
			}
			catch(IOException e)
			{
			}
		}
	}
