/*
 * Runs one round of a find-the-pieces game window: piece images are laid over a picture, each
 * click on a piece counts it as found, and when none remain the result goes to the upload manager,
 * which picks the next window. OnOpen looks up the controls, Init registers click handlers and
 * loads the prop counts, and in live mode RandomPoint places the pieces from UpLoadPrintStruct.
 * RefreshData then binds the four prop buttons and starts an UploadGameTime timer of 20 on the
 * static slider. While the guide window YinDaoWnd exists, isServer is false and three resource
 * textures are placed instead of downloaded ones. A prop with a count below one opens quick buy
 * instead of being used. Other handlers request the opponent's signature, voice, follow state and
 * barrage texts, and show or hide the scrolling barrage labels.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Threading;
using Assets.Script.Common;
using LitJson;

/// <summary>
/// Window singleton whose static members (SlidetTime, isBlessing) are shared with every caller, not
/// kept per window.
/// </summary>
public class UploadGameRunWnd : Window<UploadGameRunWnd>
{
    /// <summary>
    /// _itemIdlist, _itemNumlist, _itemBtn and _itemNumLabel are parallel lists: indexes 0 to 3
    /// belong to item ids 107, 104, 110 and 103, in the order GetGameItemIdAndNum sets.
    /// </summary>
    private List<int> _itemIdlist;//道具的ID的集合
    private List<int> _itemNumlist;//道具的个数集合

    /// <summary>
    /// Prop effect objects spawned by GameRunItemByte. Each is destroyed after its lifetime, and
    /// ObjYesOrNo blocks a new prop while any entry is still alive.
    /// </summary>
    private List<GameObject> _mItemObjects = new List<GameObject>();


    public GameObject _disParent;//得到barragelist集合中的素材图集合
    public GameObject _disPicParent;//得到集合中的图片集合
    /// <summary>
    /// Holds the child slots of _disParent (sprite pieces), while _mUploadPoint holds those of
    /// _disPicParent (texture pieces). GetdisGameObject fills both, and InitPoint puts print struct
    /// i into slot i of one of them.
    /// </summary>
    private List<GameObject> _mDifferentSpriteList = new List<GameObject>();
    private List<GameObject> _mUploadPoint = new List<GameObject>();
    /// <summary>
    /// Every piece InitPoint placed, in order. The magnifier takes from this list the last entry
    /// with no child objects, because a found piece gains a ClickTrue1 child in SurplusNum.
    /// </summary>
    private List<GameObject> all_disPoint = new List<GameObject>();//当前集合所有的素材

    private List<int> _pointId = new List<int>();//初始化的素材ID集合    

    /// <summary>
    /// Going by the code, this is the count of pieces still unfound. InitPoint counts it up,
    /// SurplusNum counts it down, and reaching 0 ends the round. When it is 0, the prop handlers
    /// skip their effect part.
    /// </summary>
    private int _mSurplusNum = 0;//初始化加载的素材集合

    /// <summary>
    /// Set by InitPoint to the number of pieces placed. CloseStop compares current against it, and
    /// Delo reports it.
    /// </summary>
    private int allPoint;//总共的碎片数
    public List<Print_Struct> UpLoadPrintStruct = new List<Print_Struct>();//USE barragelist的Print_Struct的类型

    private List<GameObject> _itemBtn;//下面道具按钮集合
    private List<UILabel> _itemNumLabel;//下面道具个数的UILabel集合
    private GameObject _mBottomSprite;//图片下面空白的精灵
    private GameObject mStop_Game;//下面停止按钮
    private GameObject mCloseDM;//关闭打开弹幕button
    /// <summary>
    /// True while barrage labels are shown. BtnCloseDMClick flips it.
    /// </summary>
    private bool DM = true;
    private UILabel mCloseDMLabel1;
    private GameObject mCloseDMUI;
    private GameObject mGameRunUI;//物理攻
    private GameObject mGiveFlower;//鲜花

    private UILabel mAllChipoints;//总共的碎片数
    private UILabel mCurrentChipoints;//当前
    private int current = 0;//当前输出的碎片

    public UITexture mTexture;//头像
    public GameObject mFollowBtn;//关注按钮
    public bool isFoll_type_Up = false;//0没关注    1关注

    public UILabel mAttackName;//昵称
    private UISprite mAttackSex;//性别
    private UILabel mQianming;//签名
    private int Deno;//分母       闯关数
    public int Member = 0;//分子    过关数

    public UILabel mMember;
    public UILabel mRank;

    private GameObject mXianHua;//鲜花
    /// <summary>
    /// The TweenRotation added by the latest showXianHua call. DesTween destroys this one.
    /// </summary>
    private TweenRotation mNowTween;

    private System.Timers.Timer t;
    public sbyte foll_type;
    public bool count;
    public bool isSuc;

    public List<Barrage_Struct> barrageList = new List<Barrage_Struct>();//弹幕

    //gameover不见
    private GameObject DisPlayBarrageUI;//显示弹幕
    /// <summary>
    /// Static, so it is shared by every caller. BuyPropCallBack sets it only around showProp, which
    /// makes the prop handlers skip their own use request and effect spawning.
    /// </summary>
    private static bool isBlessing = false;//是祝福者 

    #region 临时弹幕数据readheihei

    private GameObject mSendBarrBtn;//发送弹幕按钮

    private GameObject mReportBtn;//举报按钮

    /// <summary>
    /// Barrage texts copied from barrageList by GetBarragesData. CreataBarragesDatas reads this
    /// list with the same index it uses on barrageList.
    /// </summary>
    private List<string> Barrages = new List<string>();//弹幕数据需要从网络返回

    #endregion

    public static bool IsBlessing
    {
        get { return isBlessing; }
        set { isBlessing = value; }
    }

    /// <summary>
    /// Static slider shared by UploadGameTime and every timer lookup in this class. Init assigns
    /// it, so any handler that reads it needs Init to have run.
    /// </summary>
    public static UISlider SlidetTime = null;//当前所用时间
    /// <summary>
    /// False while the guide window YinDaoWnd exists. In that case the window uses local resources
    /// and fixed names instead of downloads.
    /// </summary>
    public static bool isServer { get { return !Window<YinDaoWnd>.Exist; } }

    public override string PrefabName
    {
        get { return "UploadGameRunWnd"; }
    }

    protected override bool OnOpen()
    {
        Member = Player.Currentss;
        Deno = Player.EnemyCheckpointIDArr.Count;
        // mReportBtn, mSendBarrBtn and mSoundsBtn are looked up before Init because Init registers
        // their click listeners. If these lines moved below Init, those fields would still be null
        // at registration.
        mMember = Control("Member").GetComponent<UILabel>();
        mRank = Control("Rank").GetComponentInChildren<UILabel>();
        mReportBtn = Control("ReportBtn");
        mSendBarrBtn = Control("SendBarrBtn");
        mSoundsBtn = Control("SoundsBtn");
        Init();
        if (isServer)
        {
            // Live mode only requests the round's picture data here. Pieces are placed later
            // through RandomPoint, not in OnOpen.
            AbsBehaviour<PublicMethod>.Instance.StartCoroutine(LoadAttackImag());
        }
        else
        {
            // In guide mode the barrages start hidden: DM starts true, so this call flips it to
            // OFF.
            BtnCloseDMClick(mCloseDMUI);
            LoadAtack();
            // testInitAllPoint calls RefreshData, which adds the UploadGameTime component that the
            // Start = false line below looks up.
            testInitAllPoint();
        }
        Get_isFoll_type();
        GetBarragesData();
        getVoice();
        mMember.text = Member.ToString();
        // Shows progress as Member over Deno. For example, Currentss 2 with 5 checkpoints shows
        // "2" and " /  5".
        Control("DenominatorLabel").GetComponent<UILabel>().text = " /  " + Deno;
        AbsBehaviour<PublicMethod>.Instance.StartCoroutine(CreataBarragesDatas());
        if (isServer)
        {
            AbsBehaviour<PublicMethod>.Instance.StartCoroutine(LoadImgID(Player.EnemyId));
        }
        else
        {
            mTexture.mainTexture = U.getDefaultIcon(2);
        }

        if (!isServer)
        {
            // Guide mode keeps the timer paused after RefreshData started it.
            UploadGameRunWnd.SlidetTime.gameObject.GetComponent<UploadGameTime>().Start = false;
        }
        return base.OnOpen();
    }

    //调试函数
    public static void testUpload()
    {
        // Debug entry: it seeds Player with one checkpoint (UploadId 1), current id 1 and
        // Currentss 1, so OnOpen shows 1 / 1, then opens the window if it is not already open.
        Player.Currentss = 1;
        var list = new List<UploadFlower_Struct>();
        list.Add(new UploadFlower_Struct() { UploadId = 1 });
        Player.EnemyCheckpointIDArr = list;
        Player.CurrentId = 1;
        if (!Window<UploadGameRunWnd>.Exist)
        {
            Window<UploadGameRunWnd>.Instance.Open();
        }
    }

    private void Slider()
    {
        Log4NetUitl.unityLog("dddd");
    }

    private void GetBarragesData()
    {
        // Sends the barrage request. The copy below reads barrageList as it stands when this
        // method runs.
        GetUploadBarrageCTOS getUploadBarragge = new GetUploadBarrageCTOS(Player.CurrentId);
        LinkWriteOnlyPacket.writePacket(Player.Ip, getUploadBarragge.getWriteData());
        if (barrageList.Count != 0)
        {
            Barrages.Clear();
            for (int i = 0; i < barrageList.Count; i++)
            {
                Barrages.Add(barrageList[i].Content);
            }
        }
        else
        {

        }

    }

    //弹幕生成协程
    private System.Collections.IEnumerator CreataBarragesDatas()
    {
        // Spawns one scrolling label per barrage entry, one per second. Each starts at a random
        // height from 0 to 497 (the int Range excludes 498) and tweens once from x 1198 to x -1097
        // after a 0.5 to 0.8 second delay. Barrages must hold at least barrageList.Count entries,
        // since both lists are read with i.
        for (var i = 0; i < barrageList.Count; i++)
        {
            var gos = Instantiate(Resources.Load("BarrageUI")) as GameObject;
            var position_y = UnityEngine.Random.Range(0, 498);
            var del = UnityEngine.Random.Range(0.5f, 0.8f);
            if (gos != null)
            {
                gos.transform.parent = DisPlayBarrageUI.transform;
                gos.transform.localScale = Vector3.one;
                gos.transform.localPosition = new Vector3(1198, position_y, 0);
                gos.GetComponent<UILabel>().text = Barrages[i];
                gos.GetComponent<TweenPosition>().@from = new Vector3(1198, position_y, 0);
                gos.GetComponent<TweenPosition>().to = new Vector3(-1097, position_y, 0);
                gos.GetComponent<TweenPosition>().style = UITweener.Style.Once;
                gos.GetComponent<TweenPosition>().delay = del;
                // The one-second wait sits inside the null check, so if the prefab fails to load
                // the loop moves to the next entry at once.
                yield return new WaitForSeconds(1);
            }
        }
    }


    #region 好友列表

    /// <summary>
    /// 获取是否关注
    /// </summary>
    private void Get_isFoll_type()
    {
        // The OkOrNo marker shows isFoll_type_Up as it stands right after U.GameFollow returns.
        U.GameFollow(Player.EnemyId);
        if (!isFoll_type_Up)
        {
            mFollowBtn.transform.FindChild("OkOrNo").gameObject.SetActive(false);
        }
        else
        {
            mFollowBtn.transform.FindChild("OkOrNo").gameObject.SetActive(true);
        }
    }

    public void head_UploadGame()
    {
        // Friend photo bytes take priority, and LoadImage replaces the 200x200 starting size with
        // the image's own size. Without a photo, Handle 1 picks window_xinzhu_32 and any other
        // value picks window_xinzhu_31.
        if (User.Photofriend.Length != 0)
        {
            Texture2D img = new Texture2D(200, 200, TextureFormat.RGB24, false);
            img.LoadImage(User.Photofriend);
            mTexture.mainTexture = img;
        }
        else if (User.Handle == 1)
        {
            Texture2D head = Resources.Load("window_xinzhu_32", typeof(Texture2D)) as Texture2D;
            mTexture.mainTexture = head;
        }
        else
        {
            Texture2D head = Resources.Load("window_xinzhu_31", typeof(Texture2D)) as Texture2D;
            mTexture.mainTexture = head;
        }
    }

    System.Collections.IEnumerator LoadImgID(long id)
    {
        // Posts the head-image request packet through WWW and passes the raw reply to
        // HttpHandler.messageReceived. A transport error only shows a message box.
        var getUploadImg = new GetOpenHeadCTOS(11, id);
        var www = new WWW(Player.Ip, getUploadImg.getWriteData());
        yield return www;
        if (www.error != null)
        {
            Window<MessageBoxWnd>.Instance.Show("资源加载失败");
        }
        else if (www.isDone)
        {
            // 解析数据
            HttpHandler.messageReceived(www.bytes);
        }
    }

    #endregion

    private void InitClick()
    {

    }

    public void LoadAtack()
    {
        // Live mode reads the persistent assets path, the path gap and then CurrentId plus .png
        // from disk; for example, CurrentId 42 gives a file ending in 42.png. One texture is
        // shared by the Bottom and Top controls, while guide mode loads two fixed resources
        // instead.
        Texture2D tex = new Texture2D(400, 600, TextureFormat.RGB24, false);
        if (isServer)
        {
            string url = AssetBundleLoger.ApplicationPersistentAssets + AssetBundleLoger.GetPathGap();
            string s = url + Player.CurrentId + ".png";
            byte[] pngData = U.ReadPNG(s);
            tex.LoadImage(pngData);
            _mBottomSprite.GetComponent<UITexture>().mainTexture = tex;
            Control("Top").GetComponent<UITexture>().mainTexture = tex;
        }
        else
        {
            _mBottomSprite.GetComponent<UITexture>().mainTexture = Resources.Load<Texture2D>("zhuceyindao/ee_03");
            Control("Top").GetComponent<UITexture>().mainTexture = Resources.Load<Texture2D>("zhuceyindao/e_03");
        }

    }

    // 下载卡牌图片
    System.Collections.IEnumerator LoadAttackImag()
    {
        // Same request and reply pattern as LoadImgID, but with a GetStubbleCTOS built for the
        // current upload id.
        var getStubble = new GetStubbleCTOS(Player.CurrentId);
        var www = new WWW(Player.Ip, getStubble.getWriteData());
        yield return www;
        if (www.error != null)
        {
            Window<MessageBoxWnd>.Instance.Show("资源加载失败");
        }
        else if (www.isDone)
        {
            // 解析数据
            HttpHandler.messageReceived(www.bytes);
        }
    }

    /// <summary>
    /// 初始化加载
    /// </summary>
    private void Init()
    {
        // Sets the audio state to type 1 and raises isChange. Other handlers set 2 when pausing or
        // opening barrage input, and 7 for the star prop.
        AudioSourceManager.type = 1;
        AudioSourceManager.isChange = true;
        DisPlayBarrageUI = Control("DisPlayBarrageUI");//显示弹幕
        _disParent = Control("DifferentSpriteList");
        _disPicParent = Control("DifferentSpriteText");
        SlidetTime = Control("SliderBG").GetComponent<UISlider>();
        _mBottomSprite = Control("Bottom");
        mStop_Game = Control("Stop_Game");
        mGiveFlower = Control("GiveFlower");
        // With no flowers left, the button shows the diamond price of item 300 at 0.8 scale, with
        // its background shown. Otherwise it shows the flower count at 1.2 scale. showdown repeats
        // this check after each gift.
        if (Player.Flowers < 1)
        {
            mGiveFlower.GetComponent<UISprite>().spriteName = "Icon_06";
            mGiveFlower.transform.localScale = new Vector3(0.8F, 0.8F);
            mGiveFlower.transform.FindChild("GiveFlowerBG").gameObject.SetActive(true);
            mGiveFlower.transform.FindChild("GiveFlowerBG").localScale = new Vector3(1.6F, 1.6F);
            mGiveFlower.GetComponentInChildren<UILabel>().text = "X " + Singleton<ItemBaseManager>.Instance.GetItem(300).Diamonds;
        }
        else
        {
            mGiveFlower.GetComponentInChildren<UILabel>().text = "X " + Player.Flowers;
            mGiveFlower.transform.localScale = new Vector3(1.2F, 1.2F);
        }
        mCloseDM = Control("CloseDM");
        mCloseDMUI = Control("CloseDMUISprite");
        mCloseDMLabel1 = Control("CloseDMLabel1").GetComponent<UILabel>();
        mGameRunUI = Control("UploadGameRunUI");
        mAllChipoints = Control("AllChipoints").GetComponent<UILabel>();
        mCurrentChipoints = Control("CurrentChipoints").GetComponent<UILabel>();
        mCurrentChipoints.text = current.ToString();
        mTexture = Control("Texture").GetComponent<UITexture>();
        mFollowBtn = Control("FollowBtn");
        mAttackName = Control("AttackName").GetComponent<UILabel>();
        mAttackSex = Control("AttackSex").GetComponent<UISprite>();
        mQianming = Control("Qianming").GetComponent<UILabel>();
        //道具按钮
        _itemBtn = new List<GameObject>();
        _itemBtn.Add(Control("BtnProp_01"));
        _itemBtn.Add(Control("BtnProp_02"));
        _itemBtn.Add(Control("BtnProp_03"));
        _itemBtn.Add(Control("BtnProp_04"));
        //道具个数
        _itemNumLabel = new List<UILabel>();
        _itemNumLabel.Add(Control("Prop_01NumLabel").GetComponent<UILabel>());
        _itemNumLabel.Add(Control("Prop_02NumLabel").GetComponent<UILabel>());
        _itemNumLabel.Add(Control("Prop_03NumLabel").GetComponent<UILabel>());
        _itemNumLabel.Add(Control("Prop_04NumLabel").GetComponent<UILabel>());

        UIEventListener.Get(mStop_Game).onClick = BtnStop_GameClick;
        UIEventListener.Get(mCloseDMUI).onClick = BtnCloseDMClick;
        UIEventListener.Get(mFollowBtn).onClick = FollowBtn_Click;
        UIEventListener.Get(mGiveFlower).onClick = GiveFlower_Click;
        UIEventListener.Get(mReportBtn).onClick = ReportBtnClick;
        UIEventListener.Get(mSendBarrBtn).onClick = OnOpenBarage;
        UIEventListener.Get(mSoundsBtn).onClick = mSoundsBtnClick;

        // Order matters: the slots must be collected and hidden before InitPoint fills them, and
        // the item ids must exist before RefreshPropCount reads them.
        GetdisGameObject();//得到所有集合
        GetGameItemIdAndNum();//得到所有道具的个数
        SetQianMing();
        if (isServer)
        {
            mAttackName.text = User.Attackname;
        }
        else
        {
            mAttackName.text = "快乐的小明";
        }
        // Handle 1 picks haoyou_10 as the sex icon; any other value picks haoyou_09.
        if (User.Handle == 1)
        {
            mAttackSex.spriteName = "haoyou_10";
        }
        else
        {
            mAttackSex.spriteName = "haoyou_09";
        }
        mXianHua = Control("XianHua");
        SetRank();
    }

    /// <summary>
    /// 请求
    /// </summary>
    private void SetQianMing()
    {
        // Only sends the request. The text arrives later through ShowQianMing.
        GetOpenAutographCTOS getOpenAutograph = new GetOpenAutographCTOS(6, Player.EnemyId);
        LinkWriteOnlyPacket.writePacket(Player.Ip, getOpenAutograph.getWriteData());
    }

    /// <summary>
    /// 显示
    /// </summary>
    /// <param name="autograph"></param>
    public void ShowQianMing(string autograph)
    {
        // A null or empty signature both fall back to the fixed default text.
        if (autograph != string.Empty && autograph != null)
        {
            mQianming.text = autograph;
        }
        else
        {
            mQianming.text = "这个人很懒，所以没有签名！";
        }
    }

    /// <summary>
    /// 鲜花点击送鲜花
    /// </summary>
    /// <param name="go"></param>
    void GiveFlower_Click(GameObject go)
    {
        // With no flowers left, a flower costs the diamond price of item 300. If the player can't
        // afford it, the stop and shop flow runs. If they can, the diamonds are taken when the
        // server confirms the gift (GlobalPointShopManager.SendFlowers).
        if (Player.Flowers < 1)
        {
            if (Player.Diamond < (int)Singleton<ItemBaseManager>.Instance.GetItem(300).Diamonds)
            {

                Window<MessageBoxWnd>.Instance.Show("对不起您的钻石不足,是否前往充值？");
                Window<MessageBoxWnd>.Instance.OnClickedOk = delegate(GameObject gos)
                {

                    // The stop handler runs first, which pauses the timer and opens GameStopWnd.
                    // Then the window hides and the shop opens on its diamond tab, with all three
                    // tab buttons hidden.
                    BtnStop_GameClick(null);
                    Hide();
                    Global.IsOpenGame = 1;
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
                // The collider stays off until showdown turns it back on, so the button can't send
                // a second gift while one is pending.
                mGiveFlower.GetComponent<BoxCollider>().enabled = false;
                MainScript.FlowerType = 1;

                string str = "消耗钻石X ";
                str = LocalizationUtil.getKey(str);
                Window<MessageBoxWnd>.Instance.Show(str + Singleton<ItemBaseManager>.Instance.GetItem(300).Diamonds, MessageBoxWnd.StyleExt.Alpha);
                // This local hides the foll_type field. The third request argument is 1 on this
                // diamond path and 0 when an owned flower is spent.
                sbyte foll_type = 1;
                AddFlowersCTOS addFlowers = new AddFlowersCTOS(Player.EnemyId, 1, foll_type, 2, 0);
                LinkWriteOnlyPacket.writePacket(Player.Ip, addFlowers.getWriteData());
            }


        }
        else
        {
            mGiveFlower.GetComponent<BoxCollider>().enabled = false;
            MainScript.FlowerType = 1;
            sbyte flowerType = 0;
            AddFlowersCTOS addFlowers = new AddFlowersCTOS(Player.EnemyId, 1, flowerType, 2, 0);
            LinkWriteOnlyPacket.writePacket(Player.Ip, addFlowers.getWriteData());
        }

    }

    /// <summary>
    /// Adds a fresh TweenRotation on every call, copying the curve of the one already on mXianHua,
    /// and spins from 0 to 240 degrees over 1.4 seconds. DesTween removes only the added tween, so
    /// the one the curve is copied from stays.
    /// </summary>
    private void showXianHua()
    {
        mXianHua.SetActive(true);
        TweenRotation trmodel = mXianHua.GetComponent<TweenRotation>();
        TweenRotation nt = mXianHua.AddComponent<TweenRotation>();
        nt.from = new Vector3(0, 0, 0);
        nt.to = new Vector3(0, 0, 240);
        nt.duration = 1.4f;
        nt.callWhenFinished = "DesTween";
        nt.onFinished.Add(new EventDelegate(DesTween));
        nt.animationCurve = trmodel.animationCurve;
        nt.Play(true);
        mNowTween = nt;
    }

    void DesTween()
    {
        Destroy(mNowTween);
        mXianHua.SetActive(false);
    }
    //应答
    public void showdown()
    {
        // Handles the reply to a flower gift: it clears FlowerType, plays the spin, refreshes the
        // button the same way Init does, turns it back on and counts the gift in
        // Player.GiveFlowerNum.
        MainScript.FlowerType = 0;
        showXianHua();
       
        if (Player.Flowers < 1)
        {
            mGiveFlower.GetComponent<UISprite>().spriteName = "Icon_06";
            mGiveFlower.transform.localScale = new Vector3(0.8F, 0.8F);
            mGiveFlower.transform.FindChild("GiveFlowerBG").gameObject.SetActive(true);
            mGiveFlower.transform.FindChild("GiveFlowerBG").localScale = new Vector3(1.6F, 1.6F);
            mGiveFlower.GetComponentInChildren<UILabel>().text = "X " + Singleton<ItemBaseManager>.Instance.GetItem(300).Diamonds;
        }
        else
        {
            mGiveFlower.GetComponentInChildren<UILabel>().text = "X " + Player.Flowers;
            mGiveFlower.transform.localScale = new Vector3(1.2F, 1.2F);
        }
        mGiveFlower.GetComponent<BoxCollider>().enabled = true;

        Player.GiveFlowerNum++;
    }

    void BtnCloseDMClick(GameObject go)
    {
        // ON places the switch at x 493 and shows the barrages. OFF places it at x 447 and hides
        // them.
        if (DM == true)
        {
            mCloseDM.transform.localPosition = new Vector3(447, -118.1F);
            mCloseDMLabel1.text = "OFF";
            DisPlayBarrageUI.SetActive(false);
            DM = false;
        }
        else
        {
            mCloseDM.transform.localPosition = new Vector3(493, -118.1F);
            mCloseDMLabel1.text = "ON";
            DisPlayBarrageUI.SetActive(true);
            DM = true;
        }
    }

    void FollowBtn_Click(GameObject go)
    {
        // The OkOrNo child also serves as the followed flag. While it is hidden, the follow
        // request is always sent, but the label, marker and toast change only if the foll_type
        // field is non-zero at click time.
        if (!go.transform.FindChild("OkOrNo").gameObject.activeSelf)
        {
            Log4NetUitl.unityLog("关注");
            var addFollow = new AddFollowCTOS(Player.EnemyId);
            LinkWriteOnlyPacket.writePacket(Player.Ip, addFollow.getWriteData());
            if (foll_type != 0)
            {
                go.transform.FindChild("FollowType").GetComponent<UILabel>().text = "已关注";
                go.transform.FindChild("OkOrNo").gameObject.SetActive(true);
                Window<MessageBoxWnd>.Instance.Show("成功关注" + User.Attackname, MessageBoxWnd.StyleExt.Alpha);
            }
        }
        else
        {
            Window<MessageBoxWnd>.Instance.Show("已经关注过" + User.Attackname, MessageBoxWnd.StyleExt.Alpha);
        }
    }

    /// <summary>
    /// 刷新数据
    /// </summary>
    private void RefreshData()
    {
        //更新道具个数
        RefreshPropCount();
        // Clicks on the bottom picture, rather than on a piece, play the miss effects in
        // ErrorClick.
        UIEventListener.Get(_mBottomSprite).onClick = ErrorClick;
        UIEventListener.Get(_itemBtn[0]).onClick = BtnProp_01Click;
        UIEventListener.Get(_itemBtn[1]).onClick = BtnProp_02Click;
        UIEventListener.Get(_itemBtn[2]).onClick = BtnProp_03Click;
        UIEventListener.Get(_itemBtn[3]).onClick = BtnProp_04Click;
        // RefreshProp is appended after each handler so the counts redraw after every press.
        // GetPropNum may later replace the whole onClick with a quick-buy lambda, which drops
        // both.
        for (int i = 0; i < _itemBtn.Count; i++)
        {
            UIEventListener.Get(_itemBtn[i]).onClick += new UIEventListener.VoidDelegate(RefreshProp);
        }

        // Handlers are bound before the timer starts. The added timer gets a Timer of 20 and its
        // Start flag set to true.
        UploadGameRunWnd.SlidetTime.gameObject.AddComponent<UploadGameTime>();
        UploadGameTime componets = (UploadGameTime)UploadGameRunWnd.SlidetTime.gameObject.GetComponent<UploadGameTime>();
        componets.Slider = UploadGameRunWnd.SlidetTime;
        componets.Timer = 20;
        componets.Start = true;

    }

    void RefreshProp(GameObject go)
    {
        RefreshPropCount();
    }

    /// <summary>
    /// 刷新技能数量
    /// </summary>
    void RefreshPropCount()
    {
        // Uses index i across the four parallel lists: the button sprite comes from the item's
        // Icon, then GetPropNum draws either the count or the buy price.
        for (int i = 0; i < _itemBtn.Count; i++)
        {
            string spriteName = Singleton<ItemBaseManager>.Instance.GetItem(_itemIdlist[i]).Icon;
            _itemBtn[i].GetComponent<UISprite>().spriteName = spriteName;
            GetPropNum(_itemNumlist[i], _itemNumLabel[i], _itemIdlist[i]);
        }
    }

    private void SetRank()
    {
        // Shows the opponent level; for example, EnemyLevel 7 gives "Lv.7".
        mRank.text = "Lv." + Player.EnemyLevel.ToString();
    }

    /// <summary>
    /// 随机
    /// </summary>
    public void RandomPoint()
    {
        // Public entry for placing the pieces. It only calls InitPoint.
        InitPoint();
    }

    private void InitPoint()
    {
        // Resets the count, then puts each print struct i into slot i of one list. An ImageId
        // below the package item count becomes a package sprite; any larger id becomes a
        // downloaded texture.
        _mSurplusNum = 0;
        for (int i = 0; i < UpLoadPrintStruct.Count; i++)
        {
            Print_Struct print = UpLoadPrintStruct[i];
            if (print.ImageId < Singleton<PackageManager>.Instance.GetAllItem().Length)
            {
                string spriteName = Singleton<PackageManager>.Instance.GetItem(print.ImageId).Picture;
                _mDifferentSpriteList[i].GetComponent<UISprite>().spriteName = spriteName;
                _mDifferentSpriteList[i].transform.localPosition = new Vector3(print.Xprint, print.Yprint, 0);
                _mDifferentSpriteList[i].gameObject.SetActive(true);
                all_disPoint.Add(_mDifferentSpriteList[i]);
                // MakePixelPerfect runs before the zoom is applied, so the scale that remains is
                // the one from the print struct.
                _mDifferentSpriteList[i].GetComponent<UISprite>().MakePixelPerfect();
                _mDifferentSpriteList[i].transform.localScale = new Vector3(print.Zoom_x, print.Zoom_y, 0);
                _mDifferentSpriteList[i].transform.localEulerAngles = new Vector3(0, 0f, print.RotationAngle);
                UIEventListener.Get(_mDifferentSpriteList[i]).onClick = OnclikSurplusNum;
                _mSurplusNum++;
            }
            else
            {
                long s = print.ImageId;
                long b = 100;
                int i1 = 10000;
                // The download folder key is the id rounded down to a multiple of 10000. For
                // example, ImageId 123456 gives b 120000, and both values go to DownPointLists as
                // strings.
                b = s - s % i1;
                _mUploadPoint[i].GetComponent<UITexture>().mainTexture = AbsBehaviour<PublicMethod>.Instance.DownPointLists(b.ToString(), s.ToString(), 0);
                _mUploadPoint[i].transform.localPosition = new Vector3(print.Xprint, print.Yprint, 0);
                _mUploadPoint[i].gameObject.SetActive(true);
                all_disPoint.Add(_mUploadPoint[i]);
                _mUploadPoint[i].transform.localScale = new Vector3(print.Zoom_x, print.Zoom_y, 0);
                _mUploadPoint[i].transform.localEulerAngles = new Vector3(0, 0f, print.RotationAngle);
                UIEventListener.Get(_mUploadPoint[i]).onClick = OnclikSurplusNum;
                _mSurplusNum++;
            }
        }

        // The label and allPoint both take the placed count, so CloseStop and Delo see the same
        // total. RefreshData then starts the timer.
        mAllChipoints.text = _mSurplusNum.ToString();
        allPoint = _mSurplusNum;
        RefreshData();
    }

    private void testInitAllPoint()
    {
        // Guide round: three fixed resource textures, each with a position, a size and a slot
        // index from 0 to 2. Only the label is set to 3 here.
        initTestPoint("3q_01", -322, -250, 380, 153, 0);
        initTestPoint("3q_02", 053, -160, 333, 334, 1);
        initTestPoint("3q_03", -290, 156, 374, 339, 2);
        mAllChipoints.text = "3";
        RefreshData();
    }

    private void initTestPoint(string texName, float px, float py, int sx, int sy, int index)
    {
        // Adds a UITexture over the slot's sprite and sizes both it and the BoxCollider to sx by
        // sy, so clicks match the image. It also copies the sprite depth so the texture draws at
        // the same layer.
        var s1 = _mDifferentSpriteList[index].GetComponent<UISprite>();
        var t1 = _mDifferentSpriteList[index].AddComponent<UITexture>();
        var b1 = _mDifferentSpriteList[index].GetComponent<BoxCollider>();
        t1.mainTexture = Resources.Load<Texture2D>("zhuceyindao/" + texName);
        t1.width = sx;
        t1.height = sy;
        b1.size = new Vector3(sx, sy, 0);
        _mDifferentSpriteList[index].GetComponent<UITexture>().depth = s1.depth;
        _mDifferentSpriteList[index].transform.localPosition = new Vector3(px, py);
        _mDifferentSpriteList[index].transform.localScale = Vector3.one;
        _mDifferentSpriteList[index].gameObject.SetActive(true);
    }

    #region 查询道具个数

    /// <summary>
    /// 查询数量
    /// </summary>
    private void GetGameItemIdAndNum()
    {
        // This order fixes the button mapping: 107 magnifier, 104 clock, 110 star, and 103 the
        // fourth slot. The counts are read fresh from Player on every call, which is why the prop
        // handlers call this again after a use.
        _itemIdlist = new List<int>() { 107, 104, 110, 103 };
        _itemNumlist = new List<int>() { Player.Magnifier, Player.Clock, Player.Star, Player.ExpX2 };
        RefreshPropCount();
    }

    private float GamaitemCd(int id)
    {
        // The (int) cast drops any fraction of the item's Cd; for example, 2.5 becomes 2.0.
        float cd = (int)Singleton<ItemBaseManager>.Instance.GetItem(id).Cd;
        return cd;
    }

    private Vector3 GameItemVector3(int id)
    {
        Vector3 v3 = new Vector3();

        return v3;
    }

    private static int GameItemTime(int id)
    {
        // Every prop effect lives 1 second. This is the lifetime GameRunItemByte passes to
        // Destroy, and so the span during which ObjYesOrNo blocks other props.
        int s = 1;
        return s;
    }

    private static string GameTtemUrl(int id)
    {
        // PresetUrl serves as the Resources path of the prop's effect prefab and as the name
        // GameRunItemByte compares with Lock.
        return Singleton<ItemBaseManager>.Instance.GetItem(id).PresetUrl;
    }
    #endregion



    #region 六大功能点击

    /// <summary>
    /// 放大镜
    /// </summary>
    /// <param name="go"></param>
    private void BtnProp_01Click(GameObject go)
    {



        // Outside the buy callback, a prop needs no live effect object. It also needs an owned
        // item, in which case Setmessage sends the use request; with none owned, Setmessage opens
        // quick buy and the handler stops.
        if (!isBlessing)
        {
            if (!ObjYesOrNo(GameTtemUrl(_itemIdlist[0])))
            {
                return;
            }
            if (!Setmessage(_itemIdlist[0], _itemNumlist[0])) //设置UI
            {
                return;
            }
        }
        GetGameItemIdAndNum();
        int index = 0;
        if (_mSurplusNum != 0)
        {
            // Keeps the last entry with no child objects, since a found piece carries the
            // ClickTrue1 child added by SurplusNum. If every entry has children, index stays 0.
            for (int i = 0; i < all_disPoint.Count; i++)
            {
                if (all_disPoint[i].transform.childCount == 0)
                {
                    index = i;
                }
            }
            GameObject ob = all_disPoint[index];
            // Counts the piece exactly like a click would: SurplusNum, current++, CloseStop and
            // the label update.
            SurplusNum(ob);
            U.GameItemcD(go, GamaitemCd(_itemIdlist[0]));
            if (!isBlessing)
            {
                GameRunItemByte(_itemNumlist[0], GameTtemUrl(_itemIdlist[0]), _itemNumLabel[0],
                    Control("Top"), Vector3.zero, Vector3.one, GameItemTime(_itemIdlist[0]), _itemIdlist[0]);
            }
            current++;
            CloseStop();
            mCurrentChipoints.text = current.ToString();
        }

    }
    /// <summary>
    /// 时钟
    /// </summary>
    /// <param name="go"></param>
    private void BtnProp_02Click(GameObject go)
    {
        // The component is added before the checks, so it is added even when the handler returns
        // early.
        UploadGameRunWnd.SlidetTime.gameObject.AddComponent<UploadGameTime>();

        UploadGameTime componets =
            (UploadGameTime)
                UploadGameRunWnd.SlidetTime.gameObject.GetComponent<UploadGameTime>();

        if (!isBlessing)
        {
            if (!ObjYesOrNo(GameTtemUrl(_itemIdlist[1])))
            {
                return;
            }
            if (!Setmessage(_itemIdlist[1], _itemNumlist[1])) //设置UI
            {
                return;
            }
        }
        GetGameItemIdAndNum();
        if (_mSurplusNum != 0)
        {
            // Raises the slider by 5 / Timer, capped at 1. Delo later reports the slider value as
            // the round's time.
            componets.Slider.value += 5 / componets.Timer;
            if (componets.Slider.value > 1)
            {
                componets.Slider.value = 1;
            }
            U.GameItemcD(go, GamaitemCd(_itemIdlist[1]));
            if (!isBlessing)
            {
                GameRunItemByte(_itemNumlist[1], GameTtemUrl(_itemIdlist[1]), _itemNumLabel[1], Control("Top"),
                    Vector3.zero, Vector3.one, GameItemTime(_itemIdlist[1]), _itemIdlist[1]);
            }
        }

    }
    /// <summary>
    /// 星星
    /// </summary>
    /// <param name="go"></param>
    private void BtnProp_03Click(GameObject go)
    {
        if (!isBlessing)
        {
            if (!ObjYesOrNo(GameTtemUrl(_itemIdlist[2])))
            {
                return;
            }
            if (!Setmessage(_itemIdlist[2], _itemNumlist[2])) //设置UI
            {
                return;
            }
        }
        GetGameItemIdAndNum();
        if (_mSurplusNum != 0)
        {

            // Unlike the other props, the star spawns no effect object. It only redraws its count,
            // opens GiftBagWnd on the picture-piece parent and switches the audio to type 7.
            U.GameItemcD(go, GamaitemCd(_itemIdlist[2]));
            if (!isBlessing)
            {
                if (_itemNumLabel[2] != null)
                {
                    GetPropNum(_itemNumlist[2], _itemNumLabel[2], _itemIdlist[2]);
                }
            }
            Window<GiftBagWnd>.Instance.Init(_disPicParent.transform);
            AudioSourceManager.isChange = true;
            AudioSourceManager.type = 7;
        }

    }

    public void BtnProp_04Click(GameObject go)
    {
        // count is set before the checks, so it becomes true even when the use does not go ahead.
        count = true;
        if (!isBlessing)
        {
            if (!ObjYesOrNo(GameTtemUrl(_itemIdlist[3])))
            {
                return;
            }
            if (!Setmessage(_itemIdlist[3], _itemNumlist[3])) //设置UI
            {
                return;
            }
        }
        GetGameItemIdAndNum();

        if (_mSurplusNum != 0)
        {

            U.GameItemcD(go, GamaitemCd(_itemIdlist[3]));
            if (!isBlessing)
            {
                GameRunItemByte(_itemNumlist[3], GameTtemUrl(_itemIdlist[3]), _itemNumLabel[3], Control("Top"),
                    Vector3.zero, Vector3.one, GameItemTime(_itemIdlist[3]), _itemIdlist[3]);
            }

        }

    }

    private void SurplusNum(GameObject go, bool tf = false)
    {
        //伴随粒子特效

        _mSurplusNum--;
        // The effect instance goes under the piece. Its BGSprite child is moved to the bottom
        // picture, hidden when tf is true, and removed after 1 second, while the rest stays on the
        // piece.
        var ob = Instantiate(Resources.Load("ClickTrue1")) as GameObject;
        if (ob != null)
        {
            GameObject bg = ob.transform.FindChild("BGSprite").gameObject;
            ob.transform.parent = go.transform;
            ob.transform.localPosition = Vector3.zero;
            ob.transform.localScale = new Vector3(1, 1, 1);

            bg.transform.parent = _mBottomSprite.transform;
            bg.transform.localPosition = Vector3.zero;
            bg.transform.localScale = new Vector3(1, 1, 1);
            if (tf)
            {
                bg.SetActive(false);
            }
            Destroy(bg, 1);
        }


        #region 定位后不可点击
        // Removing the listener makes the piece unclickable, so one piece can't be counted twice.
        Destroy(go.GetComponent<UIEventListener>());
        #endregion
        // On the last piece, the timer component is destroyed so the slider stops, and Delo runs
        // after 1 second.
        if (_mSurplusNum == 0)
        {
            UploadGameTime componets =
             (UploadGameTime)
                 UploadGameRunWnd.SlidetTime.gameObject.GetComponent<UploadGameTime>();

            Destroy(componets);

            DelayDo.DelayDoWithTime("等待", Delo, 1);

        }
    }

    private void Delo()
    {
        // Reports the slider value and the total piece count, then lets StartNext decide. 13001
        // reopens FlowersWnd, closing an existing one first; 13002 opens LevelSucceedWnd; any
        // other value opens nothing.
        Player.GetGetUploadManager().AddTime(SlidetTime.value);
        Player.GetGetUploadManager().AddPointCount(allPoint);
        int type = Player.GetGetUploadManager().StartNext();

        #region 切换到下一关或者结束关卡
        if (type == 13001)
        {
            if (Window<FlowersWnd>.Exist)
            {
                Window<FlowersWnd>.Instance.Close(true);
            }
            Window<FlowersWnd>.Instance.Open();

        }
        else if (type == 13002) //结束
        {
            Window<LevelSucceedWnd>.Instance.Open();
        }
        #endregion
    }
    #endregion

    /// <summary>
    /// 停止按钮
    /// </summary>
    /// <param name="go"></param>
    private void BtnStop_GameClick(GameObject go)
    {
        // Pauses the timer only if one exists, since there is none before RefreshData runs. It
        // then opens GameStopWnd and sets audio type 2.
        UploadGameTime componets =
            (UploadGameTime)
                UploadGameRunWnd.SlidetTime.gameObject.GetComponent<UploadGameTime>();

        if (componets != null)
        {
            componets.Start = false;
        }
        Window<GameStopWnd>.Instance.Open();
        AudioSourceManager.isChange = true;
        AudioSourceManager.type = 2;
    }

    /// <summary>
    /// Click on a piece: the same counting path the magnifier uses.
    /// </summary>
    public void OnclikSurplusNum(GameObject go)
    {
        SurplusNum(go);
        current++;
        CloseStop();
        mCurrentChipoints.text = current.ToString();
    }
    /// <summary>
    /// 得到不同的素材图集合和预置图片集合
    /// </summary>
    private void GetdisGameObject()
    {
        // Both lists are cleared first so a second call does not duplicate slots. Every child
        // starts hidden until InitPoint shows it.
        _mDifferentSpriteList.Clear();
        _mUploadPoint.Clear();
        for (int i = 0; i < _disParent.transform.childCount; i++)
        {
            _mDifferentSpriteList.Add(_disParent.transform.GetChild(i).gameObject);
            _disParent.transform.GetChild(i).gameObject.SetActive(false);
        }
        for (int i = 0; i < _disPicParent.transform.childCount; i++)
        {
            _mUploadPoint.Add(_disPicParent.transform.GetChild(i).gameObject);
            _disPicParent.transform.GetChild(i).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 点击了面板以外的界面播放特效及音效
    /// </summary>
    private void ErrorClick(GameObject go)
    {

        // Miss feedback: two effect prefabs placed under the clicked object, each destroyed after
        // 2 seconds.
        GameObject ob = Instantiate(Resources.Load("ClickFalse")) as GameObject;
        if (ob != null)
        {
            ob.transform.parent = go.transform;

            ob.transform.localPosition = Vector3.zero;
            ob.transform.localScale = new Vector3(1, 1, 1);
        }
        Destroy(ob, 2f);
        GameObject obb = Instantiate(Resources.Load("NotClickFalse")) as GameObject;
        if (obb != null)
        {
            obb.transform.parent = go.transform;
            obb.transform.localPosition = Vector3.zero;
            obb.transform.localScale = new Vector3(1, 1, 1);
        }
        Destroy(obb, 2f);
    }

    /// <summary>
    /// 个数注释书写
    /// </summary>
    /// <param name="propNum"></param>
    /// <param name="propLabel"></param>
    private void GetPropNum(int propNum, UILabel propLabel, int propId)
    {
        // isBuy means none owned and quick buy off. In that case the count label is blank and the
        // diamond price shows, in red when Player.Diamond is below it (5 diamonds against a price
        // of 8 is red). With no shop entry, it shows X 10.
        bool isBuy = propNum < 1 && !Global.quickBuyState;
        propLabel.text = isBuy ? string.Empty : propNum.ToString();
        if (isBuy)
        {
            propLabel.transform.FindChild("ZuanSprite").gameObject.SetActive(true);
            UILabel zuanLabel = propLabel.transform.FindChild("ZuanLabel").GetComponent<UILabel>();
            var shop = U.GetShoppingItem(Singleton<ShoppingManager>.Instance.GetAllItem(), propId, 0);
            zuanLabel.gameObject.SetActive(isBuy);
            if (shop != null)
            {
                zuanLabel.text = "X " + shop.diamonds;
                if (Player.Diamond < shop.diamonds)
                {
                    zuanLabel.color = Color.red;
                }
                else
                {
                    zuanLabel.color = Color.white;
                }
            }
            else
            {
                zuanLabel.text = "X 10";
            }
        }
        // With none owned, the button's whole onClick becomes a quick buy for this prop, found by
        // its id in _itemIdlist. An id not in the list, such as the default 0 that GameRunItemByte
        // passes, leaves the handler alone.
        if (propNum < 1)
        {
            var indexId = _itemIdlist.IndexOf(propId);

            if (indexId > -1)
            {
                UIEventListener.Get(_itemBtn[indexId]).onClick = (GameObject propObj) =>
                {
                    QuickBuyWnd.BuyProp(propId, BuyPropCallBack);
                };
            }
        }
    }

    private void BuyPropCallBack(bool isSuccess, int propId, int propCount)
    {
        if (isSuccess)
        {

            // After a purchase, the item is used through showProp. BtnProp_Click sends the use
            // request, and isBlessing being true makes the handler skip its checks, a second
            // request and the effect; it is reset to false right after.
            IsBlessing = true;
            showProp(propId, false);
            IsBlessing = false;
            RefreshPropCount();
        }
        else
        {
            Log4NetUitl.Logs(LevelLog.ERROR, "购买道具失败===propId===" + propId + "==PropCount===" + propCount);
        }
    }




    private bool Setmessage(int itemId, int itemNum)
    {
        // With at least one owned, it sends a use request, records it through TalkingDataHelper
        // and returns true. Otherwise it opens quick buy, whose callback uses the prop, and
        // returns false so the caller stops.
        if (itemNum > 0)
        {
            UseBagGoodsCTOS useBag = new UseBagGoodsCTOS(itemId, 1);
            LinkWriteOnlyPacket.writePacket(Player.Ip, useBag.getWriteData());
            TalkingDataHelper.Instance.XiaoHaoProp(itemId, "道具消耗", 1);
            return true;
        }
        QuickBuyWnd.BuyProp(itemId, BuyPropCallBack);//快捷购买
        return false;
    }


    bool ObjYesOrNo(string str)
    {
        // Returns false as soon as it finds a live effect object. Entries Unity has already
        // destroyed compare equal to null and are removed, with i-- so the shifted index is
        // checked again. An empty or fully destroyed list gives true.
        for (int i = 0; i < _mItemObjects.Count; i++)
        {

            if (_mItemObjects[i] == null)
            {
                _mItemObjects.Remove(_mItemObjects[i]);
                i--;
            }

            else
            {
                return false;
            }
        }
        return true;
    }

    private void GameRunItemByte(int itemNum, string itemName, UILabel itemLabel, GameObject gObj, Vector3 vet,
        Vector3 svet, float time, int type = 0, int propId = 0)
    {
        // itemName is a Resources path. The instance goes under gObj with the given position and
        // scale; a Lock prefab also gets a LockOnclickWnd with UserType set to type. The instance
        // is tracked in _mItemObjects and destroyed after time seconds.
        GameObject gos = Instantiate(Resources.Load(itemName)) as GameObject;
        if (gos != null)
        {
            gos.transform.parent = gObj.transform;
            gos.transform.localPosition = vet;
            gos.transform.localScale = svet;
            if (itemName == "Lock")
            {
                LockOnclickWnd wnd = gos.AddComponent<LockOnclickWnd>();
                wnd.UserType = type;
                wnd.Init();
            }
            _mItemObjects.Add(gos);
        }
        Destroy(gos, time);
        // Every call in this class leaves propId at its default 0, so GetPropNum never installs
        // the quick-buy handler from this path.
        if (itemLabel != null)
        {
            GetPropNum(itemNum, itemLabel, propId);
        }
    }

    public void Closess()
    {
        // Closes the window, then destroys the timer component on the static slider.
        Close(true);

        UploadGameTime componets =
            (UploadGameTime)
                UploadGameRunWnd.SlidetTime.gameObject.GetComponent<UploadGameTime>();
        if (componets != null)
        {
            Destroy(componets);
        }

    }

    /// <summary>
    /// 测试道具按钮点击
    /// </summary>
    /// <param name="itemId"></param>
    private void BtnProp_Click(int itemId)
    {
        // Same request and recording as Setmessage, but without checking the owned count.
        UseBagGoodsCTOS useBag = new UseBagGoodsCTOS(itemId, 1);
        LinkWriteOnlyPacket.writePacket(Player.Ip, useBag.getWriteData());
        TalkingDataHelper.Instance.XiaoHaoProp(itemId, "道具消耗", 1);
    }

    public void showProp(int type, bool isYindao = false)
    {
        // Guide mode sends no use request. It sets the star count to 1 so that, when isBlessing is
        // false, the star handler's Setmessage check passes.
        if (!isYindao)
        {
            BtnProp_Click(type);
        }
        else
        {
            _itemNumlist[2] = 1;
        }
        // Dispatches by item id to the matching button handler. An unknown id does nothing beyond
        // the request above.
        switch (type)
        {
            case 107:
                BtnProp_01Click(_itemBtn[0]);
                break;
            case 104:
                BtnProp_02Click(_itemBtn[1]);
                break;
            case 110:
                BtnProp_03Click(_itemBtn[2]);
                break;
            case 103:
                BtnProp_04Click(_itemBtn[3]);
                break;
            default:
                break;
        }
    }
    #region 开启举报
    void ReportBtnClick(GameObject go)
    {
        if (Window<ReportUI>.Exist)
        {
            Window<ReportUI>.Instance.Close(true);
        }

        // The report target is the checkpoint at index PlayerCheckpointIDArr.Count - 1 in
        // EnemyCheckpointIDArr. So PlayerCheckpointIDArr must be non-empty and no longer than
        // EnemyCheckpointIDArr.
        int playerCount = Player.PlayerCheckpointIDArr.Count;
        var id = Player.EnemyCheckpointIDArr[playerCount - 1].UploadId;
        Window<ReportUI>.Instance.EnemyId = Player.EnemyId;
        Window<ReportUI>.Instance.id = id;
        Window<ReportUI>.Instance.type = 1;
        Window<ReportUI>.Instance.Open();
    }

    #endregion

    private void CloseStop()
    {
        // Once every piece is found, the stop button's collider is turned off, so the round can't
        // be paused during the 1 second wait before Delo.
        if (current == allPoint)
        {
            mStop_Game.GetComponent<BoxCollider>().enabled = false;
        }
    }

    /// <summary>
    /// 开关弹幕发送框
    /// </summary>
    /// <param name="go"></param>
    void OnOpenBarage(GameObject go)
    {
        // Pauses the timer and opens the barrage input. If GiftBagWnd is open, its timer display
        // and tips are hidden until closBarrge shows them again.
        UploadGameTime componets =
            (UploadGameTime)
                UploadGameRunWnd.SlidetTime.gameObject.GetComponent<UploadGameTime>();
        if (componets != null)
        {
            componets.Start = false;
        }
        AudioSourceManager.isChange = true;
        AudioSourceManager.type = 2;
        if (!Window<SettingBarrageUI>.Exist)
        {
            Window<SettingBarrageUI>.Instance.Open();
        }
        //发送了送花
        if (Window<GiftBagWnd>.Exist)
        {
            //开启暂停计时
            Window<GiftBagWnd>.Instance.mHapplyTimeing.SetActive(false);//发送后清空计时器
            Window<GiftBagWnd>.Instance.tipParent.gameObject.SetActive(false);//发送后不显示弹幕
        }

    }

    public void closBarrge()
    {
        // The timer resumes only when Battletype is 4, but timeScale is reset to 1 either way.
        // Audio returns to type 1 only when no gift bag is open.
        if (Player.Battletype == 4)
        {
            UploadGameTime componets =
                (UploadGameTime)
                    UploadGameRunWnd.SlidetTime.gameObject.GetComponent<UploadGameTime>();
            if (componets != null)
            {
                componets.Start = true;
            }
        }

        Time.timeScale = 1;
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

    #region 游戏界面 点击头像听音

    private GameObject mSoundsBtn;
    private void getVoice()
    {
        // Requests voice type 3 for the opponent. setVoice accepts only a reply with the same id
        // and type and non-empty data.
        GetOpenVoiceCTOS getOpenVoice = new GetOpenVoiceCTOS(3, Player.EnemyId);
        LinkWriteOnlyPacket.writePacket(Player.Ip, getOpenVoice.getWriteData(), true);
    }

    public void setVoice(long id, short type, byte[] voiceRedis)
    {
        if (id == Player.EnemyId && type == 3 && voiceRedis.Length != 0)
        {
            // The button is shown and its AudioSource stored only here, so mSoundsBtnClick depends
            // on this having run.
            mSoundsBtn.SetActive(true);
            seeAudio = mSoundsBtn.GetComponent<AudioSource>();
            Player.EnemyVoice = voiceRedis;
        }
    }

    private AudioSource seeAudio;
    private void mSoundsBtnClick(GameObject go)
    {
        if (Player.EnemyVoice.Length != 0)
        {
            float[] cach = ToFloatArray(Player.EnemyVoice);
            // Builds a mono clip at 10000 Hz with one sample per 16-bit value. For example, 20000
            // bytes give 10000 samples, which is one second.
            seeAudio.clip = AudioClip.Create("Voice" + Player.EnemyId, cach.Length, 1, 10000, false, false);
            seeAudio.clip.SetData(cach, 0);
            seeAudio.mute = false;
            seeAudio.loop = false;
            seeAudio.Play();
        }

    }
    private float[] ToFloatArray(byte[] array)
    {
        // Each byte pair becomes one Int16 in BitConverter's platform byte order, divided by 32768
        // into the range -1 to just under 1; for example, 16384 becomes 0.5. The integer division
        // drops an odd final byte.
        float[] cachArray = new float[array.Length / 2];
        for (int i = 0; i < cachArray.Length; i++)
        {
            cachArray[i] = BitConverter.ToInt16(array, i * 2) / 32768f;
        }
        return cachArray;
    }
    #endregion
}
