/// <summary>
/// Reads one long from the reply and stores it as the point manager's atlasUUId.
/// </summary>
public class GetAtlasIdSTOC : LinkReadAndWritePacket {
		private long atlasId;
		
		public GetAtlasIdSTOC (int code,byte[] readData) :base(code,readData){
		}
		 public override void process() {
			atlasId=readLong();
			logic();
		}
			private void logic() {
				Player.getPlayerSelfPointManager().atlasUUId=atlasId;
		}
}
