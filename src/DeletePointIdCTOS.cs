/// <summary>
/// Writes state as one byte, then packetPointId and pointId as longs, in that fixed order, from the
/// constructor, so the payload is complete once the object exists.
/// </summary>
public class DeletePointIdCTOS : LinkWriteOnlyPacket {
		private sbyte state;
		private long packetPointId;
		private long pointId;
		public DeletePointIdCTOS (sbyte states,long packetPointIds,long pointIds):base(1337) {
		this.state=states;
		this.packetPointId=packetPointIds;
		this.pointId=pointIds;
		logic();
		}
		private  void  logic() {
		try {
			writeByte(state);
			writeLong(packetPointId);
			writeLong(pointId);
		} catch (System.IO.IOException) {
		}
	}
	 
}   
