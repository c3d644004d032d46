/*
 * Shows another player's profile window and fills it from the static User fields, requesting more
 * data through packet writes and WWW posts to Player.Ip. OnOpen must run Http_user_Info before
 * Init, because it sets id and copies User.ForumMap into view_mess, which Init's first
 * GetMessage(1) pages from. BtnInit must run after Init, which looks up the controls that BtnInit
 * registers handlers on. Messages are built five per page and life photos six per page into UIGrid
 * parents, with index counters that advance on each "more" click. Clicking a photo opens a
 * single-photo viewer with previous and next buttons. The public GetSeeLife and GetMessTexture
 * refresh the photo lists and the message avatars. Closing the window reopens a different window
 * depending on PublicMethod.type_active.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Init reassigns most of the public UI fields by looking up named controls, so any values set on
/// them before OnOpen are replaced.
/// </summary>
public class SeePersonalWnd : Window<SeePersonalWnd>
{
    /// <summary>
    /// 关闭按钮
    /// </summary>
    public GameObject mCloseBtn;
    /// <summary>
    /// 玩家头像
    /// </summary>
    public UITexture mHeadSprite;
    /// <summary>
    /// 玩家性别
    /// </summary>
    public UISprite mSexSprite;




    /// <summary>
    /// 玩家名称lable
    /// </summary>
    public UILabel mNameLabel;


    /// <summary>
    /// 社团名称lable
    /// </summary>
    public UILabel mClubLabel;

    /// <summary>
    /// 玩家点赞数量lable
    /// </summary>
    public UILabel mLikeLabel;

    /// <summary>
    /// 玩家朋友数量lable
    /// </summary>
    public UILabel mFriendsLabel;

    /// <summary>
    /// 玩家留声数量lable
    /// </summary>
    public UILabel mSoundsLabel;


    /// <summary>
    /// 查看战绩战斗按钮
    /// </summary>
    public GameObject mCombatGainsBtn;
    /// <summary>
    /// 战绩按钮内部的UI面板
    /// </summary>
    public GameObject mCombatGainsUI;
    /// <summary>
    /// 战绩按钮内部的UI面板 关闭按钮
    /// </summary>
    public GameObject mCombatGainsUIClose;
    /// <summary>
    /// 留声按钮
    /// </summary>
    public GameObject mSoundsBtn;
    /// <summary>
    /// 内容按钮
    /// </summary>
    public GameObject mMNumberBtn;
    /// <summary>
    /// 留言按钮
    /// </summary>
    public GameObject mMessageUIBtn;
    /// <summary>
    /// 照片按钮
    /// </summary>
    public GameObject mPNumberBtn;
    /// <summary>
    /// 生活照按钮
    /// </summary>
    public GameObject mPhotoUIBtn;
    /// <summary>
    /// 生活照UI item
    /// </summary>
    public GameObject mPhotoUIItem;
    /// <summary>
    /// 留言UI item
    /// </summary>
    public GameObject mMessageUIItem;
    /// <summary>
    /// 生活照UI
    /// </summary>
    public GameObject mPhotoUI;
    /// <summary>
    /// 留言UI
    /// </summary>
    public GameObject mMessageUI;

    /// <summary>
    /// message的父物体
    /// </summary>
    public GameObject mMessage;
    /// <summary>
    /// photo的父物体
    /// </summary>
    public GameObject mPhotos;

    /// <summary>
    /// 留言Item
    /// </summary>
    public GameObject messageItem;
    /// <summary>
    /// 生活照item
    /// </summary>
    public GameObject PhotoItem;

    /// <summary>
    /// Index of the first message not yet built. It becomes 5 after the first page and then grows
    /// by 5 on each GetMessage(2).
    /// </summary>
    private int message_number = 0;
    /// <summary>
    /// Exclusive end index of the photo page that GetPhoto(2) builds, which is number + 6.
    /// </summary>
    private int mNumber = 0;
    /// <summary>
    /// Count of photo slots already paged in, so the next photo page starts at this index.
    /// </summary>
    private int number = 0;
    /// <summary>
    /// Exclusive end index of the message page that GetMessage(2) builds, which is message_number +
    /// 5.
    /// </summary>
    private int MMessageNumber;
    /// <summary>
    /// 留言条数
    /// </summary>
    public int MaxMessages;
    /// <summary>
    /// 照片
    /// </summary>
    public int MAxPhotos;

    /// <summary>
    /// 观看照片
    /// </summary>
    private GameObject mPcture_Mess;
    /// <summary>
    /// 控制关闭按钮
    /// </summary>
    private GameObject mBG_01_Mask_PictureClose;
    /// <summary>
    /// 介绍父物体
    /// </summary>
    private GameObject mPicturePanel;
    /// <summary>
    /// 删除照片
    /// </summary>
    private GameObject mDel_picture;
    /// <summary>
    /// 上翻
    /// </summary>
    private GameObject mUp_picture;
    /// <summary>
    /// 下翻
    /// </summary>
    private GameObject mDown_picture;

    /// <summary>
    /// 留言按钮
    /// </summary>
    public GameObject mWriteMessageBtn;
    /// <summary>
    /// 发表言论
    /// </summary>
    public GameObject mWriteMessage;

    /// <summary>
    /// 发表言论输入框
    /// </summary>
    public UIInput mWriteMessageInput;

    /// <summary>
    /// 上传
    /// </summary>
    public GameObject mUploadBtn;

    /// <summary>
    /// 关闭输入框
    /// </summary>
    public GameObject mCloseThisBtn;

    /// <summary>
    /// 添加好友
    /// </summary>
    private GameObject mAddFriendsBtn;

    /// <summary>
    /// 声音,摄像头
    /// </summary>
    private GameObject mCamera;

    /// <summary>
    /// 头像勋章
    /// </summary>
    private UISprite mBadge;
    /// <summary>
    /// 查看成就
    /// </summary>
    public UILabel mLadderLabel;
    /// <summary>
    /// 道具获取
    /// </summary>
    public UILabel mPropLabel;
    /// <summary>
    /// 排名
    /// </summary>
    public UILabel mRankLabel;

    /// <summary>
    /// 胜率
    /// </summary>
    public UILabel mVictories;
    /// <summary>
    /// 经验
    /// </summary>
    public UILabel mIntegration;

    /// <summary>
    /// The Category/Percentage label pairs below are filled in CombatGainsBtnClick, keyed by
    /// MatchId: Red is 2, Ladder is 3, Four is 5, NoItem is 6, Heart is 7 and Amuse is 8. MatchId 0
    /// goes to mLadderLabel and mVictories instead.
    /// </summary>
    public UILabel mLadderCategory;

    public UILabel mLadderPercentage;

    public UILabel mRedCategory;

    public UILabel mRedPercentage;

    public UILabel mAmuseCategory;

    public UILabel mAmusePercentage;

    public UILabel mHeartCategory;

    public UILabel mHeartPercentage;

    public UILabel mFourCategory;

    public UILabel mFourPercentage;

    public UILabel mNoItemCategory;

    public UILabel mNoItemPercentage;

    /// <summary>
    /// Looked up from the "NoItemCategory" control. Only its letter spacing is changed, in Init,
    /// when localizationType is 2.
    /// </summary>
    public UILabel mNoItemCategorys;

    /// <summary>
    /// Receives User.Mcheckpoint in CombatGainsBtnClick. mCheckpoints below is looked up from a
    /// different control and only has its spacing adjusted.
    /// </summary>
    public UILabel mCheckpoint;

    public UILabel mCheckpoints;

    /// <summary>
    /// mPoint receives User.FabulousCount and mChallenges receives User.DekaronCount when the
    /// combat stats panel opens.
    /// </summary>
    public UILabel mPoint;
    public UILabel mChallenges;

    /// <summary>
    /// 留声声音
    /// </summary>
    private AudioSource seeAudio;
    /// <summary>
    /// 生活照信息
    /// </summary>
    private List<byte[]> picture_list = new List<byte[]>();
    /// <summary>
    /// 生活照名字
    /// </summary>
    private List<string> picture_name = new List<string>();
    /// <summary>
    /// 生活照名字装载对象
    /// </summary>
    private List<string> del_picture = new List<string>();
    /// <summary>
    /// 服务器地址
    /// </summary>
    private string url = string.Empty;
    /// <summary>
    /// 展示生活照
    /// </summary>
    private List<byte[]> view_life = new List<byte[]>();
    /// <summary>
    /// 生活照index
    /// </summary>
    private static int current = 0;
    /// <summary>
    /// 展示留言
    /// </summary>
    private List<Forum_Struct> view_mess = new List<Forum_Struct>();

    /// <summary>
    /// 底部部分
    /// </summary>
    private GameObject _kong;

    /// <summary>
    /// True until the first photo page is built. GetPhoto(1) runs only while it is true and
    /// GetPhoto(2) only while it is false, so page one is always built before any later page.
    /// </summary>
    public bool iSFPhoto;

    /// <summary>
    /// Read by Get_isFoll_type to pick the follow button text. This class only reads it.
    /// </summary>
    public bool isFoll_type_Up_See = false;

    /// <summary>
    /// Id of the viewed player, set by Http_user_Info. LoadImgID, LoadLife and the voice request
    /// all use it.
    /// </summary>
    private long id;

    /// <summary>
    /// AddFriendsBtnClick changes the button text to followed only when this is nonzero. This class
    /// never assigns it.
    /// </summary>
    public sbyte type_follow;


    /// <summary>
    ///ROLE的内容和名字
    /// </summary>
    private UILabel ro_lable;
    /// <summary>
    /// Scratch references, reassigned for each message item as it is built. They point at the most
    /// recently built item only.
    /// </summary>
    private UILabel ro_playerlabel;
    private UITexture lifetexture;
    /// <summary>
    /// USER 内容和名字
    /// </summary>
    private UITexture usertexture;
    private UILabel rolelable;
    private UILabel userlable;

    /// <summary>
    /// Per item, the ID label holds the poster's role id as text. OpenSeeUIClick and GetMessTexture
    /// later parse it back with long.Parse.
    /// </summary>
    private UILabel ID;

    /// <summary>
    /// Per item, the Sex label holds the message's header value. GetMessTexture compares it with 1
    /// to choose the default avatar.
    /// </summary>
    private UILabel Sex;

    /// <summary>
    /// Poster ids appended for every message item built, across all pages. It is never cleared
    /// here, so set_all_head hands over every id collected so far, including repeats.
    /// </summary>
    private List<long> roleId = new List<long>();

    /// <summary>
    /// 留影间隔
    /// </summary>
    private int ss = 0;


    /// <summary>
    /// 名字
    /// </summary>
    public override string PrefabName
    {
        // Name of the prefab the Window base class loads for this window.
        get { return "SeePersonalWnd"; }
    }

    protected override bool OnOpen()
    {
        // Applies the music setting with an empty name, loop false and volume 0.8, before anything
        // else opens.
        AudioSourceManager.Instance.UpdateMusicSetting("", false, 0.8f);
        // Must come first: it stores id, which LoadImgID (started inside Init) and LoadLife below
        // read. It also refreshes view_mess, which GetMessage(1) inside Init pages from.
        Http_user_Info(User.Select_reiend_id);
        Init();
        // Registers click handlers on the controls Init has just assigned. Before Init, the
        // private button fields are still unassigned.
        BtnInit();
        // Needs mAddFriendsBtn, which Init looks it up.
        Get_isFoll_type();
        // Runs GetAut after 0.05 seconds through DelayDo, under the key "GetAut".
        DelayDo.DelayDoWithTime("GetAut", GetAut, 0.05f);
        // The coroutine runs on the PublicMethod instance rather than on this window, and fetches
        // the life photos for the id set above.
        AbsBehaviour<PublicMethod>.Instance.StartCoroutine(LoadLife(this.id));
        showmClubLabel();
  
        return base.OnOpen();
    }

    private void GetAut()
    {
        // Sends the signature request with type 3 for the selected friend. The label is then set
        // at once from User.Autographnew as it stands; the reply is not awaited here.
        GetOpenAutographCTOS autographCtos = new GetOpenAutographCTOS(3, User.Select_reiend_id);
        LinkWriteOnlyPacket.writePacket(Player.Ip, autographCtos.getWriteData());
        Control("AtographLabel").GetComponent<UILabel>().text = User.Autographnew;
    }

    protected override bool OnShow()
    {
        // Reapplies the same music setting as OnOpen whenever the window is shown again.
        AudioSourceManager.Instance.UpdateMusicSetting("", false, 0.8f);
        return base.OnShow();
    }

    /// <summary>
    /// 判断是否已添加该好友
    /// </summary>
    private void Get_isFoll_type()
    {
        #region 关注
        U.GameFollow(User.Select_reiend_id);

        // The unfollowed text goes through LocalizationUtil, but the followed text is set
        // literally. AddFriendsBtnClick compares the label with the localized "关注", so these two
        // texts must stay in step.
        if (!isFoll_type_Up_See)
        {
            mAddFriendsBtn.transform.FindChild("AddFriendsBtnLabel").GetComponent<UILabel>().text = LocalizationUtil.getKey("关注");
        }
        else
        {
            mAddFriendsBtn.transform.FindChild("AddFriendsBtnLabel").GetComponent<UILabel>().text = "已关注";
        }
        #endregion
    }

    /// <summary>
    /// 实例化预设物体
    /// </summary>
    /// <param name="go"></param>
    private void add_Prefab_Gameobject(GameObject go)
    {
        // Parents a message item under the message grid. Only UploadBtnClick uses it.
        SetObjectPos(go, mMessage);
    }

    /// <summary>
    /// 通过ID查询玩家
    /// </summary>
    /// <param name="user_Id"></param>
    private void Http_user_Info(long user_Id)
    {
        // id is stored before the early return below, so it is set even when there are no
        // messages.
        this.id = user_Id;
        // Sends the player-data request for this id. The write does not wait for a reply.
        GetPlayerRedisCTOS getRedisCtos = new GetPlayerRedisCTOS(user_Id);
        LinkWriteOnlyPacket.writePacket(Player.Ip, getRedisCtos.getWriteData());

        // view_mess is replaced only when ForumMap has entries. When it is empty, the method
        // returns and view_mess keeps whatever it held before.
        if (User.ForumMap.Count > 0)
        {
            view_mess.Clear();
            foreach (Forum_Struct forum_Struct in User.ForumMap)
            {
                view_mess.Add(forum_Struct);
            }
        }
        else
        {
            return;
        }

    }

    /// <summary>
    /// 生活照分页加载
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <returns></returns>
    private List<byte[]> view_current_picture(int x, int y)
    {
        // Returns entries [x, y) of view_life, cut short at its end. It returns null when
        // view_life is empty, and an empty list when x is already past the end. Example: with 8
        // photos, (6, 12) returns indices 6 and 7.
        List<byte[]> list = new List<byte[]>();
        if (view_life.Count <= 0)
        {
            return null;
        }
        for (int i = x; i < y; i++)
        {
            if (i < view_life.Count)
            {
                list.Add(view_life[i]);
            }
            else
            {
                break;
            }
        }
        return list;
    }
    private List<Forum_Struct> view_current_mess(int x, int y)
    {
        // Same slicing as view_current_picture, over view_mess. Example: with 7 messages, (5, 10)
        // returns indices 5 and 6, and an empty view_mess gives null.
        List<Forum_Struct> list = new List<Forum_Struct>();
        if (view_mess.Count <= 0)
        {
            return null;
        }
        for (int i = x; i < y; i++)
        {
            if (i < view_mess.Count)
            {
                list.Add(view_mess[i]);
            }
            else
            {
                break;
            }
        }
        return list;
    } 
    //页面初始化
    private void Init()
    {
        //查看 战绩
        mLadderLabel = Control("LadderLabel").GetComponent<UILabel>();
        mPropLabel = Control("PropLabel").GetComponent<UILabel>();
        mRankLabel = Control("RankLabel").GetComponent<UILabel>();
        mCheckpoint = Control("CheckpointLabel").GetComponent<UILabel>();
        mCheckpoints = Control("Checkpoint").GetComponent<UILabel>();
        // For localizationType 2, the checkpoint label gets a letter spacing of 1.
        if (Global.localizationType == 2)
        {
            mCheckpoints.spacingX = 1;
        }
        mVictories = Control("VictoriesLabel").GetComponent<UILabel>();
        mIntegration = Control("integrationLabel").GetComponent<UILabel>();
        mLadderCategory = Control("LadderCount").GetComponent<UILabel>();
        mLadderPercentage = Control("LadderPercentage").GetComponent<UILabel>();
        mRedCategory = Control("RedCount").GetComponent<UILabel>();
        mRedPercentage = Control("RedPercentage").GetComponent<UILabel>();
        mAmuseCategory = Control("AmuseCount").GetComponent<UILabel>();
        mAmusePercentage = Control("AmusePercentage").GetComponent<UILabel>();
        mHeartCategory = Control("HeartCount").GetComponent<UILabel>();
        mHeartPercentage = Control("HeartPercentage").GetComponent<UILabel>();
        mFourCategory = Control("FourCount").GetComponent<UILabel>();
        mFourPercentage = Control("FourPercentage").GetComponent<UILabel>();
        mNoItemCategory = Control("NoItemCount").GetComponent<UILabel>();
        mNoItemCategorys = Control("NoItemCategory").GetComponent<UILabel>();
        if (Global.localizationType == 2)
        {
            // For localizationType 2, the spacing of this label is set to 0.
            mNoItemCategorys.spacingX = 0;
        }
        mNoItemPercentage = Control("NoItemPercentage").GetComponent<UILabel>();
        mPoint = Control("PointLabel").GetComponent<UILabel>();
        mChallenges = Control("ChallengesLabel").GetComponent<UILabel>();
        _kong = Control("_Kong");
        mAddFriendsBtn = Control("AddFriendsBtn");
        mWriteMessageBtn = Control("WriteMessageBtn");
        mWriteMessage = Control("WriteMessage");
        mWriteMessageInput = Control("WriteMessageInput").GetComponent<UIInput>();
        mUploadBtn = Control("UploadBtn");
        mCamera = GameObject.Find("Camera");
        mCloseThisBtn = Control("CloseWndBtn");
        mHeadSprite = Control("HeadSprite").GetComponent<UITexture>();
        mSexSprite = Control("SexSprite").GetComponent<UISprite>();
        mNameLabel = Control("NameLabel").GetComponent<UILabel>();
        mCombatGainsBtn = Control("CombatGainsBtn");
        mCombatGainsUI = Control("CombatGainsUI");
        mCombatGainsUIClose = Control("CombatGainsUIClose");
        mSoundsBtn = Control("SoundsBtn");
        mLikeLabel = Control("LikeLabel").GetComponent<UILabel>();
        mFriendsLabel = Control("FriendsLabel").GetComponent<UILabel>();
        mSoundsLabel = Control("SoundsLabel").GetComponent<UILabel>();
        mMNumberBtn = Control("mMNumberBtn");
        mMessageUIBtn = Control("MessageBtn");
        mPNumberBtn = Control("mPNumberBtn");
        mPhotoUIBtn = Control("PhotoUIBtn");
        mPhotoUIItem = Control("PhotoUIItem");
        mMessageUIItem = Control("MessageUIItem");
        mMessageUI = Control("MessageUI");
        mCloseBtn = Control("ClosBtn");
        // The close button starts hidden. BtnInit passes it to PublicMethod.Delay with a 1.0
        // second argument.
        mCloseBtn.SetActive(false);
        mMessage = Control("Message");
        mPhotos = Control("Photos");
        mPhotoUI = Control("PhotoUI");
        mPcture_Mess = Control("Pcture_Mess");
        mBG_01_Mask_PictureClose = Control("BG_01_Mask_PictureClose");
        mPicturePanel = Control("PicturePanel");
        mDel_picture = Control("Del_picture");
        mUp_picture = Control("Up_picture");
        mDown_picture = Control("Down_picture");
        mClubLabel = Control("ClubLabel").GetComponent<UILabel>();
        mBadge = Control("Badge").GetComponent<UISprite>();
        mDel_picture.SetActive(false);
        //查询留言板次数
        MaxMessages = User.ForumMap.Count;
        //默认生活照
        iSFPhoto = true;
        // The single-photo viewer starts hidden. open_Picture shows it.
        mPcture_Mess.SetActive(false);
        // Builds the first page of up to five messages from view_mess.
        GetMessage(1);
        SetData();

        // Fetches the viewed player's avatar for the id Http_user_Info stored.
        AbsBehaviour<PublicMethod>.Instance.StartCoroutine(LoadImgID(this.id));
        Get_Audio();
        // Takes the AudioSource from the object named "Camera" found in the scene. SoundsBtnClick
        // plays through it.
        seeAudio = mCamera.GetComponent<AudioSource>();
        Log4NetUitl.unityLog(User.Exp + "总经验");

        // The badge sprite comes from the rank GradeManager returns for User.Exp.
        mBadge.spriteName = GradeManager.Instance.getRank(User.Exp).Material;
    }


    /// <summary>
    /// 获取头像
    /// </summary>
    public void Get_Avatar()
    {
        // Uses the friend's own photo bytes when there are any. Otherwise it picks a default
        // texture and sex sprite by User.Handle: 1 selects window_xinzhu_32 and haoyou_10,
        // anything else selects window_xinzhu_31 and haoyou_09. The sex sprite is only set in the
        // two default branches.
        if (User.Photofriend.Length != 0)
        {
            // The 200x200 size is only a starting size, because Texture2D.LoadImage resizes the
            // texture to the decoded image.
            Texture2D photo = new Texture2D(200, 200, TextureFormat.RGB24, false);
            photo.LoadImage(User.Photofriend);
            mHeadSprite.mainTexture = photo;
        }
        else if (User.Handle == 1)
        {
            Texture2D temp = Resources.Load("window_xinzhu_32", typeof(Texture2D)) as Texture2D;
            mHeadSprite.mainTexture = temp;
            mSexSprite.spriteName = "haoyou_10";
        }
        else
        {
            Texture2D temp = Resources.Load("window_xinzhu_31", typeof(Texture2D)) as Texture2D;
            mHeadSprite.mainTexture = temp;
            mSexSprite.spriteName = "haoyou_09";
        }
    }
    /// <summary>
    /// 获取用户头像
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    private IEnumerator LoadImgID(long id)
    {
        // Opens the loading window only if one does not already exist, so a second coroutine
        // running at the same time does not open another.
        if (!Window<LoadingWnd>.Exist)
        {
            Window<LoadingWnd>.Instance.Open();
        }
        GetOpenHeadCTOS getUploadImg =
            new GetOpenHeadCTOS(1, id);
        WWW www = new WWW(Player.Ip, getUploadImg.getWriteData());
        yield return www;
        // The loading window is closed on both error and success.
        if (www.error != null)
        {
            var myWindow = Window<MessageBoxWnd>.Instance;
            myWindow.Show("资源加载失败");
            Window<LoadingWnd>.Instance.ThisClose();
        }
        else
        {
            if (www.isDone)
            {
                // The response body goes to HttpHandler.messageReceived, which dispatches it.
                HttpHandler.messageReceived(www.bytes);
            }
            Window<LoadingWnd>.Instance.ThisClose();
        }

    }
    /// <summary>
    /// 留声
    /// </summary>
    private void Get_Audio()
    {
    }

    /// <summary>
    /// 设置玩家信息
    /// </summary>
    private void SetData()
    {
        // The friends label receives User.DekaronCount, the same value CombatGainsBtnClick puts in
        // mChallenges.
        mNameLabel.text = User.Friend_name;
        mLikeLabel.text = User.FabulousCount.ToString();
        mFriendsLabel.text = User.DekaronCount.ToString();
    }
    //UI设置
    private void BtnInit()
    {
        //修复关闭按钮错位问题
        AbsBehaviour<PublicMethod>.Instance.StartCoroutine(AbsBehaviour<PublicMethod>.Instance.Delay(mCloseBtn, 1.0f));

        // Keeps the server address in url.
        url = Player.Ip;


        // Each assignment replaces any earlier onClick delegate on that object. GameRunBtn is
        // registered later, in CombatGainsBtnClick.
        UIEventListener.Get(mAddFriendsBtn).onClick = AddFriendsBtnClick;
        UIEventListener.Get(mCombatGainsBtn).onClick = CombatGainsBtnClick;
        UIEventListener.Get(mSoundsBtn).onClick = SoundsBtnClick;
        UIEventListener.Get(mMNumberBtn).onClick = MNumberBtnClick;
        UIEventListener.Get(mMessageUIBtn).onClick = MessageUIBtnClick;
        UIEventListener.Get(mPNumberBtn).onClick = PNumberBtnClick;
        UIEventListener.Get(mPhotoUIBtn).onClick = PhotoUIBtnClick;
        UIEventListener.Get(mCombatGainsUIClose).onClick = CombatGainsUIClick;
        UIEventListener.Get(mCloseBtn).onClick = CloseBtnClick;
        UIEventListener.Get(mWriteMessageBtn).onClick = WriteMessageBtnClick;
        UIEventListener.Get(mUploadBtn).onClick = UploadBtnClick;
        UIEventListener.Get(mCloseThisBtn).onClick = CloseThisBtnClick;
        UIEventListener.Get(mBG_01_Mask_PictureClose).onClick = BG_01_Mask_PictureClick;
        UIEventListener.Get(mDel_picture).onClick = Del_picture_Click;
        UIEventListener.Get(mUp_picture).onClick = Up_picture_Click;
        UIEventListener.Get(mDown_picture).onClick = Down_picture_Click;
    }

    /// <summary>
    /// 添加好友
    /// </summary>
    /// <param name="go"></param>
    private void AddFriendsBtnClick(GameObject go)
    {
        // The "成功关注 " key is looked up with its trailing space included.
        string msg = "成功关注" + " ";
        msg = LocalizationUtil.getKey(msg);
        string msg_1 = "已经关注过";
        msg_1 = LocalizationUtil.getKey(msg_1);

        string g = "关注";
        g = LocalizationUtil.getKey(g);

        // Strips spaces, newlines, tabs and carriage returns so a wrapped or padded label still
        // matches the localized "关注".
        string g_addFriendsBtnLabel = go.transform.FindChild("AddFriendsBtnLabel").GetComponent<UILabel>().text.Replace(" ", "").Replace("\n", "").Replace("\t", "").Replace("\r", "");

        // Only an unfollowed label sends AddFollowCTOS. Any other text shows the already-followed
        // message with the friend's name.
        if (g_addFriendsBtnLabel == g)
        {
            Log4NetUitl.unityLog("关注");
            AddFollowCTOS addFollowCtos = new AddFollowCTOS(User.Select_reiend_id);
            LinkWriteOnlyPacket.writePacket(Player.Ip, addFollowCtos.getWriteData());
            // When type_follow is 0, the request is still sent but the label is not changed, so
            // clicking again sends another follow request.
            if (type_follow != 0)
            {
                go.transform.FindChild("AddFriendsBtnLabel").GetComponent<UILabel>().text = "已关注";
                Window<MessageBoxWnd>.Instance.Show(msg + User.Friend_name, MessageBoxWnd.StyleExt.Alpha);
            }
        }
        else
        {
            Window<MessageBoxWnd>.Instance.Show(msg_1 + User.Friend_name, MessageBoxWnd.StyleExt.Alpha);
        }
    }


    /// <summary>
    /// 获取指定生活照
    /// </summary>
    /// <param name="current"></param>
    private void getCurrent_picture(int current)
    {

        // Walks the list to find the index. A negative or out-of-range current matches nothing and
        // leaves the viewer texture as it was.
        for (int i = 0; i < picture_list.Count; i++)
        {
            if (i == current)
            {
                // A new 400x400 texture is made for every view, and LoadImage resizes it to the
                // stored image.
                Texture2D html = new Texture2D(400, 400, TextureFormat.RGB24, false);
                html.LoadImage(picture_list[i]);
                mPicturePanel.transform.FindChild("Texture_Life").GetComponent<UITexture>().mainTexture = html;
                break;
            }

        }
    }
    /// <summary>
    /// 下移照片
    /// </summary>
    /// <param name="go"></param>
    private void Down_picture_Click(GameObject go)
    {
        // The index moves before the name is picked, so del_picture gets the name at the new
        // position, or stays empty when that position is past the end. Example: with 3 photos at
        // index 2, current becomes 3, no name is added, and the clamp brings it back to 2.
        current++;
        del_picture.Clear();
        for (int i = 0; i < picture_name.Count; i++)
        {
            if (current == i)
            {
                del_picture.Add(picture_name[i]);
                break;
            }
        }
        // Clamps to the last photo. With an empty picture_list, the clamp sets current to -1 and
        // getCurrent_picture shows nothing.
        if (current >= picture_list.Count - 1)
        {
            current = picture_list.Count - 1;
            getCurrent_picture(current);
        }
        else
        {
            getCurrent_picture(current);
        }

    }

    /// <summary>
    /// 上移照片
    /// </summary>
    /// <param name="go"></param>
    private void Up_picture_Click(GameObject go)
    {
        // Example: at index 0, current becomes -1, no name is added to del_picture, and the clamp
        // below puts it back to 0.
        current--;
        del_picture.Clear();
        for (int i = 0; i < picture_name.Count; i++)
        {
            if (current == i)
            {
                del_picture.Add(picture_name[i]);
                break;
            }
        }
        // Clamps at the first photo. Unlike Down_picture_Click, there is no upper bound here.
        if (current <= 0)
        {
            current = 0;
            getCurrent_picture(current);
        }
        else
        {
            getCurrent_picture(current);
        }
    }


    private void Del_picture_Click(GameObject go)
    {

    }
    /// <summary>
    /// 关闭查看照片
    /// </summary>
    /// <param name="go"></param>
    private void BG_01_Mask_PictureClick(GameObject go)
    {
        // Hides the single-photo viewer and shows the photo grid panel again.
        mPcture_Mess.SetActive(false);
        mPhotoUI.SetActive(true);
    }

    /// <summary>
    /// 关闭输入界面
    /// </summary>
    /// <param name="go"></param>
    private void CloseThisBtnClick(GameObject go)
    {
        // Undoes WriteMessageBtnClick: hides the input panel and shows the message and photo grids
        // again.
        mWriteMessage.SetActive(false);
        mMessage.SetActive(true);
        mPhotos.SetActive(true);

    }

    /// <summary>
    /// 设置显示位置
    /// </summary>
    /// <param name="name"></param>
    /// <param name="label1"></param>
    /// <param name="label2"></param>
    private void setUp(string name, GameObject label1, GameObject label2)
    {

        // Exactly one of the two labels ends up active. Length counts UTF-16 code units. Example:
        // "Alice" (5) shows label1, and "Bob" (3) shows label2.
        if (name.Length > 4)
        {
            label1.SetActive(true);
            label2.SetActive(false);
        }
        else
        {
            label2.SetActive(true);
            label1.SetActive(false);
        }
    }
    /// <summary>
    /// 上传留言
    /// </summary>
    /// <param name="go"></param>
    private void UploadBtnClick(GameObject go)
    {
        // Sends the message text for the selected friend, with the literal 0 values given here as
        // the first and last arguments.
        AddForumCTOS forumCtos = new AddForumCTOS(0,
            User.Select_reiend_id, User.Friend_name, mWriteMessageInput.value, 0);
        LinkWriteOnlyPacket.writePacket(Player.Ip, forumCtos.getWriteData());
        // A local copy of the message is added only when Player.Isforme is true. Otherwise the
        // input panel stays open after sending.
        if (Player.Isforme)
        {
            messageItem = Instantiate(Resources.Load("MessagesUI")) as GameObject;
            usertexture = messageItem.transform.FindChild("UseHeadSprite").GetComponent<UITexture>();

            // The item's avatar comes from Player.VoiceArrays bytes when there are any. Otherwise
            // Player.Sex picks the default texture: 1 selects window_xinzhu_32 and anything else
            // selects window_xinzhu_31.
            if (Player.VoiceArrays.Length != 0)
            {
                Texture2D html = new Texture2D(200, 200, TextureFormat.RGB24, false);
                html.LoadImage(Player.VoiceArrays);
                usertexture.mainTexture = html;
            }
            else if (Player.Sex == 1)
            {
                Texture2D temp = Resources.Load("window_xinzhu_32", typeof(Texture2D)) as Texture2D;
                usertexture.mainTexture = temp;
            }
            else
            {
                Texture2D temp = Resources.Load("window_xinzhu_31", typeof(Texture2D)) as Texture2D;
                usertexture.mainTexture = temp;
            }
            messageItem.transform.FindChild("Del").gameObject.SetActive(false);
            ro_playerlabel = messageItem.transform.FindChild("PlayeName").GetComponent<UILabel>();
            ro_playerlabel.text = Player.Name;
            // The item is not added to view_mess, roleId or MaxMessages, so it does not change the
            // paging counters.
            setUp(Player.Name, ro_playerlabel.transform.FindChild("Label1").gameObject, ro_playerlabel.transform.FindChild("Label2").gameObject);
            ro_lable = messageItem.transform.FindChild("RoleLabel").GetComponent<UILabel>();
            ro_lable.text = mWriteMessageInput.value;
            userlable = messageItem.transform.FindChild("UserLabel").GetComponent<UILabel>();
            // The reply line is set to a single space.
            userlable.text = " ";
            add_Prefab_Gameobject(messageItem);
            mWriteMessage.SetActive(false);
            mMessage.SetActive(true);
            mPhotos.SetActive(true);
        }
    }
    /// <summary>
    /// 打开留言输入界面
    /// </summary>
    /// <param name="go"></param>
    public void WriteMessageBtnClick(GameObject go)
    {
        // Clears the input every time the panel opens, so an earlier draft is not kept.
        mWriteMessage.SetActive(true);
        mMessage.SetActive(false);
        mPhotos.SetActive(false);
        mWriteMessageInput.value = string.Empty;
    }
    /// <summary>
    /// 关闭
    /// </summary>
    /// <param name="go"></param>
    private void CloseBtnClick(GameObject go)
    {

        // Restores BackMusic2 with looping on and closes this window before showing the caller's
        // window.
        AudioSourceManager.Instance.UpdateMusicSetting("BackMusic2", true, 0.8f);
        Close(true);

        // type_active picks the window to return to: 3 is the email window, 2 is upload ranking if
        // it exists and otherwise the ranking list, 4 is new friends, 5 is the see panel with
        // ShowAll, and 7 is ladder and/or qualifying, whichever exist.
        if (AbsBehaviour<PublicMethod>.Instance.type_active == 3)
        {
            Window<EmailTwoWnd>.Instance.Show();

        }
        else if (AbsBehaviour<PublicMethod>.Instance.type_active == 2)
        {
            if (Window<UploadRankingWnd>.Exist)
            {
                Window<UploadRankingWnd>.Instance.Show();
            }
            else
            {
                Window<RankingListWnd>.Instance.Show();
            }
        }
        else if (AbsBehaviour<PublicMethod>.Instance.type_active == 4)
        {
            Window<NewFriendsWnd>.Instance.Show();
        }
        else if (AbsBehaviour<PublicMethod>.Instance.type_active == 5)
        {
            Window<SeePanelWnd>.Instance.Show();
            Window<SeePanelWnd>.Instance.ShowAll();
        }
        else if (AbsBehaviour<PublicMethod>.Instance.type_active == 7)
        {
            if (Window<LadderWnd>.Exist)
            {
                Window<LadderWnd>.Instance.Show();
            }
            if (Window<QualifyingWnd>.Exist)
            {
                Window<QualifyingWnd>.Instance.Show();
            }

            // For case 7, the music setting is applied again with an empty name after the windows
            // are shown.
            AudioSourceManager.Instance.UpdateMusicSetting("", true, 0.8f);
        }
        else
        {
            // Any other type_active value closes an existing new-friends window and returns to the
            // game start window.
            if (Window<NewFriendsWnd>.Exist)
            {
                Window<NewFriendsWnd>.Instance.Close(true);
            }
            Window<GameStartWnd>.Instance.Show();
        }
    }
    /// <summary>
    /// 战斗收益关闭按钮
    /// </summary>
    /// <param name="go"></param>
    private void CombatGainsUIClick(GameObject go)
    {
        // Hides the stats panel and shows the message and photo grids again.
        mCombatGainsUI.SetActive(false);
        mMessage.SetActive(true);
        mPhotos.SetActive(true);
    }

    /// <summary>
    /// 战斗收益
    /// </summary>
    /// <param name="go"></param>
    private void CombatGainsBtnClick(GameObject go)
    {
        // Opens the stats panel and hides both grids, then fills the labels from User each time it
        // opens.
        mCombatGainsUI.SetActive(true);
        mMessage.SetActive(false);
        mPhotos.SetActive(false);
        mPropLabel.text = User.ItemCount.ToString();
        mRankLabel.text = User.MaxRanking.ToString();
        mCheckpoint.text = User.Mcheckpoint.ToString();
        mIntegration.text = User.Exp.ToString();
        // Reads the first MatchListSize entries of MatchList. MatchIds without a case, such as 1
        // or 4, are skipped.
        for (int i = 0; i < User.MatchListSize; i++)
        {
            switch (User.MatchList[i].MatchId)
            {
                case 0:
                    mLadderLabel.text = User.MatchList[i].MatchCount.ToString();
                    // A percentage is written only when the ratio is nonzero, so a zero ratio
                    // leaves the label text as it was. Example: a ratio of 0.25 shows "25%".
                    if (User.MatchList[i].VictoryRatio * 100 != 0)
                    {
                        mVictories.text = (User.MatchList[i].VictoryRatio) * 100 + "%";
                    }
                    break;
                case 2:
                    mRedCategory.text = User.MatchList[i].MatchCount.ToString();
                    if (User.MatchList[i].VictoryRatio * 100 != 0)
                    {
                        mRedPercentage.text = (User.MatchList[i].VictoryRatio) * 100 + "%";
                    }
                    break;
                case 3:
                    mLadderCategory.text = User.MatchList[i].MatchCount.ToString();
                    if (User.MatchList[i].VictoryRatio * 100 != 0)
                    {
                        mLadderPercentage.text = (User.MatchList[i].VictoryRatio) * 100 + "%";
                    }
                    break;
                case 5:
                    mFourCategory.text = User.MatchList[i].MatchCount.ToString();
                    if (User.MatchList[i].VictoryRatio * 100 != 0)
                    {
                        mFourPercentage.text = (User.MatchList[i].VictoryRatio) * 100 + "%";
                    }
                    break;
                case 6:
                    mNoItemCategory.text = User.MatchList[i].MatchCount.ToString();
                    if (User.MatchList[i].VictoryRatio * 100 != 0)
                    {
                        mNoItemPercentage.text = (User.MatchList[i].VictoryRatio) * 100 + "%";
                    }
                    break;
                case 7:
                    mHeartCategory.text = User.MatchList[i].MatchCount.ToString();
                    if (User.MatchList[i].VictoryRatio * 100 != 0)
                    {
                        mHeartPercentage.text = (User.MatchList[i].VictoryRatio) * 100 + "%";
                    }
                    break;
                case 8:
                    mAmuseCategory.text = User.MatchList[i].MatchCount.ToString();
                    if (User.MatchList[i].VictoryRatio * 100 != 0)
                    {
                        mAmusePercentage.text = (User.MatchList[i].VictoryRatio) * 100 + "%";
                    }
                    break;
            }
        }

        mPoint.text = User.FabulousCount.ToString();
        mChallenges.text = User.DekaronCount.ToString();
        // Registers the challenge button handler each time the panel opens. Assignment replaces
        // the earlier delegate, so it does not stack.
        UIEventListener.Get(Control("GameRunBtn")).onClick = GameRunBtn_Click;
    }

    /// <summary>
    /// 进击闯关
    /// </summary>
    /// <param name="go"></param>
    private void GameRunBtn_Click(GameObject go)
    {
        // Refuses the challenge when the viewed player has no custom checkpoints (Mcheckpoint
        // below 1).
        if (User.Mcheckpoint < 1)
        {
            Window<MessageBoxWnd>.Instance.Show("没有自制关卡，无法挑战", MessageBoxWnd.StyleExt.Alpha);
            return;
        }

        // Sets Currentss to 1 and clears the checkpoint id list before the two requests below.
        Player.Currentss = 1;
        Player.PlayerCheckpointIDArr.Clear();

        GetBagGoodsCTOS bagGoodsCtos = new GetBagGoodsCTOS();
        LinkWriteOnlyPacket.writePacket(Player.Ip, bagGoodsCtos.getWriteData());
        // Records the viewed player as EnemyId and the name as Attackname between the bag request
        // and the upload request.
        Player.EnemyId = User.Select_reiend_id;
        User.Attackname = User.Friend_name;
        GetUploadByRoleIdCTOS uploadByRoleIdCtos = new GetUploadByRoleIdCTOS(User.Select_reiend_id);
        LinkWriteOnlyPacket.writePacket(Player.Ip, uploadByRoleIdCtos.getWriteData());
    }

    /// <summary>
    /// 留声声音
    /// </summary>
    /// <param name="go"></param>
    private void SoundsBtnClick(GameObject go)
    {
        // Sends the voice request for this id, then plays whatever bytes User.VoiceRedis holds at
        // the time of the click. The reply is not awaited here.
        GetOpenVoiceCTOS openVoiceCtos = new GetOpenVoiceCTOS(1, id);
        LinkWriteOnlyPacket.writePacket(Player.Ip, openVoiceCtos.getWriteData());

        if (User.VoiceRedis.Length != 0)
        {
            // Bytes are read as 16-bit samples into a one-channel clip at 10000 Hz. Example: 20000
            // bytes give 10000 samples, which is one second of audio.
            float[] temp = ToFloatArray(User.VoiceRedis);
            //New AudioClip
            seeAudio.clip = AudioClip.Create("Microphone", temp.Length, 1, 10000, false, false);
            seeAudio.clip.SetData(temp, 0);

            seeAudio.mute = false;
            seeAudio.loop = false;
            seeAudio.Play();
        }
    }

    /// <summary>
    /// 16位采样字节转换为浮点采样
    /// </summary>
    /// <param name="array"></param>
    /// <returns></returns>
    private float[] ToFloatArray(byte[] array)
    {
        // Each pair of bytes becomes one sample, and an odd trailing byte is dropped.
        float[] floatArr = new float[array.Length / 2];
        for (int i = 0; i < floatArr.Length; i++)
        {
            // BitConverter uses the machine's byte order. Dividing by 32768 maps -32768 to -1.0
            // and 16384 to 0.5.
            floatArr[i] = BitConverter.ToInt16(array, i * 2) / 32768.0f;
        }
        return floatArr;
    }

    /// <summary>
    /// 查看留言
    /// </summary>
    /// <param name="go"></param>
    private void MessageUIBtnClick(GameObject go)
    {


        GetImage();
    }

    private void GetImage()
    {
        // Shows the message panel and hides the photo panel. The two item objects are set the
        // opposite way, and GetSeeLife swaps all four back.
        mMessageUI.SetActive(true);
        mPhotoUIItem.SetActive(true);
        mMessageUIItem.SetActive(false);
        mPhotoUI.SetActive(false);

    }
    /// <summary>
    /// 查看留言分页
    /// </summary>
    /// <param name="go"></param>
    private void MNumberBtnClick(GameObject go)
    {
        // Builds the next page of up to five messages.
        GetMessage(2);
        mMessage.GetComponent<UIGrid>().enabled = true;
    }
    /// <summary>
    /// 查看照片
    /// </summary>
    /// <param name="go"></param>
    private void PhotoUIBtnClick(GameObject go)
    {
        // Only requests the photos again. The photo panel is switched by the public GetSeeLife.
        AbsBehaviour<PublicMethod>.Instance.StartCoroutine(LoadLife(this.id));


    }

    //查看留影
    public void GetSeeLife()
    {

        // An empty PhotoMap shows a no-photos message and leaves the panels as they are.
        if (User.PhotoMap.Count > 0)
        {
            MAxPhotos = User.PhotoMap.Count;
            // view_life, picture_list and picture_name are refilled in the same dictionary order,
            // so one index names the same photo in all three.
            view_life.Clear();
            picture_list.Clear();
            picture_name.Clear();
            del_picture.Clear();
            foreach (KeyValuePair<string, byte[]> kv in User.PhotoMap)
            {
                view_life.Add(kv.Value);
                picture_list.Add(kv.Value);
                picture_name.Add(kv.Key);
            }
        }
        else
        {
            Window<MessageBoxWnd>.Instance.Show("没有生活照", MessageBoxWnd.StyleExt.Alpha);
            return;
        }
        // 最后调用 进行实例化
        GetPhoto(1);
        // GetPhoto(1) builds only while iSFPhoto is still true. A later call refreshes the lists
        // but adds no new items.
        mPhotoUI.SetActive(true);
        mMessageUIItem.SetActive(true);
        mMessageUI.SetActive(false);
        mPhotoUIItem.SetActive(false);
    }

    /// <summary>
    /// 加载生活照
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    IEnumerator LoadLife(long id)
    {
        // Same request/response flow as LoadImgID, for the life photos of the given id.
        if (!Window<LoadingWnd>.Exist)
        {
            Window<LoadingWnd>.Instance.Open();
        }
        GetOpenLifeAccordingCTOS getphoto = new GetOpenLifeAccordingCTOS(1, id);
        WWW www = new WWW(Player.Ip, getphoto.getWriteData());
        yield return www;

        if (www.error != null)
        {
            Window<MessageBoxWnd>.Instance.Show("资源加载失败");
            Window<LoadingWnd>.Instance.ThisClose();
        }
        else
        {
            if (www.isDone)
            {
                // The response body goes to HttpHandler.messageReceived, which dispatches it.
                HttpHandler.messageReceived(www.bytes);
            }
            Window<LoadingWnd>.Instance.ThisClose();
        }

    }

    private void PNumberBtnClick(GameObject go)
    {
        // Builds the next page of up to six photos.
        GetPhoto(2);
        mPhotos.GetComponent<UIGrid>().enabled = true;
    }
    /// <summary>
    /// 查看照片
    /// </summary>
    private void GetPhoto(int type)
    {
        // MAxPhotos is set only by GetSeeLife, so paging does nothing before photos have arrived.
        if (MAxPhotos <= 0)
        {
            return;
        }
        if (type == 1 && iSFPhoto)
        {
            iSFPhoto = false;
            List<byte[]> v = view_current_picture(0, 6);
            // Each item is named by its index so open_Picture can parse it back. Reaching
            // MAxPhotos hides the "more" button. With exactly 6 photos, the button stays visible,
            // and the next press builds nothing and then hides it.
            for (int i = 0; i < 6; i++)
            {
                if (i >= MAxPhotos)
                {
                    mPNumberBtn.SetActive(false);
                    break;
                }
                PhotoItem = Instantiate(Resources.Load("PhotoTexture")) as GameObject;
                lifetexture = PhotoItem.GetComponent<UITexture>();
                Texture2D html = new Texture2D(200, 200, TextureFormat.RGB24, false);
                html.LoadImage(v[i]);
                lifetexture.mainTexture = html;
                SetObjectPos(PhotoItem, mPhotos.gameObject);
                PhotoItem.name = i.ToString();
                UIEventListener.Get(PhotoItem).onClick = open_Picture;
            }
            mMessage.GetComponent<UIGrid>().enabled = true;
            number = 6;
        }
        else if (type == 2 && !iSFPhoto)
        {
            // Example with 8 photos: mNumber is 12, the slice holds indices 6 and 7, i = 8 hides
            // the button, and number becomes 12.
            mNumber = number + 6;
            List<byte[]> temp = view_current_picture(number, mNumber);
            for (int i = number; i < number + 6; i++)
            {
                if (i >= MAxPhotos)
                {
                    mPNumberBtn.SetActive(false);
                    break;
                }
                PhotoItem = Instantiate(Resources.Load("PhotoTexture")) as GameObject;
                lifetexture = PhotoItem.GetComponent<UITexture>();
                Texture2D html = new Texture2D(200, 200, TextureFormat.RGB24, false);
                // The slice starts at number, so i - number indexes into it.
                html.LoadImage(temp[i - number]);
                lifetexture.mainTexture = html;
                SetObjectPos(PhotoItem, mPhotos.gameObject);
                PhotoItem.name = i.ToString();
                UIEventListener.Get(PhotoItem).onClick = open_Picture;
            }
            number = mNumber;
        }
    }

    /// <summary>
    /// 打开照片
    /// </summary>
    /// <param name="go"></param>
    private void open_Picture(GameObject go)
    {
        // The item name is its index in the photo lists. del_picture is not cleared here, unlike
        // in the previous and next handlers, so each opened name is appended.
        current = int.Parse(go.name);
        del_picture.Add(picture_name[current]);
        getCurrent_picture(current);
        mPhotoUI.SetActive(false);
        mPcture_Mess.SetActive(true);
    }

    /// <summary> 
    /// 查看留言
    /// </summary>
    private void GetMessage(int type)
    {
        // MaxMessages is set only in Init from ForumMap's count. The early returns here also skip
        // the set_all_head call at the end.
        if (MaxMessages <= 0)
        {
            return;
        }
        #region 第一次进入时处理该页留言
        if (type == 1) //第一页留言
        {
            // Example with 7 messages: page one builds 0 to 4 and sets message_number to 5. Page
            // two builds 5 and 6, then i = 7 hides the button and message_number becomes 10.
            List<Forum_Struct> fs = view_current_mess(0, 5);
            if (fs == null)
            {
                return;
            }
            for (int i = 0; i < 5; i++)
            {
                if (i >= MaxMessages)
                {
                    mMNumberBtn.SetActive(false);
                    break;
                }
                messageItem = Instantiate(Resources.Load("MessagesUI")) as GameObject;
                usertexture = messageItem.transform.FindChild("UseHeadSprite").GetComponent<UITexture>();
                //留言后跳转到该玩家的私聊
                UIEventListener.Get(usertexture.gameObject).onClick = OpenSeeUIClick;
                rolelable = messageItem.transform.FindChild("RoleLabel").GetComponent<UILabel>();
                userlable = messageItem.transform.FindChild("UserLabel").GetComponent<UILabel>();
                ro_playerlabel = messageItem.transform.FindChild("PlayeName").GetComponent<UILabel>();
                ro_playerlabel.text = fs[i].forumRoleName;

                ID = messageItem.transform.FindChild("ID").GetComponent<UILabel>();

                Sex = messageItem.transform.FindChild("Sex").GetComponent<UILabel>();

                messageItem.transform.FindChild("Del").gameObject.SetActive(false);
                ID.text = fs[i].forumRoleId.ToString();
                Sex.text = fs[i].header.ToString();

                roleId.Add(fs[i].forumRoleId);

                setUp(fs[i].forumRoleName, ro_playerlabel.transform.FindChild("Label1").gameObject, ro_playerlabel.transform.FindChild("Label2").gameObject);
                // A contentSize of 1 shows only the first line. Any other value shows the first
                // two entries of contentList.
                if (fs[i].contentSize == 1)
                {
                    rolelable.text = fs[i].contentList[0];
                    userlable.text = string.Empty;
                }
                else
                {
                    rolelable.text = fs[i].contentList[0];
                    userlable.text = fs[i].contentList[1];
                }
                SetObjectPos(messageItem, mMessage);
                // Items are named by their absolute message index.
                messageItem.name = i.ToString();
            }
            mMessage.GetComponent<UIGrid>().enabled = true;
            message_number = 5;
        }
        #endregion
        else
        {
            MMessageNumber = message_number + 5;
            List<Forum_Struct> fs = view_current_mess(message_number, MMessageNumber);
            if (fs == null)
            {
                return;
            }
            // i is the absolute message index, and i - message_number indexes into the slice.
            for (int i = message_number; i < message_number + 5; i++)
            {
                if (i >= MaxMessages)
                {
                    mMNumberBtn.SetActive(false);
                    break;
                }
                messageItem = Instantiate(Resources.Load("MessagesUI")) as GameObject;
                usertexture = messageItem.transform.FindChild("UseHeadSprite").GetComponent<UITexture>();
                //留言后跳转到该玩家的私聊
                UIEventListener.Get(usertexture.gameObject).onClick = OpenSeeUIClick;
                rolelable = messageItem.transform.FindChild("RoleLabel").GetComponent<UILabel>();
                userlable = messageItem.transform.FindChild("UserLabel").GetComponent<UILabel>();

                ro_playerlabel = messageItem.transform.FindChild("PlayeName").GetComponent<UILabel>();

                ID = messageItem.transform.FindChild("ID").GetComponent<UILabel>();

                Sex = messageItem.transform.FindChild("Sex").GetComponent<UILabel>();

                messageItem.transform.FindChild("Del").gameObject.SetActive(false);
                ID.text = fs[i - message_number].forumRoleId.ToString();
                Sex.text = fs[i - message_number].header.ToString();
                ro_playerlabel.text = fs[i - message_number].forumRoleName;
                roleId.Add(fs[i - message_number].forumRoleId);

                setUp(fs[i - message_number].forumRoleName, ro_playerlabel.transform.FindChild("Label1").gameObject, ro_playerlabel.transform.FindChild("Label2").gameObject);
                if (fs[i - message_number].contentSize == 1)
                {
                    rolelable.text = fs[i - message_number].contentList[0];
                    userlable.text = string.Empty;
                }
                else
                {
                    rolelable.text = fs[i - message_number].contentList[0];
                    userlable.text = fs[i - message_number].contentList[1];
                }
                SetObjectPos(messageItem, mMessage);
                messageItem.name = i.ToString();
            }
            message_number = MMessageNumber;
        }
        mMessage.GetComponent<UIGrid>().enabled = true;
        // Requests every collected poster avatar 0.01 seconds later through DelayDo.
        DelayDo.DelayDoWithTime("set_all_head", set_all_head, 0.01f);
    }

    /// <summary>
    /// 打开留言板上查看该玩家信息 
    /// </summary>
    /// <param name="go"></param>
    private void OpenSeeUIClick(GameObject go)
    {
        // Sets Global.IsClose to true before either branch, even when viewing oneself is refused.
        Global.IsClose = true;
        // The ID label is a sibling of the clicked avatar, so it is found through the parent.
        long roleid = long.Parse(go.transform.parent.FindChild("ID").GetComponent<UILabel>().text);
        if (roleid == Player.RoleID)
        {
            Window<MessageBoxWnd>.Instance.Show("您不能查看自己", MessageBoxWnd.StyleExt.Alpha);
        }
        else
        {

            GetPlayerInfoByIdCTOS getPlayerInfoById = new GetPlayerInfoByIdCTOS(roleid);
            LinkWriteOnlyPacket.writePacket(Player.Ip, getPlayerInfoById.getWriteData());
        }
    }

    /// <summary>
    /// 请求留言板人物头像
    /// </summary>
    private void set_all_head()
    {
        // Adds a new IconWWW component to _kong on each call. ArrUrlid holds the same roleId list
        // object, not a copy.
        IconWWW www = _kong.AddComponent<IconWWW>();
        www.ArrUrlid = roleId;
        www.Type = 16;
        www.UwwwLoad();
    }




    /// <summary>
    /// Puts an avatar on every message item posted by the given id. An empty picture instead puts
    /// the default image on those items, chosen from each item's Sex label.
    /// </summary>
    public void GetMessTexture(long id, byte[] pic)
    {
        foreach (Transform trans in mMessage.transform)
        {
            // The bytes check runs per child. Every child whose ID matches gets its own new
            // Texture2D, so one poster with several messages gets several textures.
            if (pic.Length != 0)
            {
                if ((long.Parse(trans.FindChild("ID").GetComponent<UILabel>().text)) == id)
                {
                    Texture2D picture = new Texture2D(200, 200, TextureFormat.RGB24, false);
                    picture.LoadImage(pic);
                    trans.FindChild("UseHeadSprite").GetComponent<UITexture>().mainTexture = (picture);
                }
            }
            else if ((long.Parse(trans.FindChild("ID").GetComponent<UILabel>().text)) == id)
            {
                // The Sex label text is parsed as an int. 1 selects window_xinzhu_32 and anything
                // else selects window_xinzhu_31, the same mapping Get_Avatar and UploadBtnClick
                // use.
                if (int.Parse(trans.FindChild("Sex").GetComponent<UILabel>().text) == 1)
                {
                    Texture2D temp = Resources.Load("window_xinzhu_32", typeof(Texture2D)) as Texture2D;
                    trans.FindChild("UseHeadSprite").GetComponent<UITexture>().mainTexture = temp;
                }
                else
                {
                    Texture2D temp = Resources.Load("window_xinzhu_31", typeof(Texture2D)) as Texture2D;
                    trans.FindChild("UseHeadSprite").GetComponent<UITexture>().mainTexture = temp;
                }
            }
        }
    }

    /// <summary>
    /// 实例化物体
    /// </summary>
    /// <param name="child">实例化的物体</param>
    /// <param name="parent">实例化物体的父物体</param>
    private void SetObjectPos(GameObject child, GameObject parent)
    {
        // Enables the parent's UIGrid when it has one, as the paging methods also do after adding
        // items.
        if (parent.GetComponent<UIGrid>() != null)
        {
            parent.GetComponent<UIGrid>().enabled = true;
        }
        // Setting transform.parent keeps the world scale and position. Resetting them makes the
        // item use the parent's local space at unit scale.
        child.transform.parent = parent.transform;
        child.transform.localScale = Vector3.one;
        child.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// 显示社团名称
    /// </summary>
    private void showmClubLabel()
    {
        Debug.Log("User.ClubId: " + User.ClubId);
        Debug.Log("社团名称: " + User.ClubName);
        // A ClubId of 0 means no club, and the label is cleared. The club shown is the viewed user's.
        if (User.ClubId != 0)
        {
            // Only the prefix is localized; the club name is shown as given.
            string temp = "社团：";
            temp = LocalizationUtil.getKey(temp);
            this.mClubLabel.text = temp + User.ClubName;
        }
        else
        {
            this.mClubLabel.text = string.Empty;
        }
    }
}
