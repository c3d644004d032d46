/*
 * Holds one forum post: the author's ID and name, a key, a counted list of text lines and a header
 * int. The header is read only after all the lines.
 */
using UnityEngine;
using System.Collections.Generic;

public class Forum_Struct {

	public long forumRoleId;

	public string forumRoleName;

	public int keyId;

	public short contentSize;

	public int header;

	public List<string> contentList = new List<string>();

	public void toRead(LinkReadAndWritePacket r) {

		forumRoleId = r.readLong ();
		forumRoleName = r.readUTF ();
		keyId = r.readInt ();
		// The short count gives the number of UTF strings that follow; zero or a negative value
		// adds none. Lines are appended to contentList, not replacing earlier ones.
		contentSize = r.readShort ();
		for (int i = 0; i < contentSize; i++) {
			contentList.Add(r.readUTF());
		}
		header = r.readInt ();
	}
}
