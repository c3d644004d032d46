/*
 * Builds request 2217, which replaces a gang's notice text: the gang id as a long, then the text
 * as UTF.
 */
using System.IO;

	public class UpdateGangNoticeCTOS : LinkWriteOnlyPacket
	{
		private long gangId;

		private string notice;

		public UpdateGangNoticeCTOS(long gangId, string notice):base(2217)
		{
			this.gangId = gangId;
			this.notice = notice;
			logic ();
		}

		private void logic()
		{
			try
			{
				writeLong(this.gangId);
				writeUTF(this.notice);
			}
			catch(IOException e)
			{
			}
		}
	}
