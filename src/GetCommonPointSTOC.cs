/*
 * Reads an int count followed by that many longs from the reply into commonPointList; a zero or
 * negative count reads no longs.
 */
using System.Collections.Generic;



public class GetCommonPointSTOC : LinkReadAndWritePacket {
		
		private int commonPoint;
		private List<long> commonPointList=new List<long> ();
		
		public GetCommonPointSTOC (int code,byte[] readData) :base(code,readData){
		}
		 public override void process() {
		 		commonPoint=readInt();
		 		for (int i=0; i<commonPoint; i++) {
		 			commonPointList.Add(readLong());
		 		}
		 		
			logic();
		}
		private void logic() {

		}
}
