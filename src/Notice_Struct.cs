/*
 * Holds a notice's title and body, read as two UTF strings, title first.
 */
using UnityEngine;

public class Notice_Struct {

	//公告标题
	private string title;
	
	//公告内容
	private string text;

	public Notice_Struct() {
	}

	public string Title {
		get { return title; }
		set { title = value; }
	}

	public string Text {
		get { return text; }
		set { text = value; }
	}

	public void toRead(LinkReadAndWritePacket r) {
		this.title = r.readUTF ();
		this.text = r.readUTF ();
	}
}
