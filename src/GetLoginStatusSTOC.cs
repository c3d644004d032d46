/*
 * Reads one status byte and acts on it. Value 0 marks the game as running, 1 shows a message box
 * and quits the application on OK, and 2 sends a fresh LoginCTOS.
 */
using UnityEngine;
using Assets.Script.IO.Event;

public class GetLoginStatusSTOC : LinkReadAndWritePacket
{
	private sbyte loginType;
	
	public GetLoginStatusSTOC (int code, byte[] readData) : base(code, readData) { }
	
	public override void process ()
	{
		loginType = readByte();
		logic();
	}
	
	private void logic ()
	{
		switch(loginType)
		{
		case 0:
			Global.GameState = (int)GameState.GAME_ING;
			break;
		case 1:
			Window<MessageBoxWnd>.Instance.Show("您的账号在其他设备登录");
			Window<MessageBoxWnd>.Instance.OnClickedOk = delegate(GameObject go) {
				Application.Quit();
			};
			break;
		case 2:
			string[] netInof;
			
			// On Android a message box is shown first and the strings come from U.GetAP; other
			// platforms use U.GetPlatform.
			if(Global.PlatformType == (int)PlatformType.Android){
				Window<MessageBoxWnd>.Instance.Show("重新登录", MessageBoxWnd.StyleExt.Alpha);
				netInof = U.GetAP();
			}else{
				netInof = U.GetPlatform();
			}
			// Only the first two array entries are passed to LoginCTOS, which is written straight
			// to Global.LOGIN_SERVER_URL.
			LoginCTOS packet=new LoginCTOS(netInof[0],netInof[1],Global.PlatformType);
			LinkWriteOnlyPacket.writePacket(Global.LOGIN_SERVER_URL,packet.getWriteData());
			break;
		default:
			break;
		}
	}
}
