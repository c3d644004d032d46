/// <summary>
/// Request writing packetPointId as a long and then state as a byte, the reverse of
/// DeletePointIdCTOS, which puts its byte first.
/// </summary>
public class SetCommonPointCTOS : LinkWriteOnlyPacket {
		private long packetPointId;
		private sbyte state;
		public SetCommonPointCTOS (long packetPointIds,sbyte states):base(1331) {
		this.packetPointId=packetPointIds;
		this.state=states;
		logic();
		}
		private  void  logic() {
		try {
			writeLong(packetPointId);
			writeByte(state);
		} catch (System.IO.IOException) {
		}
	}
	 
}   
