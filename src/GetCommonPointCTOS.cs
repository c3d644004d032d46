/// <summary>
/// Request carrying no fields; the constructor's logic() writes nothing.
/// </summary>
public class GetCommonPointCTOS : LinkWriteOnlyPacket {
		
		public GetCommonPointCTOS ():base(1335) {
		logic();
		}
		private  void  logic() {
		try {
		} catch (System.IO.IOException) {
		}
	}
	 
}   
