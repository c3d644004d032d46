/*
 * Holds one report message: the sender's nickname, a title and the content, read as three UTF
 * strings in that order.
 */
using UnityEngine;

public class Report_Struct {
	
	//发举报信人昵称
	private string sendRoleName;
	
	//举报信
	private string emailTitle;
	
	//举报内容
	private string content;

	public Report_Struct() {
	}

	public string SendRoleName {
		get { return sendRoleName; }
		set { sendRoleName = value; }
	}

	public string EmailTitle {
		get { return emailTitle; }
		set { emailTitle = value; }
	}

	public string Content {
		get { return content; }
		set { content = value; }
	}

	public void toRead(LinkReadAndWritePacket r) {
		this.sendRoleName = r.readUTF ();
		this.emailTitle = r.readUTF ();
		this.content = r.readUTF ();
	}


}
