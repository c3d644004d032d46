/*
 * Handles a generic result reply: it reads an int type, a flag and a signed result byte, logs the
 * type and result, then picks a message and a TeamManager call by type. The type values equal the
 * codes the request classes pass to their base, for example 2209 for ApplyJoinGangCTOS. In each
 * branch that tests typeNum, 1 means success.
 */
using System;

public class SuccessOrFailSTOC : LinkReadAndWritePacket
{
	private int type;
	private bool isSuccess;
	private sbyte typeNum;

	public SuccessOrFailSTOC (int code, byte[] readData) : base (code, readData)
	{
	}

	public override void process ()
	{
		type = readInt ();
		isSuccess = readBoolean ();
		typeNum = readByte ();
		logic ();

	}

	private void logic ()
	{
		Log4NetUitl.unityLog (String.Format ("Type:{0},typeNum:{1}", type, typeNum));
		// This is the fallback message. A type with no case below shows nothing, because the
		// switch has no default.
		string str = "失败";
		switch (type) {
		case 2209:
			str = "申请失败";
			// Unlisted typeNum values keep the type's generic failure text. Some values share a
			// text; for example, 6 and 7 both report the member cap.
			switch (typeNum) {
			case 1:
				str = "申请成功";
				break;
			case 2:
				str = "社团不存在";
				break;
			case 3:
				str = "退出的时间距离今天小于5天！";
				break;
			case 4:
				str = "社团不存在";
				break;
			case 5:
				str = "没有达到社团申请条件";
				break;
			case 6:
				str = "社团人数到达上限";
				break;
			case 7:
				str = "社团人数到达上限";
				break;
			}
			Window<MessageBoxWnd>.Instance.Show (str, MessageBoxWnd.Style.OK);
			break;
		case 2203:
			str = "社团设置进入等级失败";
			switch (typeNum) {
			case 1:
				str = "社团设置进入等级成功";
				break;
			case 2:
				str = "要设置的等级不合法";
				break;
			case 3:
				str = "社团不存在";
				break;
			}
			Window<MessageBoxWnd>.Instance.Show (str, MessageBoxWnd.Style.OK);
			// The result is passed as a bool, so any typeNum other than 1 counts as failure. For
			// example, typeNum 2 shows the invalid-level text and calls ChangeSetting(false).
			Singleton<TeamManager>.Instance.ChangeSetting (typeNum == 1);
			break;
		case 2205:
			str = "设置团长失败";
			switch (typeNum) {
			case 1:
				str = "设置团长成功";
				break;
			case 2:
				str = "社团不存在";
				break;
			case 4:
				str = "社团不存在";
				break;
			}
			Window<MessageBoxWnd>.Instance.Show (str, MessageBoxWnd.Style.OK);
			Singleton<TeamManager>.Instance.SetFounder (typeNum == 1);
			break;
		
		case 2213:
			str = "开除成员失败";
			switch (typeNum) {
			case 1:
				str = "开除成员成功";
				break;
			case 2:
				str = "社团不存在";
				break;
			case 3:
				str = "社团不存在";
				break;
			}
			Window<MessageBoxWnd>.Instance.Show (str, MessageBoxWnd.Style.OK);
			Singleton<TeamManager>.Instance.KaiChu (typeNum == 1);
			break;
		case 2215:
			str = "退出社团失败";
			switch (typeNum) {
			case 1:
				str = "退出社团成功";
				break;
			case 2:
				str = "社团不存在";
				break;
			case 3:
				str = "你是团长不能退出";
				break;
			case 4:
				str = "社团不存在";
				break;
			}
			Window<MessageBoxWnd>.Instance.Show (str, MessageBoxWnd.Style.OK);
			Singleton<TeamManager>.Instance.TuiChu (typeNum == 1);
			break;
		case 2217:
			// Success skips the message box and only calls SetText, with 2 here and 1 in the
			// rename case.
			if (typeNum == 1) {
				Singleton<TeamManager>.Instance.SetText (2);
			} else {
				str = "修改社团公告失败";
				switch (typeNum) {
				case 2:
					str = "公告内容不合法";
					break;
				case 4:
					str = "社团不存在";
					break;
				}
				Window<MessageBoxWnd>.Instance.Show (str, MessageBoxWnd.Style.OK);
			}
			break;
		case 2219:
			if (typeNum == 1) {
				Singleton<TeamManager>.Instance.SetText (1);
			} else {
				str = "修改社团名字失败";
				switch (typeNum) {
				case 4:
					str = "要修改的名字已经被其他社团占用";
					break;
				}
				// This failure path uses ShowType rather than Show.
				Window<MessageBoxWnd>.Instance.ShowType (str, MessageBoxWnd.Style.OK);
			}
			break;
		case 2221:
			if (typeNum == 1) {				
				// Success clears TeamManager through Clear; failures 2 and 4 share one text.
				Singleton<TeamManager>.Instance.Clear ();
			} else {
				str = "解散失败";
				switch (typeNum) {
				case 2:
				case 4:
					str = "社团不存在";
					break;
				case 3:
					str = "社团id不一致";
					break;
				}
				Window<MessageBoxWnd>.Instance.Show (str, MessageBoxWnd.Style.OK);
			}
			break;
		case 2223:
			// The raw typeNum goes to HelpMember, with no message box.
			Singleton<TeamManager>.Instance.HelpMember (typeNum);
			break;
		case 2225:
			// Code 2225 is matched but takes no action.
			break;
		}
	}
}
