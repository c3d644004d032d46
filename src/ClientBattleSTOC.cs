/*
 * Reads the server message that starts a fight: fight key, fight type, level id and a blessing
 * flag, then logic stores the key on Player. For DATA fights, if any result or social window is
 * open, those windows are closed, the level id is recorded in the checkpoint list and the
 * upload-run window opens. Otherwise the upload manager starts the level directly, and a blessing
 * flag also schedules the gift control.
 */
using UnityEngine;
using System;
/// <summary>
/// 开始游戏倒计时
/// </summary>
public class ClientBattleSTOC : LinkReadAndWritePacket
{
	/// <summary>
	/// 战斗key
	/// </summary>
	public string fightKey;
	/// <summary>
	/// 战斗类型
	/// </summary>
	public  sbyte fighType;

    /// <summary>
    /// 关卡ID
    /// </summary>
    private int id;

    /// <summary>
    /// 是否是首次祝福
    /// </summary>
    private bool isBlessing;
	
	public ClientBattleSTOC(int code, byte[] readData) : base(code, readData)
	{}
	
	public override void process()
	{
		// Field order must match the server's encoding; reading out of order would shift every
		// later value.
		fightKey = readUTF();
		fighType=readByte();
        id = readInt();
        isBlessing = readBoolean();
		logic();
	}
	
	public void logic()
	{
        Player.FightKey = fightKey;
		if(fighType == (int)Global.GAME_TYPE.DATA){
			if (Window<LevelSucceedWnd>.Exist || Window<LevelFailureWnd>.Exist ||Window<UploadPrintXinWnd>.Exist ||Window<EmailTwoWnd>.Exist || 
                Window<NewFriendsWnd>.Exist || Window<SeePersonalWnd>.Exist || Window<RankingListWnd>.Exist)
			{
				Window<LevelSucceedWnd>.Instance.Close(true);
				Window<LevelFailureWnd>.Instance.Close(true);
				Window<UploadGameRunWnd>.Instance.Close(true);
                Window<UploadPrintXinWnd>.Instance.Close(true);
                Window<EmailTwoWnd>.Instance.Close(true);
                Window<NewFriendsWnd>.Instance.Close(true);
                Window<SeePersonalWnd>.Instance.Close(true);
                Window<RankingListWnd>.Instance.Close(true);
				// Checking Contains first keeps each level id in the list at most once.
				bool isHave = Player.PlayerCheckpointIDArr.Contains(id);
				if(!isHave)
				{
					Player.PlayerCheckpointIDArr.Add(id);
				}
                if (Window<SeePanelWnd>.Exist)
                {
                    Window<SeePanelWnd>.Instance.CloseAll();
                }
				Window<UploadGameRunWnd>.Instance.Open();
			}else{
				Player.GetGetUploadManager().StartGame(id);
			}

            if (isBlessing)
            {//如果祝福
                Window<GiftBagWnd>.Instance.ShowGiftControl(GiftBagWnd.getRandomTime(1, 30f, 25f, 2f));
            }
		}
        Log4NetUitl.unityLog("战斗表示" + fightKey + "战斗类型" + fighType, null);
	}
}
