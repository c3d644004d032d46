/*
 * Builds request 2241, which asks for one page of help info; the page number is one signed byte.
 */
using System.IO;

	public class GetHelpInfoCTOS : LinkWriteOnlyPacket
	{
		private sbyte page;

		public GetHelpInfoCTOS(sbyte page):base(2241)
		{
			this.page = page;
			logic ();
		}

		private void logic()
		{
			try
			{
				this.writeByte(this.page);
			}
			catch(IOException e)
			{
			}
		}
	}
