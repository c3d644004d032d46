/// <summary>
/// Writes atlasId as a long, uploadNum as a byte and atlasName through writeUTF, in that order,
/// when constructed; UploadAtlasSTOC reads the same three fields back after a success flag.
/// </summary>
public class UploadAtlasCTOS : LinkWriteOnlyPacket {
		private long atlasId;
		private sbyte uploadNum;
		private string atlasName;
		public UploadAtlasCTOS (long atlasIds,sbyte uploadNums,string atlasName):base(1323) {
		this.atlasId=atlasIds;
		this.uploadNum=uploadNums;
		this.atlasName=atlasName;
		logic();
		}
		private  void  logic() {
		try {
			writeLong(atlasId);
			writeByte(uploadNum);
			writeUTF(atlasName);
		} catch (System.IO.IOException) {
		}
	}
	 
}   
