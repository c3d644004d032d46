/*
 * Builds request 1343, which sends an upload id and a text content.
 */
using System;
using System.IO;

	public class AddUploadBarrageCTOS : LinkWriteOnlyPacket
	{
		private Int32 uploadId;
		
		private string content;
		
		public AddUploadBarrageCTOS(Int32 uploadId,string content):base(1343)
		{
			this.uploadId = uploadId;
			this.content = content;
			logic ();
		}
		
		private void logic()
		{
			// Runs during construction, so both fields are already set; writes the int id, then
			// the UTF content.
			try
			{
				writeInt(this.uploadId);
				writeUTF(this.content);
			}
			catch(IOException e) 
			{
			}
		}
	}
