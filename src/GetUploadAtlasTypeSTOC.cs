/*
 * Reads an int count and that many UploadAtlas_Struct entries, each filled by its toRead from this
 * packet, and hands the list to GlobalPointShopManager.loadPointList.
 */
using System;
using System.Collections.Generic;



public class GetUploadAtlasTypeSTOC : LinkReadAndWritePacket {
		
		private int atlasSize;
		private List<UploadAtlas_Struct> atlasList=new List<UploadAtlas_Struct> ();
		
		
		public GetUploadAtlasTypeSTOC (int code,byte[] readData) :base(code,readData){
		}
		 public override void process() {
		 		atlasSize=readInt();
		 		for (int i=0; i<atlasSize; i++) {
		 			UploadAtlas_Struct t= new UploadAtlas_Struct();
		 			t.toRead(this);
		 			atlasList.Add(t);
		 		}
		 	logic();
			}
				private void logic() {
					GlobalPointShopManager.loadPointList(atlasList);
		}
		/// <summary>
		/// Replaces atlasList with 60 locally built entries owned by the current player; AtlasId
		/// starts at 6000000 and rises by 100000 per entry, so entry 2 gets 6200000.
		/// </summary>
		private void test() {
			atlasList=new List<UploadAtlas_Struct> ();
			for (int i=0; i<60; i++) {
				UploadAtlas_Struct t = new UploadAtlas_Struct();
					t.AtlasId=6000000+i*100000;
					t.AtlasName="阿斯顿发"+i;
					t.RoleId=Player.RoleID;
					t.RoleName=Player.RoleName;
					t.Type=1;
					atlasList.Add(t);
			}				
}
}
