/*
 * Runs the screen shown after a failed level. Opening it switches the background audio to type 4,
 * closes any GiftBagWnd, sends a reward request, localizes the banner sprite and wires four
 * buttons. Retry deducts 100 from Player.Gode only if UseMoney last reported success. Home and
 * restart clear Player.PlayerCheckpointIDArr before leaving. Barrage opens SettingBarrageUI unless
 * isSuc is set.
 */
using UnityEngine;
using LitJson;
using log4net;

public class LevelFailureWnd : Window<LevelFailureWnd>
{
    UISprite mLevelFailureSprite;

    System.Timers.Timer t;

    /// <summary>
    /// Set from outside the class; once true, the barrage button only shows a message and no longer
    /// opens SettingBarrageUI.
    /// </summary>
    public bool isSuc = false;

    /// <summary>
    /// Written only by UseMoney; the retry handler reads whatever value it holds at click time to
    /// decide whether to charge and continue.
    /// </summary>
    private bool isUseSuccess = false;


    override public string PrefabName
    {
        get
        {
            return "LevelFailureWnd";
        }
    }

    protected override bool OnOpen()
    {
        Init();
        AudioSourceManager.isChange = true;
        AudioSourceManager.type = 4;
        if (Window<GiftBagWnd>.Exist)
        {
            Window<GiftBagWnd>.Instance.Close(true);
        }

        return base.OnOpen();
    }



    void Init()
    {
        GetAch();
        mLevelFailureSprite = Control("LevelFailureSprite").GetComponent<UISprite>();
        mLevelFailureSprite.spriteName = LocalizationUtil.GetLocalizationIMG(8, mLevelFailureSprite.spriteName);

        UIEventListener.Get(Control("ResetGameBtn", Control("BtnList"))).onClick = OnClikeReSetBtn;
        UIEventListener.Get(Control("HomeGameBtn", Control("BtnList"))).onClick = OnClikeHomeGameBtn;

        UIEventListener.Get(Control("SendBarr", Control("BtnList"))).onClick = OnOpenBarage;
        UIEventListener.Get(Control("ResetNewGamebtn", Control("BtnList"))).onClick = OnOpenResetNew;
        switch (Player.Battletype)
        {
            case 4: //比赛模式
                break;
            case 5: //第一次进入
                GameObject mOnCllickBar = Control("ResetGameBtn", Control("BtnList"));
                mOnCllickBar.SetActive(false);
                GameObject mHomeGameBtn = Control("HomeGameBtn", Control("BtnList"));
                // Only x changes, so the home button moves to x = 0 in its parent and keeps its
                // height and depth.
                mHomeGameBtn.transform.localPosition = new Vector3(0, mHomeGameBtn.transform.localPosition.y, mHomeGameBtn.transform.localPosition.z);
                break;
        }
    }

    void OnOpenResetNew(GameObject go)
    {
        Player.Currentss = 1;
        Player.PlayerCheckpointIDArr.Clear();
        Player.NewOpen = 1;
        U.GameRunWww();
    }

    void OnOpenBarage(GameObject go)
    {
        if (!isSuc)
        {
            Log4NetUitl.unityLog("弹幕", null);
            if (!Window<SettingBarrageUI>.Exist)
            {
                Window<SettingBarrageUI>.Instance.Open();
            }
        }
        else
        {
            Window<MessageBoxWnd>.Instance.Show("不能重复发送弹幕", MessageBoxWnd.StyleExt.Alpha);
        }
    }

    void OnClikeReSetBtn(GameObject go)
    {
        // The spend request goes out before the flag check, so it is sent even when the click ends
        // with the not-enough-coins message.
        ConsumeMoneyCTOS mConsumeMoneyCTOS = new ConsumeMoneyCTOS(1, 100);
        LinkWriteOnlyPacket.writePacket(Player.Ip, mConsumeMoneyCTOS.getWriteData());


        if (!isUseSuccess)
        {
            Window<MessageBoxWnd>.Instance.Show("金币不足", MessageBoxWnd.StyleExt.Alpha);
            return;
        }

        Player.Gode -= 100;

        // Without an UploadGameRunWnd instance the click stops after the deduction and this window
        // stays open.
        if (Window<UploadGameRunWnd>.Exist)
        {            
            U.GameRunEu();
            return;
        }
    }

    void OnClikeHomeGameBtn(GameObject go)
    {
        Player.Currentss = 2;
        Player.PlayerCheckpointIDArr.Clear();
        // With UploadGameRunWnd present, that window and this one are closed and UploadPrintXinWnd
        // opens; otherwise time scale goes back to 1 and GameStartWnd is shown while this window
        // is hidden, not closed.
        if (Window<UploadGameRunWnd>.Exist)
        {
            Window<UploadGameRunWnd>.Instance.Close(true);
            Window<UploadPrintXinWnd>.Instance.Open();
            AudioSourceManager.isChange = true;
            AudioSourceManager.type = 0;
            Close(true);

            return;
        }
        Time.timeScale = 1;
        Hide();
        Window<GameStartWnd>.Instance.Show();
        AudioSourceManager.isChange = true;
        AudioSourceManager.type = 0;
    }


    void GetAch()
    {
        GiveRewardCTOS mGiveRewardCTOS = new GiveRewardCTOS();
        LinkWriteOnlyPacket.writePacket(Player.Ip, mGiveRewardCTOS.getWriteData());
    }

    internal void UseMoney(bool isSuccess)
    {
        this.isUseSuccess = isSuccess;
    }
}
