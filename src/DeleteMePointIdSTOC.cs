/// <summary>
/// Reads a boolean and then a long from the reply, in that order, and passes both to the point
/// manager's RemovePoint4ID.
/// </summary>
public class DeleteMePointIdSTOC : LinkReadAndWritePacket {
		
		private bool isBack;
		private long packetPointId;
		
		
		public DeleteMePointIdSTOC (int code,byte[] readData) :base(code,readData){
		}
		 public override void process() {
			isBack=readBoolean();
			packetPointId=readLong();
			logic();
		}
			private void logic() {
				Player.getPlayerSelfPointManager().RemovePoint4ID( isBack,packetPointId);
		}
}
