/*
 * Builds a request holding a boolean flag followed by a long id; any exception from these writes
 * propagates out of the constructor.
 */
using System;

public class DownNoticePointCTOS : LinkWriteOnlyPacket {
		private bool isDown;
		private long pointPacketId;
		public DownNoticePointCTOS (bool isDown,long pointPacketId):base(1327) {
		this.isDown=isDown;
		this.pointPacketId=pointPacketId;
		logic();
		}
		 
		private  void  logic() {
		try {
			writeBoolean(isDown);
			writeLong(pointPacketId);
		} catch (Exception) {
			throw;
		}
	}
	 
}   
