/// <summary>
/// Reads a success flag, the atlas id, a count byte and the atlas name in that order, then forwards
/// all four to the point manager's UploadPacketCall.
/// </summary>
public class UploadAtlasSTOC : LinkReadAndWritePacket {
		
		private bool isSuccess;
		private long atlasId;
		private sbyte atlasNum;
		private string atlasName;
		
		public UploadAtlasSTOC (int code,byte[] readData) :base(code,readData){
		}
		 public override void process() {
			isSuccess=readBoolean();
			atlasId=readLong();
			atlasNum=readByte();
			atlasName=readUTF();
			logic();
		}
			private void logic() {
				Player.getPlayerSelfPointManager().UploadPacketCall(isSuccess,atlasId,atlasNum,atlasName);
		}
}
