/// <summary>
/// Request with no payload fields; nothing is written at construction.
/// </summary>
public class GetDownNoticePointCTOS : LinkWriteOnlyPacket {
		
		public GetDownNoticePointCTOS ():base(1329) {
		logic();
		}
		private  void  logic() {
		try {
		} catch (System.IO.IOException) {
		}
	}
	 
}   
