/*
 * Reads a type byte and a UTF text. When Global.IsOpenSocket is set, the packet queues itself on
 * Player; otherwise socketProcess handles it at once.
 */
using UnityEngine;
using Assets.Script.Common;

public class SystemNoticeSTOC : LinkReadAndWritePacket
{
	private sbyte type;
	private string content;
	
	public SystemNoticeSTOC (int code, byte[] readData) : base(code, readData) { }
	
	public override void process ()
	{
		type = readByte();
		content = readUTF();
		logic();
	}
	
	public void logic ()
	{
		if(Global.IsOpenSocket)
			Player.addLinkReadAndWrite(this);
		else
			socketProcess();
	}
	
	public override void socketProcess ()
	{
		// Type 1 shows an OK box, except for one fixed text that is only logged. Type 2 uses
		// Style.NONE with Alpha, type 3 uses plain Show, and any other type shows nothing.
		switch(type)
		{
		case 1:
			if(content != "好友申请已发出")
				Window<MessageBoxWnd>.Instance.ShowType(content, MessageBoxWnd.Style.OK, MessageBoxWnd.StyleExt.Solid, false);
			else
				Log4NetUitl.unityLog(content, null);
			break;
		case 2:
			Window<MessageBoxWnd>.Instance.ShowType(content, MessageBoxWnd.Style.NONE, MessageBoxWnd.StyleExt.Alpha, false);
			break;
		case 3:
			Window<MessageBoxWnd>.Instance.Show(content, MessageBoxWnd.StyleExt.Alpha);
			break;
		}
		// For every type, the text is added to an open LadderWnd, an open LoadingWnd is closed,
		// and any CWWWTest loading indicator is removed.
		if(Window<LadderWnd>.Exist)
			Window<LadderWnd>.Instance.contents.Add(content);
		if(Window<LoadingWnd>.Exist)
			Window<LoadingWnd>.Instance.Close(true);
		if(AssetBundleLoger.Uwwwloadobj != null)
		{
			CWWWTest loader = AssetBundleLoger.Uwwwloadobj.GetComponent<CWWWTest>();
			loader.removeloading();
		}
		base.socketProcess();
	}
}
