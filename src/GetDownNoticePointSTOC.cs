/*
 * Parses the reply as an int count of GetAtlas_Struct entries, each filled by its own toRead, then
 * a count of longs, and passes the entry list to the point manager's loadPointList.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class GetDownNoticePointSTOC : LinkReadAndWritePacket {
		
		private int pointIdListSize;
		private List<GetAtlas_Struct> pointIdList=new List<GetAtlas_Struct> ();
		
		private sbyte pointLogLength;
		private List<long> pointLogList=new List<long> ();
		
		
		public GetDownNoticePointSTOC (int code,byte[] readData) :base(code,readData){
		}
		 public override void process() {
		 	pointIdListSize = readInt ();
					for (int i=0; i<pointIdListSize; i++) {
						GetAtlas_Struct t = new GetAtlas_Struct();
						t.toRead(this);
						pointIdList.Add(t);
			}
		 	// The log count is a signed byte, so it covers at most 127 entries, and a negative
		 	// value reads none.
		 	pointLogLength = readByte();
				for (int i=0; i<pointLogLength;i++)		{
					pointLogList.Add(readLong());
					}
				Log4NetUitl.unityLog(pointIdList.Count+"茬点日志长度"+pointLogList.Count);
			logic();
		}
		private void logic() {
			Player.getPlayerSelfPointManager().loadPointList(pointIdList);
		}
}
