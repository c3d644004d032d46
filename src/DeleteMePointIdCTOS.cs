/// <summary>
/// Request whose whole payload, written during construction, is the single long packetPointId.
/// </summary>
public class DeleteMePointIdCTOS : LinkWriteOnlyPacket {
		private long packetPointId;
		public DeleteMePointIdCTOS (long packetPointIds):base(1339) {
		this.packetPointId=packetPointIds;
		logic();
		}
		private  void  logic() {
		try {
			writeLong(packetPointId);
		} catch (System.IO.IOException) {
		}
	}
	 
}   
