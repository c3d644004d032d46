/*
 * Runs the pause window. On open, Init looks up the two buttons and hides the GiftBagWnd countdown
 * and tip container if that window exists, and InitClick wires the buttons. Resume sets
 * Time.timeScale back to 1, restarts the upload timer in PaperLetter battles, and either shows the
 * gift-bag elements again or switches the audio manager to type 1. Home sets timeScale to 1,
 * closes the gift-bag window and this window, then opens the mail or print window for PaperLetter
 * battles and GameStartWnd otherwise, with audio type 0.
 */
using UnityEngine;

public class GameStopWnd : Window<GameStopWnd>
{
    // 背景音乐的开关
    public static bool isBackVol = false;
    // 音效的开关
    public static bool isClickVol = false;
    // 游戏开始按钮
    private GameObject mGoGameBtn;
    // 返回主界面游戏按钮
    private GameObject mHomeGameBtn;
    private string url = string.Empty;
    public override string PrefabName { get { return "GameStopWnd"; } }
    protected override bool OnOpen()
    {
        Init();
        InitClick();
        return base.OnOpen();
    }

    /// <summary>
    /// 初始化窗口
    /// </summary>
    private void Init()
    {
        url = Player.Ip;
        mGoGameBtn = Control("GoGameBtn");
        mHomeGameBtn = Control("HomeGameBtn");
        
        Log4NetUitl.unityLog("初始化窗口！", null);
        // The countdown and tips are hidden only while this window is up; GoGameBtnClick shows
        // them again, and HomeGameBtnClick closes the whole gift-bag window.
        if (Window<GiftBagWnd>.Exist)
        {
            Window<GiftBagWnd>.Instance.mHapplyTimeing.SetActive(false);
            Window<GiftBagWnd>.Instance.tipParent.gameObject.SetActive(false);
        }
        
    }
    /// <summary>
    /// 初始化按钮点击事件
    /// </summary>
    private void InitClick()
    {
        UIEventListener.Get(mGoGameBtn).onClick = GoGameBtnClick;
        UIEventListener.Get(mHomeGameBtn).onClick = HomeGameBtnClick;
    }

    /// <summary>
    /// 播放或关闭音乐
    /// </summary>
    /// <param name="go"></param>
    private void ClickMusicSpriteClick(GameObject go)
    {
    }
    


    /// <summary>
    /// 开始游戏
    /// </summary>
    /// <param name="go"></param>
    private void GoGameBtnClick(GameObject go)
    {
        if (Player.Battletype == (byte)InstanceType.PaperLetter)
        {
            // The upload timer lives on the slider of UploadGameRunWnd; setting Start lets it run
            // again after the pause.
            UploadGameTime tempTime = UploadGameRunWnd.SlidetTime.gameObject.GetComponent<UploadGameTime>();
            if (tempTime != null)
            {
                tempTime.Start = true;
            }
        }
        // Time.timeScale is set back to 1 on both exits, so time-scaled updates run normally again
        // whichever button is pressed.
        Time.timeScale = 1.0f;
        Close();
        Log4NetUitl.unityLog("开始游戏！", null);

        // The audio switch only happens when no gift-bag window exists; otherwise only its hidden
        // parts are shown again.
        if (Window<GiftBagWnd>.Exist)
        {
            Window<GiftBagWnd>.Instance.mHapplyTimeing.SetActive(true);
            Window<GiftBagWnd>.Instance.tipParent.gameObject.SetActive(true);
        }
        else
        {
            AudioSourceManager.isChange = true;
            AudioSourceManager.type = 1;
        }
    }


    /// <summary>
    /// 退出游戏
    /// </summary>
    /// <param name="go"></param>
    private void HomeGameBtnClick(GameObject go)
    {
        Time.timeScale = 1.0f;
        if (Window<GiftBagWnd>.Exist)
        {
            Window<GiftBagWnd>.Instance.Close();
        }
       
        Close();

        // PaperLetter battles return early, so GameStartWnd is not opened and the home log line is
        // not written on that path.
        if (Player.Battletype == (byte)InstanceType.PaperLetter)
        {
            Window<UploadGameRunWnd>.Instance.Close();
            AudioSourceManager.isChange = true;
            AudioSourceManager.type = 0;

            // Entrystatus picks the screen to return to: Mail goes to EmailTwoWnd, any other value
            // goes to UploadPrintXinWnd.
            if (Player.Entrystatus == (byte)EntryType.Mail)
            {
                Window<EmailTwoWnd>.Instance.Open();
            }
            else
            {
                Window<UploadPrintXinWnd>.Instance.Open();
            }
            return;
        }
        Window<GameStartWnd>.Instance.Open();
        Log4NetUitl.unityLog("回到主界面！", null);
        AudioSourceManager.isChange = true;
        AudioSourceManager.type = 0;
    }
}
