/// <summary>
/// Reads one boolean from the reply and reports it to the point manager through
/// DownNoticePointCallBack.
/// </summary>
public class DownNoticePointSTOC : LinkReadAndWritePacket {
		
		private bool isDown;
		
		
		public DownNoticePointSTOC (int code,byte[] readData) :base(code,readData){
		}
		 public override void process() {
			isDown=readBoolean();
			logic();
		}
		private void logic() {
				Player.getPlayerSelfPointManager().DownNoticePointCallBack( isDown);
		}
}
