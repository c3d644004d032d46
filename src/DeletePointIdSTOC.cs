/// <summary>
/// Reads the reply's single boolean into isDown when process() runs.
/// </summary>
public class DeletePointIdSTOC : LinkReadAndWritePacket {
		
		private bool isDown;
		
		
		public DeletePointIdSTOC (int code,byte[] readData) :base(code,readData){
		}
		 public override void process() {
			isDown=readBoolean();
			logic();
		}
		private void logic() {

		}
}
