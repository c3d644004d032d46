/*
 * Drives the main lobby window: on open it looks up its widgets, wires click handlers, fills in
 * player name, currency, level and experience, and sends notice and reward requests to the server,
 * plus a head-data request when needed. Most buttons follow one pattern. SetDepth lifts the button
 * above a grey mask and stores the old depths in the widgets' names, then a callback hides this
 * window and opens the target window, and ReDepth restores the depths from those names. The isHide
 * flag, set after a child window opens, makes the next OnShow refresh level, reward and task
 * state. A lock mechanism greys out module buttons and swaps their click handler for a level tip,
 * keeping the original colors and handlers in static dictionaries so they can be restored.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Other windows are reached through Window&lt;T&gt;.Instance and Window&lt;T&gt;.Exist. This class
/// plugs into the same base through its PrefabName, OnOpen, OnShow and OnHide overrides.
/// </summary>
public class GameStartWnd : Window<GameStartWnd>
{
    #region 定义
    UITexture mHead;
    UILabel mName;

    GameObject mFuLiButton;
    GameObject mMatchButton;//对战

    GameObject mActButtonChild;//活动按钮    
    /// <summary>
    /// Tracks whether the welfare panel is expanded. FuLiButtonClick flips it and AchievementRed
    /// reads it. SetDepth and ReDepth test mzhankaiLabel's text instead, which is '收起' only while
    /// the panel is expanded.
    /// </summary>
    bool isFuLi = false;//默认活动不弹出

    GameObject mFightButton;//赛季赛

    UILabel mActButtonLabel;
    UILabel mMatButtonButtonLabel;
    UILabel mComButtonLabel;
    UILabel mTaskLabel;
    UILabel mPlotButtonLabel;//剧情Label
    public UILabel mHomemadeButtonLabel;//自制Label
    UILabel mMallLabel;//商城Label
    UILabel mRankingLabel;
    UILabel mSettingLabel;
    GameObject mComButton;
    GameObject mMatButton;
    GameObject mTaskButton;
    GameObject mDailyTaskRed;

    GameObject mPlotButton;
    GameObject mHomemadeButton;//自制按钮
    GameObject mMallButton;//商城按钮
    GameObject mRankingButton;
    GameObject mSettingButton;
    GameObject mEmailButton;
    GameObject mEmailButtonred;

    GameObject mFriendButton;
    GameObject mLadderButton;//天梯按钮

    GameObject mBagButton;//背包按钮
    GameObject mUploadButton;//上传按钮
    /// <summary>
    /// 玉石
    /// </summary>
    public GameObject mAddMoneySprite;
    /// <summary>
    /// 钻石
    /// </summary>
    public GameObject mAddGodSprite;
    GameObject mPlayerMoney;
    GameObject mPlayerGod;

    Animation mAnimation;

    public UISprite mMallLabelBG;//商城LabelBG

    public UISprite mUpload;//上传按钮背景
    public UILabel mUploadButtonLabel;//上传Label

    public UILabel mMainEmailLabel;//邮箱Label
    public UILabel mEmailButtonredLabel;//邮箱Labelred

    public UISprite mMainRankingLabelBG;//排名Label背景
    public UILabel mMainRankingLabel;//排名Label

    public UISprite mHomemadeButtonLabelBG;//自制背景

    public UISprite mHua;//画符号
    public UISprite mMainsTaskBGSprite;//任务背景    
    public UISprite mLadder;//天梯背景
    public UILabel mLadderButtonLabel;//天梯Label
    GameObject MainScript;

    GameObject mTextureBG_02;//主界面左上角背景按钮
    public GameObject mDepthBG;//灰色屏蔽层
    GameObject mHeadBack;//头像背景
    GameObject mFuLiBG;//子物体集合体

    /// <summary>
    /// 展开
    /// </summary>
    public UILabel mzhankaiLabel;

    /// <summary>
    /// 小福利
    /// </summary>
    UISprite mFuli;
    /// <summary>
    /// 成就按钮
    /// </summary>
    public GameObject mAchievementBtn;
    /// <summary>
    /// 等级框
    /// </summary>
    public UISprite mRankSprite;
    /// <summary>
    /// 经验值
    /// </summary>
    public UILabel mProgressBarLabel;
    /// <summary>
    /// 进度条
    /// </summary>
    public UISlider mProgressBar;
    /// <summary>
    /// 性别
    /// </summary>
    public UISprite mSexSprite;
    GameObject mAchievementRed;
    GameObject mFuLiRed;
    public bool IsAchievement;

    UILabel NewLevelLabel;//等级
    #region 新增
    GameObject mSkillButton;//社团
    GameObject mStartBG;
    GameObject _Talking;
    public GameObject mFirstButton;
    UISprite mFirst1;
    UISprite mFirst2;
    UISprite mFirst3;
    UISprite mFirst4;
    UISprite mFirst5;
    UISprite mFirst6;
    UISprite mFirst7;
    GameObject mShouJiBtn;//首冲按钮
    #endregion
    /// <summary>
    /// 游戏币
    /// </summary>
    UILabel mLeafLabel;
    /// <summary>
    /// 钻石
    /// </summary>
    UILabel mGodLabel;
    /// <summary>
    /// 玉石
    /// </summary>
    UILabel mMoneyLabel;

    /// <summary>
    /// Set true only after a button handler has opened a child window. OnShow uses it to decide
    /// whether to refresh and then clears it, so a show that no such click preceded skips the
    /// refresh.
    /// </summary>
    bool isHide;
    #endregion

    #region 继承方法
    public GameStartWnd()
    {
    }


    private string url = string.Empty;

    public override string PrefabName
    {
        get
        {
            return "GameStartWnd";
        }
    }

    /// <summary>
    /// If the 'zhuce' guide flag is set, the window hands over to YinDaoWnd at step 15 and closes
    /// itself, returning before any widget setup or GetAch. Otherwise the 'mainAnim' flag may open
    /// OpenLevelWnd first.
    /// </summary>
    protected override bool OnOpen()
    {
        try
        {
            if (Singleton<GuideManager>.Instance.getGuide("zhuce"))
            {
                Window<YinDaoWnd>.Instance.ChangeStep(15);
                this.Close(true);
                return base.OnOpen();
            }
            else
            {
                if (Singleton<GuideManager>.Instance.getGuide("mainAnim"))
                {
                    Window<OpenLevelWnd>.Instance.Open();
                    Window<OpenLevelWnd>.Instance.OpenMain();
                }
            }
            // Init must run first because BtnClickInit, updateNow, LoadImgID, ShowRankIntegral and
            // initModel all read the fields it fills.
            Init();
            BtnClickInit();
            updateNow();
            LoadImgID();
            ShowRankIntegral();
            initModel();
            RefreshOpenModelList();

            // Asks the server for notice data each time the window gets past the guide check.
            GetNoticeCTOS mGetNoticeCTOS = new GetNoticeCTOS();
            LinkWriteOnlyPacket.writePacket(Player.Ip, mGetNoticeCTOS.getWriteData());

            TalkingDataHelper.Instance.SetTalkingData();
        }
        catch (Exception ex)
        {
            // An exception is only logged by its message, so the steps after the failing one are
            // skipped for this open. GetAch below still runs.
            Log4NetUitl.unityLogError("GameStartWnd OpenEvent Error is " + ex.Message);

        }
        GetAch();
        return base.OnOpen();
    }

    private void Init()
    {
        getSpr();
        mFirstButton = Control("FirstButton");
        mStartBG = Control("StartBG");
        mSkillButton = Control("SkillButton");
        mFuLiRed = Control("FuLiRed");
        mAchievementRed = Control("AchievementRed");
        mRankSprite = Control("RankSprite").GetComponent<UISprite>();
        mProgressBarLabel = Control("ProgressBarLabel").GetComponent<UILabel>();
        mProgressBar = Control("ProgressBar").GetComponent<UISlider>();
        mSexSprite = Control("SexSprite").GetComponent<UISprite>();
        mAchievementBtn = Control("AchievementBtn");
        mzhankaiLabel = Control("zhankaiLabel").GetComponent<UILabel>();
        mMallLabel = Control("MainsMallLabel").GetComponent<UILabel>();
        mMallLabelBG = Control("MallButtonSprite").GetComponent<UISprite>();
        mUploadButtonLabel = Control("UploadButtonLabel").GetComponent<UILabel>();
        mUpload = Control("Upload").GetComponent<UISprite>();
        mEmailButtonredLabel = Control("EmailButtonredLabel").GetComponent<UILabel>();
        mMainEmailLabel = Control("MainEmailLabel").GetComponent<UILabel>();
        mMainRankingLabel = Control("MainRankingLabel").GetComponent<UILabel>();
        mMainRankingLabelBG = Control("MainRankingLabelBG").GetComponent<UISprite>();
        mHomemadeButtonLabelBG = Control("HomemadeButtonLabelBG").GetComponent<UISprite>();
        mHua = Control("Hua").GetComponent<UISprite>();
        mMainsTaskBGSprite = Control("MainsTaskBGSprite").GetComponent<UISprite>();
        mLadderButtonLabel = Control("LadderButtonLabel").GetComponent<UILabel>();
        mLadder = Control("Ladder").GetComponent<UISprite>();

        mHeadBack = Control("HeadBack");
        mFuLiBG = Control("FuLiBG");
        mFuli = Control("FuLi").GetComponent<UISprite>();
        mDepthBG = Control("DepthBG");
        mAddGodSprite = Control("AddGodSprite");
        mAddMoneySprite = Control("AddMoneySprite");
        mAnimation = Control("FuliAnimation").GetComponent<Animation>();
        mHead = Control("Head").GetComponent<UITexture>();
        mName = Control("PlayerName").GetComponent<UILabel>();

        mFuLiButton = Control("FuLiButton");
        mActButtonChild = Control("ActButtonChild");

        mFriendButton = Control("FriendButton");

        mComButton = Control("ComButton");
        mMatButton = Control("MatButton");
        mTaskButton = Control("TaskButton");
        mDailyTaskRed = Control("DailyTaskRed");
        mUploadButton = Control("UploadButton");//上传按钮
        mPlotButton = Control("PlotButton");
        mHomemadeButton = Control("HomemadeButton");//自制按钮
        mMallButton = Control("MallButton");//商城按钮
        mRankingButton = Control("RankingButton");
        mEmailButton = Control("EmailButton");
        mEmailButtonred = Control("EmailButtonred");
        mLadderButton = Control("LadderButton");//天梯按钮
        mBagButton = Control("BagButton");

        mTextureBG_02 = Control("TextureBG_02");

        mLeafLabel = Control("LeafLabel").GetComponent<UILabel>();
        mGodLabel = Control("GodLabel").GetComponent<UILabel>();
        mMoneyLabel = Control("MoneyLabel").GetComponent<UILabel>();

        // Looked up by the same control names as mAddMoneySprite and mAddGodSprite above.
        mPlayerMoney = Control("AddMoneySprite");
        mPlayerGod = Control("AddGodSprite");

        mShouJiBtn = Control("ShouJiBtn");
        mTaskLabel = Control("MainsTaskLabel").GetComponent<UILabel>();

        mHomemadeButtonLabel = Control("HomemadeButtonLabels").GetComponent<UILabel>();
        // Schedules ShowStart under the key 'ShowStart' with a 0.5 delay, which hides the start
        // cover.
        DelayDo.DelayDoWithTime("ShowStart", ShowStart, 0.5f);

        NewLevelLabel = Control("NewLevelLabel").GetComponent<UILabel>();
        // GameObject.Find returns null when no object has that name. The GetComponent call below
        // then throws, and OnOpen's catch logs it.
        MainScript = GameObject.Find("MainScript");
        // This adds a HeartMessage component to the found MainScript object if it has none yet.
        if (MainScript.GetComponent<HeartMessage>() == null)
            MainScript.AddComponent<HeartMessage>();
        ORFirst();
    }
    /// <summary>
    /// A Player.FirstCharge of 2 hides the first-charge button and clears its handler. Any other
    /// value shows the button and wires mFirstButtonClick.
    /// </summary>
    private void ORFirst()
    {
        if (Player.FirstCharge == 2)
        {
            mFirstButton.SetActive(false);
            UIEventListener.Get(mFirstButton).onClick = null;
        }
        else
        {
            mFirstButton.SetActive(true);
            UIEventListener.Get(mFirstButton).onClick = mFirstButtonClick;
        }
    }
    private void mFirstButtonClick(GameObject go)
    {
        // The Exist check stops a repeated click from opening FirstChargeWnd again while one is
        // already up.
        if (!Window<FirstChargeWnd>.Exist)
            Window<FirstChargeWnd>.Instance.Open();
    }

    private void ShowStart()
    {
        mStartBG.SetActive(false);
    }


    /// <summary>
    /// Always sets the head texture from U.getPlayerIcon. It asks the server for head data only
    /// when Player.VoiceArrays is null or empty.
    /// </summary>
    void LoadImgID()
    {
        mHead.mainTexture = U.getPlayerIcon();
        if (Player.VoiceArrays == null || Player.VoiceArrays.Length <= 0)
        {
            GetHeadDataCTOS mGetHeadDataCTOS = new GetHeadDataCTOS();
            LinkWriteOnlyPacket.writePacket(Player.Ip, mGetHeadDataCTOS.getWriteData(), true);
        }
    }
    /// <summary>
    /// 显示玩家等级信息
    /// </summary>
    public void ShowRankIntegral()
    {
        // Rank IDs 10 to 13 take a localized image whose index is 22 minus the ID (10 gives 12, 13
        // gives 9), passing the current sprite name. Every other ID uses the rank's Material as
        // the sprite name.
        switch (GradeManager.Instance.Rank.ID)
        {
            case 10:
                mRankSprite.spriteName = LocalizationUtil.GetLocalizationIMG(12, mRankSprite.spriteName);
                break;
            case 11:
                mRankSprite.spriteName = LocalizationUtil.GetLocalizationIMG(11, mRankSprite.spriteName);
                break;
            case 12:
                mRankSprite.spriteName = LocalizationUtil.GetLocalizationIMG(10, mRankSprite.spriteName);
                break;
            case 13:
                mRankSprite.spriteName = LocalizationUtil.GetLocalizationIMG(9, mRankSprite.spriteName);
                break;
            default:
                mRankSprite.spriteName = GradeManager.Instance.Rank.Material;
                break;
        }
        // Player.Level is overwritten with the rank ID. The number shown in NewLevelLabel comes
        // from Player.NewLevel instead.
        Player.Level = GradeManager.Instance.Rank.ID;
        NewLevelLabel.text = Player.NewLevel.ToString();
        // Experience is read as float so the ratio keeps its fraction. For example, 30 of 120
        // shows '30/120' and sets the slider to 0.25. A needed amount of 0 gives float Infinity or
        // NaN, not an exception.
        float nowEXP = Player.NewExp;
        float needEXP = LevelManager.Instance.GetItem(Player.NewLevel).Exp;
        mProgressBarLabel.text = string.Format("{0}/{1}", nowEXP, needEXP);
        mProgressBar.value = (nowEXP / needEXP);
        // A Player.Header of 1 picks 'haoyou_10' for the sex icon, and any other value picks
        // 'haoyou_09'.
        if (Player.Header == 1)
        {
            mSexSprite.spriteName = "haoyou_10";
        }
        else
        {
            mSexSprite.spriteName = "haoyou_09";
        }
    }

    /// <summary>
    /// 获取好友头像
    /// </summary>
    public void http_Head()
    {
        // Reloads just the head texture, the same step LoadImgID starts with, without sending any
        // request.
        mHead.mainTexture = U.getPlayerIcon();
    }

    /// <summary>
    /// 显示新邮件
    /// </summary>
    public void Emailreddot()
    {
        // Mirrors Player.EmailRedDot onto the red dot, so the flag must be set before this is
        // called.
        mEmailButtonred.SetActive(Player.EmailRedDot);
    }
    /// <summary>
    /// 按钮事件初始化
    /// </summary>
    private void BtnClickInit()
    {
        // Assigning onClick replaces any handler set before, so each button ends with exactly the
        // handler given here.
        UIEventListener.Get(mAchievementBtn).onClick = AchievementClick;
        UIEventListener.Get(mUploadButton).onClick = UpClick;
        UIEventListener.Get(mFuLiButton).onClick = FuLiButtonClick;

        UIEventListener.Get(mComButton).onClick = ComButtonClick;
        UIEventListener.Get(mMatButton).onClick = MatButtonClick;
        UIEventListener.Get(mTaskButton).onClick = TaskButtonClick;
        UIEventListener.Get(mPlotButton).onClick = PlotButtonClick;//剧情按钮
        UIEventListener.Get(mHomemadeButton).onClick = HomemadeButtonClick;//自制按钮
        UIEventListener.Get(mMallButton).onClick = MallButtonClick;//商城按钮
        UIEventListener.Get(mRankingButton).onClick = RankingButtonClick;
        UIEventListener.Get(mFriendButton).onClick = FriendButtonClick;
        UIEventListener.Get(mEmailButton).onClick = EmailButtonClick;
        UIEventListener.Get(mLadderButton).onClick = LadderButtonClick;//天梯按钮
        UIEventListener.Get(mTextureBG_02).onClick = TextureBG_02_Click;//主界面左上角背景按钮
        UIEventListener.Get(mBagButton).onClick = BagBtuuonClick;//背包按钮
        UIEventListener.Get(mSkillButton).onClick = SkillButtonClick;//社团按钮
        UIEventListener.Get(mPlayerMoney).onClick = PlayerMoney_Click;//玉石
        UIEventListener.Get(mPlayerGod).onClick = PlayerGod_Click;//钻石
        UIEventListener.Get(mAddGodSprite).onClick = AddGodSprite_Click;
        UIEventListener.Get(mAddMoneySprite).onClick = AddMoneySprite_Click;
        UIEventListener.Get(mShouJiBtn).onClick = ShouJiBtnClick;//首冲按钮
    }

    /// <summary>
    /// Hides this window, reopens the shop, then calls its YeZiBtnClick with a null sender. The
    /// second Exist check skips that call if no shop window exists after Open.
    /// </summary>
    private void ShouJiBtnClick(GameObject go)
    {
        isHide = false;
        Hide();
        Window<ShoppingWnd>.Instance.Close(true);
        if (!Window<ShoppingWnd>.Exist)
        {
            Window<ShoppingWnd>.Instance.Open();
        }
        if (Window<ShoppingWnd>.Exist)
            Window<ShoppingWnd>.Instance.YeZiBtnClick(null);
        isHide = true;
    }
    /// <summary>
    /// 玉玺按钮点击
    /// </summary>
    /// <param name="go"></param>
    private void AddMoneySprite_Click(GameObject go)
    {
        if (!Window<ExchangeWnd>.Exist)
            Window<ExchangeWnd>.Instance.Open();
    }
    /// <summary>
    /// 钻石按钮点击
    /// </summary>
    /// <param name="go"></param>
    private void AddGodSprite_Click(GameObject go)
    {
        isHide = false;
        Hide();
        Window<ShoppingWnd>.Instance.Close(true);
        if (!Window<ShoppingWnd>.Exist)
        {
            Window<ShoppingWnd>.Instance.Open();
        }
        if (Window<ShoppingWnd>.Exist)
            Window<ShoppingWnd>.Instance.ZuanShiBtnClick(Window<ShoppingWnd>.Instance.mZuanShiBtn.gameObject);
        isHide = true;
    }

    /// <summary>
    /// Unlike AddMoneySprite_Click, this closes any ExchangeWnd first, so the Exist check that
    /// follows opens it again.
    /// </summary>
    private void PlayerMoney_Click(GameObject go)
    {
        Log4NetUitl.unityLog("钻石兑换");
        Log4NetUitl.unityLog("钻石兑换");
        Window<ExchangeWnd>.Instance.Close(true);
        if (!Window<ExchangeWnd>.Exist)
            Window<ExchangeWnd>.Instance.Open();
    }

    private void PlayerGod_Click(GameObject go)
    {
        // Only writes a log line; no window is opened.
        Log4NetUitl.unityLog("跳转商城");
    }
    /// <summary>
    /// 上传自制点击事件
    /// </summary>
    /// <param name="go"></param>
    private void UpClick(GameObject go)
    {
        // Lifts the upload button, its background and its label over the mask, and hands
        // ShowUpClick to SetDepth as the callback.
        SetDepth(go, mUpload, mUploadButtonLabel, ShowUpClick);
    }
    /// <summary>
    /// 上传按钮
    /// </summary>
    private void ShowUpClick()
    {
        isHide = false;
        Hide();
        Window<UploadRecordWnd>.Instance.Close(true);
        if (!Window<UploadRecordWnd>.Exist)
        {
            Window<UploadRecordWnd>.Instance.Open();
            ReDepth(mUploadButton, mUpload, mUploadButtonLabel);
        }
        isHide = true;
    }
    /// <summary>
    /// 左上角人物头像点击事件
    /// </summary>
    /// <param name="go"></param>
    private void TextureBG_02_Click(GameObject go)
    {
        isHide = false;
        Hide();
        Window<UserinformationWnd>.Instance.Close(true);
        if (!Window<UserinformationWnd>.Exist)
        {
            Window<UserinformationWnd>.Instance.Open();
        }
        isHide = true;
    }
    /// <summary>
    /// 成就按钮
    /// </summary>
    /// <param name="go"></param>
    private void AchievementClick(GameObject go)
    {
        isHide = false;
        Hide();
        Window<AchievementWnd>.Instance.Close(true);
        if (!Window<AchievementWnd>.Exist)
        {
            Window<AchievementWnd>.Instance.Open();
        }
        isHide = true;
    }
    /// <summary>
    /// 邮箱按钮点击事件
    /// </summary>
    /// <param name="go"></param>
    private void EmailButtonClick(GameObject go)
    {
        // The email label's depth is saved in its name before SetDepth and raised to 22 after it.
        // ShowEmail parses that name back, so the two must run as a pair or int.Parse meets a
        // non-number. SetDepth lifts the red-dot sprite and its label here, not a background of
        // the mail button.
        mMainEmailLabel.name=mMainEmailLabel.depth.ToString();//简化传递参数
        SetDepth(go, mEmailButtonred.GetComponent<UISprite>(), mEmailButtonredLabel, ShowEmail);
        mMainEmailLabel.depth = 22;
    }
    /// <summary>
    /// 邮箱按钮
    /// </summary>
    public void ShowEmail()
    {
        isHide = false;
        Hide();
        Window<EmailWnd>.Instance.Close(true);
        if (!Window<EmailWnd>.Exist)
        {
            Window<EmailWnd>.Instance.Open();
            mMainEmailLabel.depth =int.Parse(mMainEmailLabel.name);
            ReDepth(mEmailButton, mEmailButtonred.GetComponent<UISprite>(), mEmailButtonredLabel);
        }
        isHide = true;
    }
    /// <summary>
    /// 左上角设置按钮点击
    /// </summary>
    /// <param name="go"></param>
    private void SettingButtonClick(GameObject go)
    {
    }
    /// <summary>
    /// 右上角福利展开收起
    /// </summary>
    /// <param name="go"></param>
    private void FuLiButtonClick(GameObject go)
    {
        if (!isFuLi)
        {
            mzhankaiLabel.text = "收起";
            mFuli.spriteName = "zhujiemian_01";
            mAnimation.Play("FuliPanel1");
            mFuLiRed.SetActive(false);
            isFuLi = true;
        }
        else
        {
            mzhankaiLabel.text = "展开";
            mFuli.spriteName = "zhujiemian_02";

            mAnimation.Play("FuliPanel2");
            isFuLi = false;
            if (IsAchievement)
            {
                mFuLiRed.SetActive(true);
            }
        }
    }
    /// <summary>
    /// 排行榜界面
    /// </summary>
    /// <param name="go"></param>
    private void RankingButtonClick(GameObject go)
    {
        SetDepth(go, mMainRankingLabelBG, mMainRankingLabel, ShowRank);
    }
    /// <summary>
    /// Unlike the other callbacks, this restores depths before trying to open, so the button comes
    /// back down even when RankingListWnd is not opened.
    /// </summary>
    private void ShowRank()
    {
        ReDepth(mRankingButton, mMainRankingLabelBG, mMainRankingLabel);
        isHide = false;
        Hide();
        Window<RankingListWnd>.Instance.Close(true);
        if (!Window<RankingListWnd>.Exist)
        {
            Window<RankingListWnd>.Instance.Open();
        }
        isHide = true;
    }
    /// <summary>
    /// 商城按钮
    /// </summary>
    /// <param name="go"></param>
    private void MallButtonClick(GameObject go)
    {
        SetDepth(go, mMallLabelBG, mMallLabel, ShoppingShow);
    }
    /// <summary>
    /// 商城按钮
    /// </summary>
    private void ShoppingShow()
    {
        isHide = false;
        Hide();
        Window<ShoppingWnd>.Instance.Close(true);
        if (!Window<ShoppingWnd>.Exist)
        {
            Window<ShoppingWnd>.Instance.Open();
            ReDepth(mMallButton, mMallLabelBG, mMallLabel);
        }
        isHide = true;
        Log4NetUitl.unityLog("商城");
    }

    /// <summary>
    /// 左下角推荐按钮
    /// </summary>
    /// <param name="go"></param>
    private void HomemadeButtonClick(GameObject go)
    {
        // mHua keeps its depth in its name the same way the email label does. It is raised to 24,
        // one above the 23 that SetDepth gives the label.
        mHua.name = mHua.depth.ToString();//简化传递参数
        SetDepth(go, mHomemadeButtonLabelBG, mHomemadeButtonLabel, ShowHomemade);
        mHua.depth = 24;
    }
    /// <summary>
    /// 左下角推荐按钮
    /// </summary>
    private void ShowHomemade()
    {
        isHide = false;
        Hide();
        Window<UploadPrintXinWnd>.Instance.Close(true);
        if (!Window<UploadPrintXinWnd>.Exist)
        {
            Window<UploadPrintXinWnd>.Instance.Open();
            ReDepth(mHomemadeButton, mHomemadeButtonLabelBG, mHomemadeButtonLabel);
            mHua.depth = int.Parse(mHua.name);
            mHua.name = "Hua";
        }
        isHide = true;
        Log4NetUitl.unityLog("商城");
    }

    /// <summary>
    /// 主界面剧情按钮
    /// </summary>
    /// <param name="go"></param>
    private void PlotButtonClick(GameObject go)
    {
        // Sends a GetOpenRechargeCTOS built with 1 through writeSocketPacket, which takes no
        // address argument, instead of opening a window here.
        GetOpenRechargeCTOS ct = new GetOpenRechargeCTOS(1);
        LinkWriteOnlyPacket.writeSocketPacket(ct.getWriteData());
    }

    /// <summary>
    /// 主界面任务按钮
    /// </summary>
    /// <param name="go"></param>
    private void TaskButtonClick(GameObject go)
    {
        // The daily-task red dot keeps its depth in its name and is raised to 24 after SetDepth,
        // so it draws above the task label at 23.
        UISprite mDailyTaskRedSprite = mDailyTaskRed.GetComponent<UISprite>();
        mDailyTaskRedSprite.name = mDailyTaskRedSprite.depth.ToString();
        SetDepth(go, mMainsTaskBGSprite, mTaskLabel, ShowTask);
        mDailyTaskRedSprite.depth = 24;
    }
    /// <summary>
    /// 显示任务详细
    /// </summary>
    private void ShowTask()
    {
        isHide = false;
        Hide();
        Window<DailyTaskWnd>.Instance.Close(true);
        if (!Window<DailyTaskWnd>.Exist)
        {
            Window<DailyTaskWnd>.Instance.Open();
            ReDepth(mTaskButton, mMainsTaskBGSprite, mTaskLabel);
            // Parses the depth saved by TaskButtonClick. The dot's name stays as those digits
            // afterwards.
            mDailyTaskRed.GetComponent<UISprite>().depth = int.Parse(mDailyTaskRed.GetComponent<UISprite>().name);

        }
        isHide = true;
    }

    public void dailyTaskRed(bool isShowRed)
    {
        mDailyTaskRed.SetActive(isShowRed);
    }

    /// <summary>
    /// IsAchievement is public and is read here, so call this after changing it to bring both red
    /// dots in line.
    /// </summary>
    public void AchievementRed()
    {
        mAchievementRed.SetActive(IsAchievement);
        // The welfare dot shows only while the panel is collapsed and an achievement waits.
        mFuLiRed.SetActive(IsAchievement && !isFuLi);
    }

    /// <summary>
    /// 主界面抽奖按钮
    /// </summary>
    /// <param name="go"></param>
    private void MatButtonClick(GameObject go)
    {
        // Same hide, close, open and isHide sequence, for RewardWnd, plus a log line.
        isHide = false;
        Hide();
        Window<RewardWnd>.Instance.Close(true);
        if (!Window<RewardWnd>.Exist)
        {
            Window<RewardWnd>.Instance.Open();
        }
        isHide = true;
        Log4NetUitl.unityLog("抽奖");
    }

    /// <summary>
    /// 主界面签到按钮
    /// </summary>
    /// <param name="go"></param>
    private void ComButtonClick(GameObject go)
    {
        // Opens SignWnd without calling Hide, so this window stays visible; isHide still ends
        // true.
        isHide = false;
        Window<SignWnd>.Instance.Close(true);
        if (!Window<SignWnd>.Exist)
        {
            Window<SignWnd>.Instance.Open();
        }
        isHide = true;
    }

    /// <summary>
    /// 主界面朋友按钮
    /// </summary>
    /// <param name="go"></param>
    private void FriendButtonClick(GameObject go)
    {
        // Same sequence for NewFriendsWnd; the log call runs only when the window is opened here.
        isHide = false;
        Hide();
        Window<NewFriendsWnd>.Instance.Close(true);
        if (!Window<NewFriendsWnd>.Exist)
        {
            Log4NetUitl.unityLog(111111111);
            Window<NewFriendsWnd>.Instance.Open();
        }
        isHide = true;
    }

    /// <summary>
    /// 主界面天梯按钮
    /// </summary>
    /// <param name="go"></param>
    private void LadderButtonClick(GameObject go)
    {
        SetDepth(go, mLadder, mLadderButtonLabel, ShowLadder);
    }

    /// <summary>
    /// 主界面天梯按钮
    /// </summary>
    private void ShowLadder()
    {
        // Opens LadderPrepositionWnd only when none exists, with no Close step before. ReDepth
        // runs only in that branch.
        isHide = false;
        Hide();
        if (!Window<LadderPrepositionWnd>.Exist)
        {
            Window<LadderPrepositionWnd>.Instance.Open();
            ReDepth(mLadderButton, mLadder, mLadderButtonLabel);
        }
        isHide = true;
    }

    /// <summary>
    /// 主界面背包按钮
    /// </summary>
    /// <param name="go"></param>
    private void BagBtuuonClick(GameObject go)
    {
        // Same hide, close, open and isHide sequence, for GoodsBagWnd.
        isHide = false;
        Hide();
        Window<GoodsBagWnd>.Instance.Close(true);
        if (!Window<GoodsBagWnd>.Exist)
        {
            Window<GoodsBagWnd>.Instance.Open();
        }
        isHide = true;
    }

    /// <summary>
    /// 主界面社团按钮
    /// </summary>
    /// <param name="go"></param>
    private void SkillButtonClick(GameObject go)
    {
        // Like ShowLadder, it opens TeamWnd only when none exists and has no Close step.
        isHide = false;
        Hide();
        if (!Window<TeamWnd>.Exist)
        {
            Window<TeamWnd>.Instance.Open();
        }
        isHide = true;
    }

    protected override bool OnShow()
    {
        // Runs the refresh only when isHide was set by a button handler. It requests rewards,
        // reloads the head and level display, calls HeartMessage.Instance.TGP, asks whether a task
        // can be received, closes any GiftBagWnd and refreshes module locks.
        if (isHide)
        {
            GetAch();
            LoadImgID();
            ShowRankIntegral();//返回主界面显示玩家等级
            HeartMessage.Instance.TGP();
            IsReceiveTaskCTOS.sendIsREceiverTaskCTOS();
            if (Window<GiftBagWnd>.Exist)
            {
                Window<GiftBagWnd>.Instance.Close(true);
            }

            RefreshOpenModelList();
        }
        isHide = false;
        return base.OnShow();
    }
    /// <summary>
    /// 刷新主界面信息
    /// </summary>
    public void updateNow()
    {
        // Player.Leave goes to mLeafLabel, Player.Gode to mMoneyLabel and Player.Diamond to
        // mGodLabel, each turned into text by concatenating an empty string. The welfare label and
        // sprite are reset to their collapsed look.
        mLeafLabel.text = Player.Leave + "";
        mMoneyLabel.text = Player.Gode + "";
        mGodLabel.text = Player.Diamond + "";
        mName.text = Player.Name;
        mzhankaiLabel.text = "展开";
        mFuli.spriteName = "zhujiemian_02";
    }

    /// <summary>
    /// 设置按钮点击层级层级
    /// </summary>
    /// <param name="go"></param>
    /// <param name="BG"></param>
    /// <param name="UIName"></param>
    /// <param name="show"></param>
    private void SetDepth(GameObject go, UISprite BG, UILabel UIName, System.Action show)
    {
        // '收起' is the label text only while the welfare panel is expanded; in that state mFuLiBG
        // is shown as well.
        if (mzhankaiLabel.text == "收起")
        {
            mFuLiBG.SetActive(true);
        }
        go.name = go.GetComponent<UISprite>().depth + "";
        BG.name = BG.depth + "";
        UIName.name = UIName.depth + "";
        go.GetComponent<UISprite>().depth = 21;
        BG.depth = 22;
        UIName.depth = 23;
        mDepthBG.SetActive(true);
        AbsBehaviour<PublicMethod>.Instance.StartCoroutine(AbsBehaviour<PublicMethod>.Instance.AwakeShow(show, 0.1f));
    }

    /// <summary>
    /// 还原按钮层级
    /// </summary>
    /// <param name="go"></param>
    /// <param name="BG"></param>
    /// <param name="UIName"></param>
    public void ReDepth(GameObject go, UISprite BG, UILabel UIName)
    {
        if (mzhankaiLabel.text == "收起")
        {
            mFuLiBG.SetActive(false);
        }
        go.GetComponent<UISprite>().depth = int.Parse(go.name);
        BG.depth = int.Parse(BG.name);
        UIName.depth = int.Parse(UIName.name);
        mDepthBG.SetActive(false);
        go.name = go.GetComponent<UISprite>().depth + "";
        BG.name = BG.depth + "";
        UIName.name = UIName.depth + "";
    }
    #endregion

    #region 模块开关控制

    /// <summary>
    /// Maps module ids to their buttons. initModel fills it and TipMessageEvent searches it by
    /// value.
    /// </summary>
    private Dictionary<int, GameObject> openModlerDic = new Dictionary<int, GameObject>();

    /// <summary>
    /// Maps a module id to the name shown in the lock tip.
    /// </summary>
    private Dictionary<int, string> modelIdNameDic = new Dictionary<int, string>();

    /// <summary>
    /// A grey of 150/255 on each channel, used for locked buttons.
    /// </summary>
    private Color hideBtnColor = new Color(0.5882353f, 0.5882353f, 0.5882353f);

    /// <summary>
    /// 刷新开放列表
    /// </summary>
    public void RefreshOpenModelList()
    {
    }

    /// <summary>
    /// 刷新模块按钮
    /// </summary>
    /// <param name="modelBtn"></param>
    /// <param name="isOpen"></param>
    public void RefreshModelBtn(GameObject modelBtn, bool isOpen)
    {
        if (isOpen == true)
        {
            UIWidget[] uiWidgetArray = modelBtn.GetComponentsInChildren<UIWidget>(true);
            //遍历所有子物体
            foreach (UIWidget childWidget in uiWidgetArray)
            {
                if (isHuifuColor(childWidget) == true)
                {
                    if (childColordic.ContainsKey(childWidget.gameObject))
                    {
                        childWidget.color = childColordic[childWidget.gameObject];
                    }
                    else
                    {
                        childWidget.color = Color.white;
                    }
                }
            }
            if (modelBtnEventDic.ContainsKey(modelBtn) == true)
            {
                UIEventListener.Get(modelBtn).onClick = modelBtnEventDic[modelBtn];
                // Removing the entry lets a later lock save the handler again.
                modelBtnEventDic.Remove(modelBtn);
            }
        }
        else
        {
            UIWidget[] uiWidgetArray = modelBtn.GetComponentsInChildren<UIWidget>(true);
            //遍历所有子物体
            foreach (UIWidget childWidget in uiWidgetArray)
            {
                if (isChangeColor(childWidget) == true)
                {
                    if (!childColordic.ContainsKey(childWidget.gameObject))
                    {
                        childColordic.Add(childWidget.gameObject, childWidget.color);
                    }
                    childWidget.color = hideBtnColor;
                }
            }
            // The handler is saved only on the first lock, so locking twice never stores
            // TipMessageEvent as the original.
            if (!modelBtnEventDic.ContainsKey(modelBtn))
            {
                modelBtnEventDic.Add(modelBtn, UIEventListener.Get(modelBtn).onClick);
            }
            UIEventListener.Get(modelBtn).onClick = TipMessageEvent;
        }
    }
    /// <summary>
    /// 关闭模块提示
    /// </summary>
    /// <param name="go"></param>
    private void TipMessageEvent(GameObject go)
    {
        // Finds the id whose button is go by scanning the keys; a go found in no entry shows
        // nothing. For example, a click on mComButton gives id 301 and name '签到', and an open
        // level of 5 gives '签到将于Lv.5开放'. An id without a name leaves the name empty in the text.
        string tipMessage = null;
        if (openModlerDic.ContainsValue(go))
        {
            int modelId = 0;
            foreach (int openModlerId in openModlerDic.Keys)
            {
                if (openModlerDic[openModlerId] == go)
                {
                    modelId = openModlerId;
                    break;
                }
            }
            int openLevel = WorldConfig.GetModularOpenLevel(modelId);
            string modlerName = string.Empty;
            if (modelIdNameDic.ContainsKey(modelId))
            {
                modlerName = modelIdNameDic[modelId];
            }
            tipMessage = string.Format("{0}将于Lv.{1}开放", modlerName, openLevel);
            Window<MessageBoxWnd>.Instance.Show(tipMessage, MessageBoxWnd.StyleExt.Alpha);
        }
    }
    /// <summary>
    /// Tells RefreshModelBtn whether to reset this widget's color while unlocking. Buttons get all
    /// four state colors set to white. Labels are restored here from childColordic and return
    /// false, as does null; every other widget returns true.
    /// </summary>
    public bool isHuifuColor(UIWidget childWidget)
    {
        if (childWidget == null)
        {
            return false;
        }
        //处理上按钮颜色
        if (isEqualsType<UIButton>(childWidget.gameObject))
        {
            UIButton childButton = childWidget.GetComponent<UIButton>();
            childButton.defaultColor = Color.white;
            childButton.hover = Color.white;
            childButton.pressed = Color.white;
            childButton.disabledColor = Color.white;
        }
        if (isEqualsType<UILabel>(childWidget.gameObject))
        {
            if (childColordic.ContainsKey(childWidget.gameObject))
            {
                childWidget.color = childColordic[childWidget.gameObject];
            }
            return false;
        }
        return true;
    }

    /// <summary>
    /// The locking counterpart. Buttons get grey hover, pressed and disabled colors while
    /// defaultColor is left as it is. Labels record their color on first lock, turn white and
    /// return false, so they are not greyed.
    /// </summary>
    public bool isChangeColor(UIWidget childWidget)
    {
        if (childWidget == null)
        {
            return false;
        }
        //处理上按钮颜色
        if (isEqualsType<UIButton>(childWidget.gameObject))
        {
            UIButton childButton = childWidget.GetComponent<UIButton>();
            childButton.hover = hideBtnColor;
            childButton.pressed = hideBtnColor;
            childButton.disabledColor = hideBtnColor;
        }
        if (isEqualsType<UILabel>(childWidget.gameObject))
        {
            if (!childColordic.ContainsKey(childWidget.gameObject))
            {
                childColordic.Add(childWidget.gameObject, childWidget.color);
            }
            childWidget.color = Color.white;
            return false;
        }

        return true;
    }

    /// <summary>
    /// 泛型比较类型
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="childObject"></param>
    /// <returns></returns>
    private static bool isEqualsType<T>(GameObject childObject) where T : MonoBehaviour
    {
        // Unity's == also treats a destroyed component as null, so such a component counts as
        // absent.
        T childTypeObject = childObject.GetComponent<T>();
        if (childTypeObject == null)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// Ids must match those in initModelName for the lock tip to show a name.
    /// </summary>
    private void initModel()
    {
        // Cleared first because Dictionary.Add throws ArgumentException on an existing key, and
        // OnOpen calls this on every open that passes the guide check.
        openModlerDic.Clear();
        openModlerDic.Add(1901, mAchievementBtn);
        openModlerDic.Add(1301, mUploadButton);
        openModlerDic.Add(301, mComButton);
        openModlerDic.Add(801, mTaskButton);
        openModlerDic.Add(1401, mHomemadeButton);
        openModlerDic.Add(1101, mMallButton);
        openModlerDic.Add(601, mRankingButton);
        openModlerDic.Add(1001, mFriendButton);
        openModlerDic.Add(901, mEmailButton);
        openModlerDic.Add(1501, mLadderButton);
        openModlerDic.Add(201, mBagButton);
        openModlerDic.Add(2201, mSkillButton);
        openModlerDic.Add(1113, mFirstButton);
        initModelName();
    }

    private void initModelName()
    {
        modelIdNameDic.Clear();
        modelIdNameDic.Add(1901, "成就");
        modelIdNameDic.Add(1301, "我的自制");
        modelIdNameDic.Add(301, "签到");
        modelIdNameDic.Add(801, "任务");
        modelIdNameDic.Add(1401, "推荐自制");
        modelIdNameDic.Add(1101, "商城");
        modelIdNameDic.Add(601, "排行榜");
        modelIdNameDic.Add(1001, "好友");
        modelIdNameDic.Add(901, "邮箱");
        modelIdNameDic.Add(1501, "比赛对战");
        modelIdNameDic.Add(201, "背包");
        modelIdNameDic.Add(2201, "社团");
        modelIdNameDic.Add(1113, "首充");
    }

    /// <summary>
    /// Static, so saved handlers outlive this instance and are shared by every GameStartWnd. Keys
    /// are the button GameObjects.
    /// </summary>
    private static Dictionary<GameObject, UIEventListener.VoidDelegate> modelBtnEventDic = new Dictionary<GameObject, UIEventListener.VoidDelegate>();

    /// <summary>
    /// Holds each widget's color from before its first lock. Entries are never removed, so that
    /// first color survives later locks and unlocks.
    /// </summary>
    private static Dictionary<GameObject, Color> childColordic = new Dictionary<GameObject, Color>();
    #endregion
    /// <summary>
    /// 新手指导界面关闭
    /// </summary>
    /// <returns></returns>
    protected override bool OnHide()
    {
        // Whenever this window hides, closes the OpenLevelWnd that OnOpen may have opened for the
        // 'mainAnim' guide.
        if (Window<OpenLevelWnd>.Exist)
        {
            Window<OpenLevelWnd>.Instance.Close(true);
        }
        return base.OnHide();
    }

    /// <summary>
    /// Each of the seven sprites gets a localized name from indices 42 to 48 in order, given its
    /// current name.
    /// </summary>
    private void getSpr()
    {
        mFirst1 = Control("First1").GetComponent<UISprite>();
        mFirst2 = Control("First2").GetComponent<UISprite>();
        mFirst3 = Control("First3").GetComponent<UISprite>();
        mFirst4 = Control("First4").GetComponent<UISprite>();
        mFirst5 = Control("First5").GetComponent<UISprite>();
        mFirst6 = Control("First6").GetComponent<UISprite>();
        mFirst7 = Control("First7").GetComponent<UISprite>();

        mFirst1.spriteName = LocalizationUtil.GetLocalizationIMG(42, mFirst1.spriteName);
        mFirst2.spriteName = LocalizationUtil.GetLocalizationIMG(43, mFirst2.spriteName);
        mFirst3.spriteName = LocalizationUtil.GetLocalizationIMG(44, mFirst3.spriteName);
        mFirst4.spriteName = LocalizationUtil.GetLocalizationIMG(45, mFirst4.spriteName);
        mFirst5.spriteName = LocalizationUtil.GetLocalizationIMG(46, mFirst5.spriteName);
        mFirst6.spriteName = LocalizationUtil.GetLocalizationIMG(47, mFirst6.spriteName);
        mFirst7.spriteName = LocalizationUtil.GetLocalizationIMG(48, mFirst7.spriteName);
    }

    private void GetAch()
    {
        // OnOpen calls this even after a caught exception, and OnShow calls it on return from a
        // child window.
        GiveRewardCTOS mGiveRewardCTOS = new GiveRewardCTOS();
        LinkWriteOnlyPacket.writePacket(Player.Ip, mGiveRewardCTOS.getWriteData());
    }
}
