/*
 * Drives the screen shown after a cleared level, combining results, flower gifting, following the
 * opponent and moving on. OnOpen first works out how many flowers the next enemy checkpoint still
 * needs, then Init looks up controls and wires buttons. For Battletype 4, Init also reports the
 * averaged reaction time, fills the rank and average labels and, through HideStar and InitR,
 * snapshots the player's flowers and diamonds into flower and mgod. Gift clicks send
 * AddFlowersCTOS, and showdown counts the gift in Player.GiveFlowerNum and steps the local counter
 * down. Follow clicks send AddFollowCTOS, and AddFriends shows the outcome from the type field.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using System.Timers;
using log4net;
public class LevelSucceedWnd : Window<LevelSucceedWnd>
{

    GameObject mLevelRating;

    List<GameObject> mStar = new List<GameObject>();

    bool _clickPraise = false;

    GameObject mNextZan;
    GameObject mNextHome;

    GameObject mNext;
    GameObject mBtnList;
    GameObject mGetFollow;

    GameObject mNextBarr;

    GameObject _dianzan1;
    UILabel mflower;
    /// <summary>
    /// flower and mgod are local copies of Player.Flowers and Player.Diamond taken in InitR, which
    /// is reached only for Battletype 4; until then both stay 0, so the gift button takes the
    /// diamond branch.
    /// </summary>
    int flower;
    int mgod;
    GameObject mXianHua;
    TweenRotation mNowTween;

    UILabel mShowLabel;
    GameObject mFlowerLevel;
    GameObject mFlowerBtn;
    UILabel mFlowerNum;


    UISprite mTexiao;
    /// <summary>
    /// True when the next checkpoint still needs flowers; it picks which button and label InitR and
    /// showdown update: FlowerBtn with FlowerNum, or NextZan with the ResetGameBtnLabelq label.
    /// </summary>
    bool NextShow = false;

    GameObject mFXBtn;

    UITexture mHeadPortrait;

    UILabel mNameLabel;

    /// <summary>
    /// 1 makes Get_Click and AddFriends use the FlowerTag control; any other value uses Tag.
    /// </summary>
    public int addfritype = 0;

    private GameObject mNextOpen;

    public bool isSuc = false;

    public bool isFoll_type_Up = false;

    /// <summary>
    /// Result flag read by AddFriends and by the next-level follow path: nonzero counts as a
    /// successful follow.
    /// </summary>
    public sbyte type;

    private int rank;

    private GameObject mSoundsBtn;

    AudioSource seeAudio;
    /// <summary>
    /// _posy is fixed; _posx carries state from one reward to the next in PrizeDate and is never
    /// reset, so it also carries across calls.
    /// </summary>
    int _posy = -140;
    int _posx = -200;

    public override string PrefabName
    {
        get
        {
            return "LevelSucceedWnd";
        }
    }

    protected override bool OnOpen()
    {
        AudioSourceManager.isChange = true;
        AudioSourceManager.type = 3;
        if (Window<GiftBagWnd>.Exist)
        {
            Window<GiftBagWnd>.Instance.Close(true);
        }
        int num = 0;
        // Index PlayerCheckpointIDArr.Count is the checkpoint after those already played, and the
        // bound check keeps it in range. Example: next FlowerNum 5 and GiveFlowerNum 2 give num =
        // 3, so NextShow is set and the flower panel shows.
        if (Player.PlayerCheckpointIDArr.Count < Player.EnemyCheckpointIDArr.Count)
        {
            num = Player.EnemyCheckpointIDArr[Player.PlayerCheckpointIDArr.Count].FlowerNum - Player.GiveFlowerNum;
            if (num > 0)
            {
                NextShow = true;
            }
        }
        // NextShow must be set before Init, because Init can reach InitR, which reads it to pick
        // the counter button.
        Init();
        if (num > 0)
        {
            // Moves the next and barrage buttons to x 200 and -200 to make room for the flower
            // panel.
            Control("NextLevelBtn", Control("BtnList")).transform.localPosition = new Vector3(200, -74);
            Control("OpenBarrage", Control("BtnList")).transform.localPosition = new Vector3(-200, -74);
            mFlowerLevel.SetActive(true);
            string str0 = "下一关为献花关卡需要献花";
            str0 = LocalizationUtil.getKey(str0);
            string str1 = "朵才可进入，";
            str1 = LocalizationUtil.getKey(str1);
            string str2 = "您已经献花";
            str2 = LocalizationUtil.getKey(str2);
            string str3 = "朵。";
            str3 = LocalizationUtil.getKey(str3);
            mShowLabel.text = str0 + (Player.EnemyCheckpointIDArr[Player.PlayerCheckpointIDArr.Count].FlowerNum) + str1 + str2 + Player.GiveFlowerNum + str3;
            mNameLabel.text = User.Attackname;
            // Needs an UploadGameRunWnd instance, since the portrait reuses its texture.
            mHeadPortrait.mainTexture = Window<UploadGameRunWnd>.Instance.mTexture.mainTexture;
            U.GameFollow(Player.EnemyId);
            this.addfritype = 1;
            UIEventListener.Get(mHeadPortrait.gameObject).onClick = this.Get_Click;
            // FlowerTag visibility follows isFoll_type_Up and marks the opponent as already
            // followed, which Get_Click checks before sending a follow request.
            if (!isFoll_type_Up)
            {
                Control("FlowerTag").SetActive(false);
            }
            else
            {
                Control("FlowerTag").SetActive(true);
            }
        }
        GetAch();
        return base.OnOpen();
    }

    void Init()
    {
        mFlowerNum = Control("FlowerNum").GetComponent<UILabel>();
        mShowLabel = Control("ShowLabel").GetComponent<UILabel>();
        mFlowerLevel = Control("FlowerLevel");
        mLevelRating = Control("LevelRating");
        _dianzan1 = Control("Leveldianzan+1");
        mNext = Control("Next");
        mBtnList = Control("BtnList");

        mGetFollow = Control("GetFollow");

        mXianHua = Control("XianHua");

        mNextZan = Control("NextZan");
        mFlowerBtn = Control("FlowerBtn");
        mNextHome = Control("NextHome");
        mNextBarr = Control("NextBarr");

        mflower = Control("ResetGameBtnLabelq").GetComponent<UILabel>();
        mTexiao = Control("Texiao").GetComponent<UISprite>();
        mTexiao.spriteName = LocalizationUtil.GetLocalizationIMG(7, mTexiao.spriteName);

        mFXBtn = Control("FXBtn");
        _dianzan1.SetActive(false);

        mSoundsBtn = Control("SoundsBtn");
        setVoice();
        // For Battletype 4 this sends the result packet and fills labels, so every control it
        // touches through HideStar and InitR must already be looked up above.
        GetStartNumber();

        UIEventListener.Get(Control("HomeGameBtn", Control("BtnList"))).onClick = OnClikeHomeGameBtn;
        UIEventListener.Get(Control("NextLevelBtn", Control("BtnList"))).onClick = OnClikeNextLevelBtn;
        UIEventListener.Get(Control("OpenBarrage", Control("BtnList"))).onClick = OnOpenBarage;
        UIEventListener.Get(mGetFollow).onClick = Get_Click;
        UIEventListener.Get(mNextHome).onClick = OnClikeHomeGameBtn;
        UIEventListener.Get(mNextZan).onClick = OnClikeReSetBtn;
        UIEventListener.Get(mFlowerBtn).onClick = OnClikeReSetBtn;
        UIEventListener.Get(mNextBarr).onClick = OnOpenBarage;

        U.SetShareEvent(mFXBtn, null);
        mHeadPortrait = Control("HeadPortrait").GetComponent<UITexture>();
        mNameLabel = Control("NameLabel").GetComponent<UILabel>();

        // Runs after GetStartNumber has read the use time and point count from the same upload
        // manager.
        Player.GetGetUploadManager().ClearRes();

        mNextOpen = Control("NextOpen");
        UIEventListener.Get(mNextOpen).onClick = NextOpenBtn;
    }

    void NextOpenBtn(GameObject go)
    {
        // Same reset as the failure window's restart: Currentss 1, cleared progress and NewOpen
        // set to 1 before U.GameRunWww.
        Player.Currentss = 1;
        Player.PlayerCheckpointIDArr.Clear();
        Player.NewOpen = 1;
        U.GameRunWww();
    }

    void OnOpenBarage(GameObject go)
    {
        if (!isSuc)
        {
            Log4NetUitl.unityLog("弹幕",null);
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

    /// <summary>
    /// Appends every child of LevelRating in child order into mStar; the list is not cleared first,
    /// so a second call adds duplicates.
    /// </summary>
    void GetStarList()
    {
        for (int i = 0; i < mLevelRating.transform.childCount; i++)
        {
            mStar.Add(mLevelRating.transform.GetChild(i).gameObject);
        }
    }


    public void InitR()
    {
        string str7 = "已经挑战";
        str7 = LocalizationUtil.getKey(str7);
        string str8 = "全部关卡";
        str8 = LocalizationUtil.getKey(str8);
        Log4NetUitl.unityLog(Player.PlayerCheckpointIDArr.Count + str7 + Player.EnemyCheckpointIDArr.Count + str8, null);
        // Reached when every enemy checkpoint has been played; the button list gives way to the
        // Next panel with the opponent's name, portrait and follow state.
        if (Player.PlayerCheckpointIDArr.Count >= Player.EnemyCheckpointIDArr.Count)
        {
            string mnow = "您已挑战当前玩家全部关卡\n请选择他人挑战";
            mnow = LocalizationUtil.getString(mnow);
            Window<MessageBoxWnd>.Instance.Show(mnow, MessageBoxWnd.StyleExt.Alpha);
            Control("NextName").GetComponent<UILabel>().text = User.Attackname;
            Control("Texture").GetComponent<UITexture>().mainTexture = Window<UploadGameRunWnd>.Instance.mTexture.mainTexture;
            Get_isFoll_type();
        }
        // Snapshot of the balances; later clicks change only these copies, not Player's fields.
        flower = Player.Flowers;
        mgod = Player.Diamond;
        if (NextShow)
        {
            InitFlower(mFlowerBtn, mFlowerNum);
        }
        else
        {
            InitFlower(mNextZan, mflower);
        }
    }
    private void InitFlower(GameObject go, UILabel f)
    {
        // With no flowers the button switches to a diamond-price look: sprite Icon_06 at 0.8
        // scale, its GiveFlowerBG child at 1.6 and the label showing item 300's Diamonds value.
        // Example: flower 3 instead gives "X 3" at 1.2 scale.
        if (flower < 1)
        {
            go.GetComponent<UISprite>().spriteName = "Icon_06";
            go.transform.localScale = new Vector3(0.8f, 0.8f);
            go.transform.FindChild("GiveFlowerBG").localScale = new Vector3(1.6f, 1.6f);
            go.transform.FindChild("GiveFlowerBG").gameObject.SetActive(true);
            f.text = "X " + Singleton<ItemBaseManager>.Instance.GetItem(300).Diamonds;
        }
        else
        {
            f.text = "X " + (int)flower;
            f.transform.localScale = new Vector3(1.2f, 1.2f);
        }
    }

    void Get_isFoll_type()
    {
        mBtnList.SetActive(false);
        mNext.SetActive(true);
        // The Aut label is filled right after the request is written, from whatever
        // User.Autographnew holds at that moment, with fallback text when it is null.
        GetOpenAutographCTOS mGetOpenAutographCTOS = new GetOpenAutographCTOS(2, Player.EnemyId);
        LinkWriteOnlyPacket.writePacket(Player.Ip, mGetOpenAutographCTOS.getWriteData());
        if (User.Autographnew != null)
        {
            Control("Aut").GetComponent<UILabel>().text = User.Autographnew;
        }
        else
        {
            Control("Aut").GetComponent<UILabel>().text = "这家伙很懒，没有留言";
        }

        U.GameFollow(Player.EnemyId);

        if (!isFoll_type_Up)
        {
            Control("Tag").SetActive(false);
        }
        else
        {
            Control("Tag").SetActive(true);
        }
    }
    /// <summary>
    /// An active tag means the opponent is already followed, so only a message shows; otherwise a
    /// follow request is sent, and AddFriends, when called, sets the tag from type.
    /// </summary>
    void Get_Click(GameObject go)
    {
        string mName = null;
        if (this.addfritype == 1)
        {
            mName = "FlowerTag";
        }
        else
        {
            mName = "Tag";
        }
        if (!Control(mName).activeSelf)
        {
            AddFollowCTOS mAddFollowCTOS = new AddFollowCTOS((Player.EnemyId));
            LinkWriteOnlyPacket.writePacket(Player.Ip, mAddFollowCTOS.getWriteData());
        }
        else
        {
            Window<MessageBoxWnd>.Instance.Show("已经关注"+User.Attackname, MessageBoxWnd.StyleExt.Alpha);
        }
    }

    public void AddFriends()
    {
        string rName = null;
        if (this.addfritype == 1)
        {
            rName = "FlowerTag";
        }
        else
        {
            rName = "Tag";
        }
        // type is nonzero on success; the tag's active state is what Get_Click later reads to
        // block a second request.
        if (type != 0)
        {
            Control(rName).SetActive(true);
            Window<MessageBoxWnd>.Instance.Show("成功关注"+User.Attackname, MessageBoxWnd.StyleExt.Alpha);
        }
        else
        {
            Control(rName).SetActive(false);
            Window<MessageBoxWnd>.Instance.Show("关注失败", MessageBoxWnd.StyleExt.Alpha);
        }
    }

    void HideStar(int Number)
    {
        // Battletype 4 fills the follow and flower state through InitR; 5 hides the next and reset
        // buttons and moves home to (0, 99); other values change nothing.
        switch (Player.Battletype)
        {
            case 4: //比赛模式
                InitR();
                break;
            case 5: //第一次进入
                Control("NextLevelBtn").SetActive(false);
                Control("ResetGameBtn").SetActive(false);
                Control("HomeGameBtn").gameObject.transform.localPosition = new Vector3(0, 99);

                break;
        }
    }

    public void PrizeDate(List<GoodsList_Struct> PrizeDateArr)
    {
        // Each entry yields one PrizeReward under LevelReward, showing the item's icon, name and
        // count, and is reported to TalkingDataHelper.
        int _PrizeLegnth = PrizeDateArr.Count;
        for (int i = 0; i < _PrizeLegnth; i++)
        {
            GameObject mGameObject = Instantiate(Resources.Load("PrizeReward")) as GameObject;
            if (mGameObject != null)
            {
                GoodsList_Struct mGoodsList_Struct = PrizeDateArr[i];
                mGameObject.transform.parent = Control("LevelReward").transform;
                Transform mIcon = mGameObject.transform.FindChild("Icon");
                mIcon.GetComponent<UISprite>().spriteName = Singleton<ItemBaseManager>.Instance.GetItem(mGoodsList_Struct.Itemid).Icon;

                Transform mLabel = mGameObject.transform.FindChild("Label");
                mLabel.GetComponent<UILabel>().text = "X" + mGoodsList_Struct.ItemNum;
                if (Window<UploadGameRunWnd>.Instance.count)
                {
                    mLabel.GetComponent<UILabel>().text = "X" + mGoodsList_Struct.ItemNum;
                }

                Transform mName = mGameObject.transform.FindChild("Name");
                mName.GetComponent<UILabel>().text = Singleton<ItemBaseManager>.Instance.GetItem(mGoodsList_Struct.Itemid).Name;

                // A single reward sits at x 0. With more, _posx flips from its last value:
                // starting at -200, three rewards get 140, -140 and -140, all at y -140.
                if (_PrizeLegnth == 1)
                {
                    _posx = 0;
                }
                else if (_PrizeLegnth > 1)
                {
                    if (_posx == -200)
                    {
                        _posx = 140;
                    }
                    else
                    {
                        _posx = -140;
                    }
                }
                mGameObject.transform.localPosition = new Vector3(_posx, _posy);
                mGameObject.transform.localScale = Vector3.one;

                TalkingDataHelper.Instance.OnReward(mGoodsList_Struct.Itemid, "自制比赛奖励", mGoodsList_Struct.ItemNum);
            }
        }

    }

    #region 上报成绩
    void GetStartNumber()
    {
        if (Player.Battletype == 4) //比赛模式
        {
            // Average reaction time is total use time over point count, rounded to two places:
            // 12.345 over 5 is 2.469, shown as 2.47. A point count of 0 makes the float division
            // infinite or NaN, and that value is sent and shown.
            float usetims = Player.GetGetUploadManager().GetUseTime();
            int _GkId = Player.EnemyCheckpointIDArr.Count;
            int _MxId = Player.GetGetUploadManager().GetPointCount();
            usetims = usetims / _MxId; //平均反应时间
            usetims = (float)Math.Round(usetims, 2);
            // The packet carries the average, the point count and the total enemy checkpoint
            // count.
            ClientBattleCTOS clientbattle = new ClientBattleCTOS(Player.FightKey, (byte)1, 3, usetims, _MxId, _GkId); //上报比赛成绩
            LinkWriteOnlyPacket.writePacket(Player.Ip, clientbattle.getWriteData());
            // HideStar runs InitR here, then updateEnd shows the average and the rank stored by
            // SetRank, so SetRank has to be called before the window opens for the label to show
            // it.
            HideStar(3);
            updateEnd(usetims);
            return;
        }
    }

    #endregion 上报成绩

    void OnClikeReSetBtn(GameObject go)
    {
        // flower under 1 means paying with diamonds: too few in mgod opens a recharge prompt, and
        // enough sends AddFlowersCTOS with userType 1; owned flowers send userType 0. The local
        // flower count drops only later, in showNowType.
        if (flower < 1)
        {
            if (mgod < (int)Singleton<ItemBaseManager>.Instance.GetItem(300).Diamonds)
            {
                Window<MessageBoxWnd>.Instance.Show("对不起您的钻石不足,是否前往充值？");
                // On confirm, the upload and result windows are hidden, Global.IsOpenGame is set
                // to 2, and ShoppingWnd is closed and opened again if no instance exists. It then
                // opens on the diamond tab with all three tab buttons hidden.
                Window<MessageBoxWnd>.Instance.OnClickedOk = (GameObject gos) =>
                {
                    Window<UploadGameRunWnd>.Instance.Hide();
                    Hide();
                    Global.IsOpenGame = 2;
                    Window<ShoppingWnd>.Instance.Close(true);
                    if (!Window<ShoppingWnd>.Exist)
                    {
                        Window<ShoppingWnd>.Instance.Open();
                    }
                    Window<ShoppingWnd>.Instance.ZuanShiBtnClick(null);
                    Window<ShoppingWnd>.Instance.mZuanShiBtn.gameObject.SetActive(false);
                    Window<ShoppingWnd>.Instance.mYeZiBtn.gameObject.SetActive(false);
                    Window<ShoppingWnd>.Instance.mDaoJuBtn.gameObject.SetActive(false);
                };
            }
            else
            {
                MainScript.FlowerType = 2;
                // mgod is the local copy read by the affordability check; Player.Diamond is lowered
                // by the server's reply, so mgod is lowered here to keep repeated clicks in step.
                mgod -= (int)Singleton<ItemBaseManager>.Instance.GetItem(300).Diamonds;
                string str9 = "消耗钻石X ";
                str9 = LocalizationUtil.getKey(str9);

                Window<MessageBoxWnd>.Instance.Show(str9 + Singleton<ItemBaseManager>.Instance.GetItem(300).Diamonds, MessageBoxWnd.StyleExt.Alpha);
                sbyte userType = 1;
                AddFlowersCTOS mAddFlowersCTOS = new AddFlowersCTOS(Player.EnemyId, 1, userType, 2, 0);
                LinkWriteOnlyPacket.writePacket(Player.Ip, mAddFlowersCTOS.getWriteData());
            }
        }
        else
        {
            MainScript.FlowerType = 2;
            sbyte userType = 0;
            AddFlowersCTOS mAddFlowersCTOS = new AddFlowersCTOS(Player.EnemyId, 1, userType, 2, 0);
            LinkWriteOnlyPacket.writePacket(Player.Ip, mAddFlowersCTOS.getWriteData());
        }
    }
    private void showXianHua()
    {
        mXianHua.SetActive(true);
        TweenRotation xianhua = mXianHua.GetComponent<TweenRotation>();
        // A fresh TweenRotation is added and only the curve is copied from the existing one, which
        // is left untouched; DesTween removes the added one after the 1.4 s spin so components do
        // not pile up.
        TweenRotation t = mXianHua.AddComponent<TweenRotation>();
        t.from = new Vector3(0f, 0f, 0f);
        t.to = new Vector3(0f, 0f, 240f);
        t.duration = 1.4f;
        t.callWhenFinished = "DesTween";
        t.onFinished.Add(new EventDelegate(DesTween));
        t.animationCurve = xianhua.animationCurve;
        t.Play(true);
        mNowTween = t;

    }
    private void DesTween()
    {
        Destroy(mNowTween);
        mXianHua.SetActive(false);
    }

    /// <summary>
    /// Counts one more gift in Player.GiveFlowerNum. When the next checkpoint needs flowers, it
    /// refreshes the requirement text and the FlowerBtn counter; otherwise it plays the spin and
    /// updates the NextZan counter.
    /// </summary>
    public void showdown()
    {
        Player.GiveFlowerNum++;
        if (NextShow)
        {
            string str0 = "下一关为献花关卡需要献花";
            str0 = LocalizationUtil.getKey(str0);
            string str1 = "朵才可进入，";
            str1 = LocalizationUtil.getKey(str1);
            string str2 = "您已经献花";
            str2 = LocalizationUtil.getKey(str2);
            string str3 = "朵。";
            str3 = LocalizationUtil.getKey(str3);
            mShowLabel.text = str0 + (Player.EnemyCheckpointIDArr[Player.PlayerCheckpointIDArr.Count].FlowerNum) + str1 + str2 + Player.GiveFlowerNum + str3;
            showNowType(mFlowerBtn, mFlowerNum);
        }
        else
        {
            showXianHua();
            showNowType(mNextZan, mflower);
        }
    }

    private void showNowType(GameObject go, UILabel f)
    {
        // Decrements the local flower copy once per gift and never below 0. Example: 3 becomes 2
        // and shows "X 2"; 1 becomes 0 and the button turns to the diamond price; at 0 the price
        // stays.
        if (flower <= 1)
        {
            if (flower == 1)
            {
                flower--;
            }
            go.GetComponent<UISprite>().spriteName = "Icon_06";
            go.transform.localScale = new Vector3(0.8f, 0.8f);
            go.transform.FindChild("GiveFlowerBG").localScale = new Vector3(1.6f, 1.6f);
            go.transform.FindChild("GiveFlowerBG").gameObject.SetActive(true);
            f.text = "X " + Singleton<ItemBaseManager>.Instance.GetItem(300).Diamonds;
        }
        else
        {
            flower--;
            f.text = "X " + (int)flower;
            f.transform.localScale = new Vector3(1.2f, 1.2f);
        }
    }

    void OnClikeHomeGameBtn(GameObject go)
    {
        Player.Currentss = 1;
        Player.PlayerCheckpointIDArr.Clear();

        Time.timeScale = 1;
        if (Window<UploadGameRunWnd>.Exist)
        {
            Window<UploadGameRunWnd>.Instance.Close(true);
            Player.PlayerCheckpointIDArr.Clear();
            AudioSourceManager.isChange = true;
            AudioSourceManager.type = 0;
            Close(true);
            // Entrystatus 1 returns to EmailTwoWnd; any other value goes to UploadPrintXinWnd.
            if (Player.Entrystatus == 1)
            {
                Window<EmailTwoWnd>.Instance.Open();
            }
            else
            {
                Window<UploadPrintXinWnd>.Instance.Open();
            }

            return;
        }
        Window<GameStartWnd>.Instance.Show();
        Hide();
        AudioSourceManager.isChange = true;
        AudioSourceManager.type = 0;
    }

    void OnClikeNextLevelBtn(GameObject go)
    {
        // Spaces, tabs and line breaks are stripped so a label laid out over several lines still
        // matches. When it reads 关注, the button acts as a follow button. type is read right after
        // the request is written, so the label turns to 已关注 only if type is already nonzero, and
        // this branch still ends in UpdateNewExpWnd.OpenWnd.
        if (go.transform.FindChild("NextLevelBtnLabel").GetComponent<UILabel>().text.Replace(" ", string.Empty).Replace("\n", string.Empty).Replace("\t", string.Empty).Replace("\r", string.Empty) == "关注")
        {
            AddFollowCTOS mAddFollowCTOS = new AddFollowCTOS((Player.EnemyId));
            LinkWriteOnlyPacket.writePacket(Player.Ip, mAddFollowCTOS.getWriteData());
            if (type != 0)
            {
                go.transform.FindChild("NextLevelBtnLabel").GetComponent<UILabel>().text = "已关注";
            }
        }
        else
        {
            // A label reading 已关注 makes the button do nothing.
            if (go.transform.FindChild("NextLevelBtnLabel").GetComponent<UILabel>().text.Replace(" ", string.Empty).Replace("\n", string.Empty).Replace("\t", string.Empty).Replace("\r", string.Empty) == "已关注")
                return;

            if (Player.PlayerCheckpointIDArr.Count < Player.EnemyCheckpointIDArr.Count)//自制比赛关卡数量最大值    
            {
                // Blocks moving on while the next checkpoint's FlowerNum exceeds
                // Player.GiveFlowerNum.
                if (Player.EnemyCheckpointIDArr[Player.PlayerCheckpointIDArr.Count].FlowerNum > 0)//校验献花
                {
                    int num = Player.EnemyCheckpointIDArr[Player.PlayerCheckpointIDArr.Count].FlowerNum - Player.GiveFlowerNum;
                    if (num > 0)
                    {
                        Window<MessageBoxWnd>.Instance.Show("献花数量不足，请献够后点击下一关！", MessageBoxWnd.StyleExt.Alpha);
                        return;
                    }
                }
            }

            // Battletype 4 advances Player.Currentss and reloads through U.GameRunWww, returning
            // before UpdateNewExpWnd; other modes close this window, resume time and switch audio
            // to type 1.
            if (Player.Battletype == 4)
            {
                Player.Currentss++;
                U.GameRunWww();
                return;
            }
            else
            {
                Time.timeScale = 1;
                Log4NetUitl.unityLog("点击开始下一关", null);
                Close(true);
                AudioSourceManager.isChange = true;
                AudioSourceManager.type = 1;
            }
        }
        UpdateNewExpWnd.OpenWnd(go);
    }

    public void Dianzan()
    {
        // Only reports item 19's factor to TalkingDataHelper as a consumption; no balance or UI
        // changes here.
        Miscellaneous mItemInfo = Singleton<MiscellaneousManager>.Instance.GetItem(19);
        TalkingDataHelper.Instance.XiaoHaoProp(1, "自制点赞消耗", (int)mItemInfo.factor);
    }

    private void GetAch()
    {
        GiveRewardCTOS mGiveRewardCTOS = new GiveRewardCTOS();
        LinkWriteOnlyPacket.writePacket(Player.Ip, mGiveRewardCTOS.getWriteData());
    }

    internal void SetRank(int rank)
    {
        this.rank = rank;
    }

    void updateEnd(float time)
    {
        Control("pingJunLabel").GetComponent<UILabel>().text = time.ToString("0.00") + "s";
        Control("RankLabel").GetComponent<UILabel>().text = rank.ToString();
    }

    public void setVoice()
    {
        // The sound button is enabled and gets its click handler only when Player.EnemyVoice has
        // bytes; otherwise it is left as it is.
        if (Player.EnemyVoice.Length != 0)
        {
            mSoundsBtn.SetActive(true);
            seeAudio = mSoundsBtn.GetComponent<AudioSource>();
            UIEventListener.Get(mSoundsBtn).onClick = mSoundsBtnClick;
        }
    }

    private void mSoundsBtnClick(GameObject go)
    {
        float[] aa = ToFloatArray(Player.EnemyVoice);
        // Builds a mono clip at 10000 Hz with one sample per converted value: 20000 voice bytes
        // give 10000 samples, one second of sound.
        seeAudio.clip = AudioClip.Create("Voice" + Player.EnemyId, aa.Length, 1, 10000, false, false);
        seeAudio.clip.SetData(aa, 0);
        seeAudio.mute = false;
        seeAudio.loop = false;
        seeAudio.Play();
    }

    float[] ToFloatArray(byte[] array)
    {
        // Reads 16-bit signed samples in the machine's byte order and scales them by 1/32768 into
        // [-1, 1); an odd trailing byte is dropped. Example: a sample of 16384 becomes 0.5, and
        // -32768 becomes -1.
        float[] dest = new float[array.Length / 2];

        for (int i = 0; i < dest.Length; i++)
        {
            dest[i] = BitConverter.ToInt16(array, i * 2) / 32768.0f;
        }

        return dest;
    }
}
