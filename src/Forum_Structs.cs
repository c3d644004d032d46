/*
 * Holds one forum post with the same leading layout as Forum_Struct: author ID, name, key and a
 * short-counted list of UTF lines. It has no trailing header int.
 */
using UnityEngine;
using System.Collections.Generic;

public class Forum_Structs {
	
	public long forumRoleId;
	
	public string forumRoleName;

	public int keyId;

	public short contentSize;
	
	public List<string> contentList = new List<string>();
	
	public void toRead(LinkReadAndWritePacket r) {
		
		forumRoleId = r.readLong ();
		forumRoleName = r.readUTF ();
		keyId = r.readInt ();
		// The count sets how many strings are appended to contentList; zero or less reads none.
		contentSize = r.readShort ();
		for (int i = 0; i < contentSize; i++) {
			contentList.Add(r.readUTF());
		}
	}
}
