/*
 * Builds request 2219, which renames a gang: the gang id as a long, then the new name as UTF, held
 * in the notice field.
 */
using System.IO;

	public class UpdateGangNameCTOS : LinkWriteOnlyPacket
	{
		private long gangId;

		private string notice;

		public UpdateGangNameCTOS(long gangId, string notice):base(2219)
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
