/*
 * Handles the login reply: process reads the server list, the last-used server, the ids of servers
 * the user has used, and a temporary user id and key, in that fixed order, then calls logic. logic
 * stores the id and key on Player. When GameStartWnd is open it sends a login-procedure request at
 * once; otherwise it fills up to three server slots in GameLoginWnd and, outside server-selection
 * mode, stops at the first server whose state is 1.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LoginSTOC : LinkReadAndWritePacket 
{
	private int districtSize; //几个区服
	private int lastServerId;
	private int allUserServerId;

	/// <summary>
	/// Keyed by ServerId; Dictionary.Add throws if the reply lists the same id twice.
	/// </summary>
	private Dictionary<int, District_Struct>  allGSMStruct = new Dictionary<int, District_Struct>();
	/// <summary>
	/// Holds the ints that follow the district list, one for each count read into allUserServerId.
	/// </summary>
	private System.Collections.ArrayList  addUserServer = new System.Collections.ArrayList();
	public  long  userId;  //登录的临时userId；
	public  string pwdKey;   //登录的临时pwdKey
	
	public LoginSTOC (int code, byte[] readData)
		: base (code, readData)
	{
	}
	
	public override void process ()
	{
		// A count of 0 or below skips the loop.
		districtSize = readInt ();
		
		for (int i = 0; i < districtSize; i++) {
			District_Struct districtStruct = new District_Struct();
			districtStruct.ServerId = readInt();
			districtStruct.Ip = readUTF();
			districtStruct.Name = readUTF();
			districtStruct.State = readInt();
			districtStruct.GsPort = readInt();
			districtStruct.RsPort = readInt();
			// IconType is a single signed byte, not an int.
			districtStruct.IconType = readByte();
			
			allGSMStruct.Add(districtStruct.ServerId, districtStruct);
		}
		
		lastServerId = readInt();
		
		
		allUserServerId = readInt();
		
		for (int i = 0; i < allUserServerId; i++) {
			addUserServer.Add(readInt());
		}
		
		userId = readLong();
		pwdKey = readUTF();
		
		logic ();
	}
	
	public void logic(){
		//显示区域界面
		if(Window<GameLoginWnd>.Exist)
		{
			Window<GameLoginWnd>.Instance.SetData(true);
		}

		// Packets built from LinkWriteOnlyPacket after this line carry the new key in their
		// header, so this must come before the request below.
		Player.Pwdkey = pwdKey;
		Player.UserId = userId;

		// With the start window open, the server list is skipped and the login procedure is sent
		// straight to Player.Ip.
		if (Window<GameStartWnd>.Exist) {			
			LoginProcedureCTOS loginProcedureCTOS = new LoginProcedureCTOS (userId, pwdKey);
			LinkWriteOnlyPacket.writePacket (Player.Ip, loginProcedureCTOS.getWriteData ());
			return;
		}
        Window<GameLoginWnd>.Instance.OpenServerUI();
        bool IsSetItem = false;

        // Only ids 1, 2 and 3 have UI slots; any other id leaves IsSetItem unchanged and is
        // otherwise ignored.
        foreach (int serverId in allGSMStruct.Keys)
        {
            if(serverId == 1)
            {
                 IsSetItem = setLoginServerUIShow(Window<GameLoginWnd>.Instance.mLable_01,
                    ref Window<GameLoginWnd>.Instance.Gameurl, ref Window<GameLoginWnd>.Instance.Socketurl_1, allGSMStruct[serverId],
                    Window<GameLoginWnd>.Instance.mServerID_01, ref Window<GameLoginWnd>.Instance.mGame_Server_1);
            }
            else if(serverId == 2)
            {
                 IsSetItem = setLoginServerUIShow(Window<GameLoginWnd>.Instance.mLable_02,
                    ref Window<GameLoginWnd>.Instance.Gameurl2, ref Window<GameLoginWnd>.Instance.Socketurl_2, allGSMStruct[serverId],
                    Window<GameLoginWnd>.Instance.mServerID_02, ref Window<GameLoginWnd>.Instance.mGame_Server_2);
            }
            else if(serverId == 3)
            {
                 IsSetItem = setLoginServerUIShow(Window<GameLoginWnd>.Instance.mLable_03,
                    ref Window<GameLoginWnd>.Instance.Gameurl3, ref Window<GameLoginWnd>.Instance.Socketurl_3, allGSMStruct[serverId],
                    Window<GameLoginWnd>.Instance.mServerID_03, ref Window<GameLoginWnd>.Instance.mGame_Server_3);
            }
            // Outside selection mode setLoginServerUIShow has already chosen an available server,
            // so the remaining slots are not filled.
            if (!Global.IS_SELECT_SERVER && IsSetItem)
            {
				break;
            }
        }
        Window<GameLoginWnd>.Instance.userId = userId;
        Window<GameLoginWnd>.Instance.pwdkey = pwdKey;
    }


    public bool setLoginServerUIShow(UILabel label, ref string httpUrl, ref string socketUrl, District_Struct serverStruct, GameObject serverUI, ref int gameServer)
    {
        label.text = serverStruct.Name + "状态" + serverStruct.State;
        string gameUrl = "http://" + serverStruct.Ip + ":" + serverStruct.GsPort;
        Log4NetUitl.unityLog("url : " + gameUrl);
        httpUrl = gameUrl;
        socketUrl = serverStruct.Ip;
        Global.AreaUrl = gameUrl;
        Global.AreaSocketUrl = socketUrl;
        gameServer = serverStruct.ServerId;

        // The slot's object is shown only for state 1.
        serverUI.SetActive(serverStruct.State == 1);
        // In automatic mode a state-1 server is picked through GameLoginWnd.Mi, and true tells the
        // caller to stop.
        if (!Global.IS_SELECT_SERVER && serverStruct.State == 1)
        {
            Window<GameLoginWnd>.Instance.Mi(gameServer, httpUrl, socketUrl);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Points Player's HTTP URL, socket host and server id at the given server, building the URL
    /// the same way as above.
    /// </summary>
    public  void apendServerUrl (District_Struct serverStruct) {
        string gameUrl = "http://" + serverStruct.Ip + ":" + serverStruct.GsPort;
        Player.Ip = gameUrl;
        Player.SocketIP = serverStruct.Ip;
        Player.Gameserver = serverStruct.ServerId;
	}
}
