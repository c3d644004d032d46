/// <summary>
/// Request whose payload is the single byte uploadType, written when the object is constructed.
/// </summary>
public class GetUploadAtlasTypeCTOS : LinkWriteOnlyPacket {
		private sbyte uploadType;
		public GetUploadAtlasTypeCTOS (sbyte uploadTypes):base(1325) {
		this.uploadType=uploadTypes;
		logic();
		}
		private  void  logic() {
		try {
			writeByte(uploadType);
		} catch (System.IO.IOException) {
		}
	}
	 
}   
