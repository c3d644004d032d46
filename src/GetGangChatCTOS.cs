/*
 * Builds request 2231, which carries a gang id and a chat message, written as a long and then a
 * UTF string.
 */
using System.IO;

	public class GetGangChatCTOS : LinkWriteOnlyPacket
	{
		private long gangId;

		private string message;

		public GetGangChatCTOS(long gangId,string message):base(2231)
		{
			this.gangId = gangId;
			this.message = message;
			logic ();
		}

		private void logic()
		{
			try
			{
				writeLong(this.gangId);
				writeUTF(this.message);
			}
			catch(IOException e)
			{
			}
		}
	}
