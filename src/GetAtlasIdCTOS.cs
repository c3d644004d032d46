/// <summary>
/// Request with no payload fields; its constructor writes nothing.
/// </summary>
public class GetAtlasIdCTOS : LinkWriteOnlyPacket {
		
		public GetAtlasIdCTOS ():base(1321) {
		logic();
		}
		private  void  logic() {
		try {
		} catch (System.IO.IOException) {
		}
	}
	 
}   
