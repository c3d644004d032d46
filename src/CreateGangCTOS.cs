/*
 * Builds request 2201, which creates a gang; it writes the name as UTF, then the icon id as one
 * byte.
 */
using System.IO;

	public class CreateGangCTOS : LinkWriteOnlyPacket
	{
		private string gangName;

		private sbyte icoId;

		public CreateGangCTOS(string gangName, sbyte icoId):base(2201)
		{
			this.gangName = gangName;
			this.icoId = icoId;
			logic();
		}

		private void logic()
		{
			try
			{
				writeUTF(this.gangName);
				writeByte(this.icoId);
			}
			catch(IOException e)
			{
			}
		}
	}
