using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System;

/// <summary>
/// 好友系统
/// </summary>
public class NewFriendsWnd : Window<NewFriendsWnd>
{
    /// <summary>
    /// Which list is shown; Server_Fellow_Create and set_all_follow_autograuph branch on it, so it
    /// must be set before a list is built.
    /// </summary>
    public enum SeletcType
    {
        FELLOW,FANS,FRIEND,FRIENDSSELF
    }

    #region 互动
    public GameObject mDongtaiUI;
    public UISprite mFriendSex;
    public UILabel mFriendName;
    public UILabel mFriendQianming;
    public UITexture mFriendHead;

    public GameObject friendMessageItem;
    public GameObject mDongtaiGrid;
    #endregion

    #region 查看个人
    public GameObject mFollowBtn;
    public GameObject mDynamic;
    public GameObject mSeePerBtn;
    public GameObject mSeeUI;
    #region//
    public UISprite mSex;
    public UILabel mName;
    public UILabel mQianming;
    public UILabel mSeeId;
    public UILabel mHandle;
    #endregion
    #endregion

    #region 好友列表UI
    /// <summary>
    /// Starts as FRIEND, which is why the InitFriends call in OnOpen builds mutual-friend items
    /// without any tab being clicked.
    /// </summary>
    public SeletcType sel_type = SeletcType.FRIEND;
    public GameObject mViewFollowBtn;
    public UILabel mFollowLabel1;
    public GameObject mViewFansBtn;
    public UILabel mFansBtnLabel1;
    public GameObject mFriendsBtn;
    public UILabel mFriendsBtnLabel1;

    #region//
    GameObject mFriendsListPanel;
    public GameObject mFriendsListFellow;
    public GameObject mFriendsListFans;
    public GameObject mFriendsList;
    GameObject mBtnClose;
    public GameObject mKong;
    #endregion

    /// <summary>
    /// The fan list is built only on the first visit to the fan tab. After that it is rebuilt only
    /// when type is 1.
    /// </summary>
    public bool isFans = false;

    public List<Follow_Struct> me_my_follow = new List<Follow_Struct>();//两个互有关注列表
    public List<Follow_Struct> me_follow = new List<Follow_Struct>();//我关注的列表
    public List<Follow_Struct> my_follow = new List<Follow_Struct>();//关注我的列表
    /// <summary>
    /// The source list that InitDate splits by GroupId into the three lists above. It is only read
    /// in this class.
    /// </summary>
    public List<Follow_Struct> all_follow = new List<Follow_Struct>();//所有关系

    //向服务器请求个人头像
    public List<long> all_follow_id = new List<long>();//所有关注的ID
    public List<UITexture> all_follow_text = new List<UITexture>();//所有关注的头像
    /// <summary>
    /// Index-aligned with all_fans_sex and all_fans_text for the fan tab. Fans have no signature
    /// list, so no signatures are requested for them.
    /// </summary>
    public List<long> all_fans_id = new List<long>();
    public List<UITexture> all_fans_text = new List<UITexture>();
    public List<UITexture> all_friends_text = new List<UITexture>();

    //向服务器请求个人签名头像
    public List<UILabel> all_aollow_aut = new List<UILabel>();
    public List<sbyte> all_follow_sex = new List<sbyte>();
    public List<sbyte> all_fans_sex = new List<sbyte>();
    public List<FollowNotice_Struct> noice = new List<FollowNotice_Struct>();
    /// <summary>
    /// Count labels shown on the three tab buttons; InitDate writes them and the tab handlers
    /// rewrite a label when its list is empty.
    /// </summary>
    private UILabel mFollowNum;
    private UILabel mFansNum;
    private UILabel mFriendsNum;

    private GameObject _kong;
    /// <summary>
    /// Two uses. CancelFollow reads it as the delete result, where 1 means success. The followed
    /// and friend tabs also set it to 1 after a rebuild so the fan tab rebuilds on its next visit.
    /// -1 means neither.
    /// </summary>
    public sbyte type = -1;
    private UILabel SelLabel;
    /// <summary>
    /// Label colour for the two unselected tabs; the selected tab's label is white with a shadow.
    /// </summary>
    Color btnBlue = new Color(0.0627451f, 0.3254902f, 0.6627451f, 1);
    #endregion

    #region 好友UI信息
    public List<long> all_friends_id = new List<long>();
    public List<sbyte> all_friends_sex = new List<sbyte>();
    public List<UILabel> all_friends_aut = new List<UILabel>();
    #endregion

    /// <summary>
    /// True until the followed tab is first opened, which triggers its first build.
    /// </summary>
    bool oneOpenFllower = true;
    /// <summary>
    /// Set when a follow is reported, and cleared by the followed tab once it rebuilds.
    /// </summary>
    private bool fellowStale = false;
    /// <summary>
    /// Same as fellowStale, but for the mutual-friend tab; both are set together so that each tab
    /// rebuilds once.
    /// </summary>
    private bool friendsStale = false;
    /// <summary>
    /// 朋友头像字节数据
    /// </summary>
    public Dictionary<long, byte[]> Iconbyte_fell = new Dictionary<long, byte[]>();
    public Dictionary<long, byte[]> Iconbyte_fans = new Dictionary<long, byte[]>();

    #region 搜索查找
    UIInput mSearch;
    GameObject mSearchBtn;
    Action action;
    private GameObject friendItem;
    /// <summary>
    /// Holds the Type of the last notice processed by SetMessage.
    /// </summary>
    private int _type = 0;
    #endregion

    #region 搜索UI
    private GameObject mSearchUI;
    private GameObject mBtnCloseSearch;
    private UIGrid mSearchList;
    private GameObject mUpPage;
    private GameObject mDownPage;
    /// <summary>
    /// Search page number, starting at 1. It is reset to 1 on each new search and moved by the page
    /// buttons.
    /// </summary>
    private int page = 1;
    /// <summary>
    /// Total pages from the latest search reply. The down-page button stops when page equals it.
    /// </summary>
    private int allPage = 0;
    #endregion
    /// <summary>
    /// Fixed set of search result slots, taken from the search grid's children. Each page reuses
    /// the same slots instead of creating new items.
    /// </summary>
    private List<Transform> Sel = new List<Transform>();
    /// <summary>
    /// Ids of the current search page in slot order. Its count limits how many slots SetHead and
    /// SetAu scan.
    /// </summary>
    private List<long> Now_follow_id = new List<long>();
    /// <summary>
    /// The last submitted query, kept so that paging resends the same text with a new page number.
    /// </summary>
    private string searchText = string.Empty;
    public override string PrefabName
    {
        get
        {
            return "NewFriendsWnd";
        }
    }
    /// <summary>
    /// The order matters: Init must resolve the widgets before BtnInit binds them. InitDate then
    /// fills the three lists that InitFriends reads.
    /// </summary>
    protected override bool OnOpen()
    {
        Init();
        BtnInit();
        InitDate();
        InitFriends();
        return base.OnOpen();
    }
    /// <summary>
    /// 打开并刷新关注好友列表
    /// </summary>
    public void InitFellow()
    {
        // Clearing the parallel lists first keeps index i aligned with the i-th item about to be
        // created.
        all_follow_sex.Clear();
        all_follow_id.Clear();
        all_follow_text.Clear();
        all_aollow_aut.Clear();
        // Builds one item per followed person. After 0.05 s it requests signatures and after 0.3 s
        // it requests avatars, both using the ids recorded during creation.
        if (me_follow.Count != 0) {
            Server_Fellow_Create(me_follow.Count, mFriendsListFellow);
            DelayDo.DelayDoWithTime("set_all_follow_autograuph", set_all_follow_autograuph, 0.05f);
            DelayDo.DelayDoWithTime("set_all_fellow", set_all_fellow, 0.3f);
        } else {
            Window<MessageBoxWnd>.Instance.Show("没有关注", MessageBoxWnd.StyleExt.Alpha);
        }
    }
    /// <summary>
    /// 打开并刷新好友列表
    /// </summary>
    public void InitFriends()
    {
        // Fills the followed items only if sel_type is FELLOW when this runs; ViewFollowBtn_Click
        // sets it first.
        all_friends_sex.Clear();
        all_friends_id.Clear();
        all_friends_text.Clear();
        all_friends_aut.Clear();
        // Mutual-friend build. It relies on sel_type being FRIEND so that Server_Fellow_Create
        // reads me_my_follow and fills the friend lists.
        if (me_my_follow.Count != 0) {
            Server_Fellow_Create(me_my_follow.Count, mFriendsList);
            DelayDo.DelayDoWithTime("set_all_follow_autograuph", set_all_follow_autograuph, 0.05f);
            // Same delay key string as InitFellow's avatar step, but here it schedules
            // set_all_friends.
            DelayDo.DelayDoWithTime("set_all_fellow", set_all_friends, 0.3f);
        } else {
            Window<MessageBoxWnd>.Instance.Show("没有好友", MessageBoxWnd.StyleExt.Alpha);
        }
    }
    /// <summary>
    /// 查询相互关注的个数和关注我个数 我关注个数
    /// </summary>
    public void InitDate()
    {
        Log4NetUitl.unityLog("ID" + Player.RoleID);
        // The three lists are cleared before the request is written. Grouping then uses whatever
        // all_follow holds when writePacket returns.
        my_follow.Clear();
        me_my_follow.Clear();
        me_follow.Clear();
        OpenFollowListCTOS cto = new OpenFollowListCTOS();
        LinkWriteOnlyPacket.writePacket(Player.Ip, cto.getWriteData());
        // With no relations the lists stay empty and the count labels keep their old text.
        if (all_follow.Count == 0 || all_follow == null) {
            Log4NetUitl.unityLog("不存在一条数据");
            return;
        }
        // GroupId 1 is a fan only, 2 is followed only, and 3 is mutual and goes into all three
        // lists. Example: groups [1, 2, 3] give me_follow 2, my_follow 2, me_my_follow 1.
        foreach (Follow_Struct follow in all_follow) {
            if (follow.GroupId == 1) {
                my_follow.Add(follow);
            }
            if (follow.GroupId == 2) {
                me_follow.Add(follow);
            }
            if (follow.GroupId == 3) {
                my_follow.Add(follow);
                me_my_follow.Add(follow);
                me_follow.Add(follow);
            }
        }
        Log4NetUitl.unityLog("相互关注的" + me_my_follow.Count + "我关注的" + me_follow.Count + "关注我的" + my_follow.Count + "所有数量" + all_follow.Count);
        // The labels show followed, fans and mutual counts in that order.
        mFollowNum.text = me_follow.Count.ToString();
        mFansNum.text = my_follow.Count.ToString();
        mFriendsNum.text = me_my_follow.Count.ToString();
    }
    #region UI初始化
    void Init()
    {
        // Every widget is found by its name in the prefab, so renaming a child breaks the matching
        // line here.
        mFriendsListPanel = Control("FriendsListPanel");
        _kong = Control("_kong");
        mSeeUI = Control("SeeUI");
        mQianming = Control("autographLabel").GetComponent<UILabel>();
        mSex = Control("SexSprite").GetComponent<UISprite>();
        mName = Control("SeeNameLabel").GetComponent<UILabel>();
        mSeeId = Control("IdLabel").GetComponent<UILabel>();
        mHandle = Control("IdHandle").GetComponent<UILabel>();

        #region 互动
        mDongtaiUI = Control("DongtaiUI");
        mDongtaiGrid = Control("DongtaiGrid");
        mFriendQianming = Control("FriendautographName").GetComponent<UILabel>();
        mFriendSex = Control("FriendSexBtn").GetComponent<UISprite>();
        mFriendName = Control("FriendName").GetComponent<UILabel>();
        mFriendHead = Control("FriendPhoto").GetComponent<UITexture>();
        mDynamic = Control("Dynamic").gameObject;
        #endregion

        mFollowBtn = Control("FollowBtn").gameObject;
        mSeePerBtn = Control("SeePerBtn").gameObject;

        #region 关注List
        mViewFollowBtn = Control("ViewFollowBtn");
        mFollowLabel1 = Control("FollowLabel1").GetComponent<UILabel>();
        #endregion

        #region 粉丝List
        mFansBtnLabel1 = Control("FansBtnLabel1").GetComponent<UILabel>();
        mViewFansBtn = Control("ViewFansBtn");
        #region//
        mFriendsListFellow = Control("FriendsListFellow");
        mFriendsListFans = Control("FriendsListFans");
        #endregion
        #endregion

        mBtnClose = Control("BtnClose");

        // The close button starts hidden; BtnInit passes it to a delayed coroutine.
        mBtnClose.SetActive(false);

        mKong = Control("Kong");

        #region 关注/粉丝数
        mFollowNum = Control("FollowNum").GetComponent<UILabel>();
        mFansNum = Control("FansNum").GetComponent<UILabel>();
        #endregion

        SelLabel = Control("FollowBtnLabel").GetComponent<UILabel>();
        SelLabel.text = "点击头像取消关注";

        #region 搜索框
        mSearch = Control("Search").GetComponent<UIInput>();
        mSearchBtn = Control("SearchBtn");
        #endregion

        #region 好友
        mFriendsBtn = Control("FriendsBtn");
        mFriendsBtnLabel1 = Control("FriendsBtnLabel1").GetComponent<UILabel>();
        mFriendsList = Control("FriendsList");
        mFriendsNum = Control("FriendsNum").GetComponent<UILabel>();
        #endregion

        // Search widgets are resolved last, and their slots are blanked and hidden before any
        // search.
        InitSearch();
    }
    #endregion
    #region 按钮初始化
    void BtnInit()
    {
        AbsBehaviour<PublicMethod>.Instance.StartCoroutine(AbsBehaviour<PublicMethod>.Instance.Delay(mBtnClose, 1));
        // Each tab button shares the FollowBtn label slot (SelLabel) as its hint text, which the
        // tab handlers rewrite.
        UIEventListener.Get(mFollowBtn).onClick = FollowBtn_Click;
        UIEventListener.Get(mFriendsBtn).onClick = FriendsBtn_Click;
        UIEventListener.Get(mDynamic).onClick = Dynamic_Click;
        UIEventListener.Get(mSeePerBtn).onClick = SeePerBtn_Click;
        UIEventListener.Get(mViewFollowBtn).onClick = ViewFollowBtn_Click;
        UIEventListener.Get(mViewFansBtn).onClick = FriendsListFans_Click;
        UIEventListener.Get(mBtnClose).onClick = BtnClose_Click;
        UIEventListener.Get(mSeeUI).onClick = SeeUI_Click;
        UIEventListener.Get(mDongtaiUI).onClick = DongtaiUI_Click;

        #region 搜索方法
        UIEventListener.Get(mSearchBtn).onClick = SearchBtnClick;
        // Binds the close and page buttons of the search panel, whose widgets InitSearch has
        // already found.
        SearchBtnInit();
        #endregion
    }
    void BtnClose_Click(GameObject go)
    {
        // Leaving the window returns to the start window.
        Close(close_sound: true);
        Window<GameStartWnd>.Instance.Show();
        Log4NetUitl.unityLog("按钮名称" + go.name);
    }
    /// <summary>
    /// 粉丝按钮
    /// </summary>
    /// <param name="go"></param>
    void FriendsListFans_Click(GameObject go)
    {
        // The fan tab hint differs because tapping there follows back instead of unfollowing.
        SelLabel.text = "点击头像关注玩家";
        sel_type = SeletcType.FANS;
        // The clicked tab gets the selected sprite and the other two get the unselected one; the
        // same pattern is used in all three tab handlers.
        go.GetComponent<UISprite>().spriteName = "haoyou_03";
        mViewFollowBtn.GetComponent<UISprite>().spriteName = "haoyou_04";
        mFriendsBtn.GetComponent<UISprite>().spriteName = "haoyou_04";

        mFansBtnLabel1.color = Color.white;
        mFansBtnLabel1.effectStyle = UILabel.Effect.Shadow;
        mFollowLabel1.color = btnBlue;
        mFollowLabel1.effectStyle = UILabel.Effect.None;
        mFriendsBtnLabel1.color = btnBlue;
        mFriendsBtnLabel1.effectStyle = UILabel.Effect.None;
        // First visit to the fan tab builds its list. sel_type has already been set to FANS, which
        // Server_Fellow_Create needs.
        if (!isFans) {
            Log4NetUitl.unityLog("响应");
            IntiFans();
            isFans = true;
        }
        if (sel_type == SeletcType.FANS) {
            mFriendsListFellow.SetActive(false);
            mFriendsListFans.SetActive(true);
            mFriendsList.SetActive(false);
        }
        // A rebuild of the followed or friend tab sets type to 1. That means a follow change
        // happened, so the fan items are destroyed, the lists regrouped and the fan items built
        // again.
        if (type == 1) {//取消关注时刷新
            type = -1;
            Remove(mFriendsListFans);
            mFriendsListFellow.GetComponent<UIGrid>().enabled = true;
            mFriendsListFans.GetComponent<UIGrid>().enabled = true;
            mFriendsList.GetComponent<UIGrid>().enabled = true;
            InitDate();
            IntiFans();
        }
        // When there are no fans, the label is forced to 0 so it does not show a stale count.
        if (my_follow.Count == 0) {
            mFansNum.text = my_follow.Count.ToString();
        }
        Log4NetUitl.unityLog("粉丝" + sel_type);
        // Re-enabling each UIGrid lets it lay out its children again. The panel scroll is then
        // reset to the top.
        mFriendsListFellow.GetComponent<UIGrid>().enabled = true;
        mFriendsListFans.GetComponent<UIGrid>().enabled = true;
        mFriendsList.GetComponent<UIGrid>().enabled = true;
        mFriendsListPanel.GetComponent<UIScrollView>().ResetPosition();
    }
    /// <summary>
    /// The fan list request uses a different avatar code than the other tabs, and schedules no
    /// signature request.
    /// </summary>
    private void IntiFans()
    {
        all_fans_sex.Clear();
        all_fans_id.Clear();
        all_fans_text.Clear();
        // An empty fan list shows a notice and leaves the grid untouched.
        if (my_follow.Count != 0) {
            Server_Fellow_Create(my_follow.Count, mFriendsListFans);
            DelayDo.DelayDoWithTime("set_all_fans", set_all_fans, 0.3f);
        } else {
            Window<MessageBoxWnd>.Instance.Show("没有粉丝", MessageBoxWnd.StyleExt.Alpha);
        }
    }
    /// <summary>
    /// 关注按钮
    /// </summary>
    /// <param name="go"></param>
    private void ViewFollowBtn_Click(GameObject go)
    {
        SelLabel.text = "点击头像取消关注";
        go.GetComponent<UISprite>().spriteName = "haoyou_03";
        mViewFansBtn.GetComponent<UISprite>().spriteName = "haoyou_04";
        mFriendsBtn.GetComponent<UISprite>().spriteName = "haoyou_04";

        mFansBtnLabel1.color = btnBlue;
        mFansBtnLabel1.effectStyle = UILabel.Effect.None;
        mFriendsBtnLabel1.color = btnBlue;
        mFriendsBtnLabel1.effectStyle = UILabel.Effect.None;
        mFollowLabel1.color = Color.white;
        mFollowLabel1.effectStyle = UILabel.Effect.Shadow;

        // The detail-panel follow button is shown for this tab; the fan branch of
        // Server_Fellow_Create hides it.
        mFollowBtn.SetActive(true);
        sel_type = SeletcType.FELLOW;
        // The followed list is built only on the first visit. After that it is rebuilt only when
        // NewFriends reports a follow.
        if (oneOpenFllower) {
            InitFellow();
            oneOpenFllower = false;
        }
        if (sel_type == SeletcType.FELLOW) {
            mFriendsListFans.SetActive(false);
            mFriendsListFellow.SetActive(true);
            mFriendsList.SetActive(false);
        }
        // A follow reply sets type_follow on NewFriends to its type (1 one-way, 2 mutual). This tab
        // consumes it, rebuilds its list, and sets type so that the fan tab refreshes too.
        if (AbsBehaviour<NewFriends>.Instance.type_follow > 0) {
            fellowStale = true;
            friendsStale = true;
        }
        // Rebuild order: destroy the current items, re-enable the grids, regroup all_follow, then
        // build the followed list again.
        if (fellowStale) {//取消关注时刷新
            #region//
            AbsBehaviour<NewFriends>.Instance.type_follow = -1;
            fellowStale = false;
            Remove(mFriendsListFellow);
            mFriendsListFellow.GetComponent<UIGrid>().enabled = true;
            mFriendsListFans.GetComponent<UIGrid>().enabled = true;
            mFriendsList.GetComponent<UIGrid>().enabled = true;
            InitDate();
            InitFellow();
            type = 1;
            Log4NetUitl.unityLog("dd");
            #endregion
        }
        // When nothing is followed, the label is set to 0.
        if (me_follow.Count == 0) {
            mFollowNum.text = me_follow.Count.ToString();
        }
        Log4NetUitl.unityLog("关注" + sel_type);
        mFriendsListPanel.GetComponent<UIScrollView>().ResetPosition();
    }
    /// <summary>
    /// 好友按钮
    /// </summary>
    /// <param name="go"></param>
    private void FriendsBtn_Click(GameObject go)
    {
        // Same styling and show/hide steps as the other tabs, with the mutual grid made active.
        SelLabel.text = "点击头像取消关注";
        go.GetComponent<UISprite>().spriteName = "haoyou_03";
        mViewFansBtn.GetComponent<UISprite>().spriteName = "haoyou_04";
        mViewFollowBtn.GetComponent<UISprite>().spriteName = "haoyou_04";

        mFansBtnLabel1.color = btnBlue;
        mFansBtnLabel1.effectStyle = UILabel.Effect.None;
        mFriendsBtnLabel1.color = Color.white;
        mFriendsBtnLabel1.effectStyle = UILabel.Effect.Shadow;
        mFollowLabel1.color = btnBlue;
        mFollowLabel1.effectStyle = UILabel.Effect.None;


        mFollowBtn.SetActive(true);
        sel_type = SeletcType.FRIEND;
        if (sel_type == SeletcType.FRIEND) {
            mFriendsListFans.SetActive(false);
            mFriendsListFellow.SetActive(false);
            mFriendsList.SetActive(true);
        }
        // This uses the same follow flag as the followed tab. Whichever tab is opened first after
        // a follow clears it and marks both lists for rebuilding.
        if (AbsBehaviour<NewFriends>.Instance.type_follow > 0) {
            fellowStale = true;
            friendsStale = true;
        }
        // Same rebuild order as the followed tab, but using the mutual grid and InitFriends.
        if (friendsStale) {//取消关注时刷新
            #region //
            AbsBehaviour<NewFriends>.Instance.type_follow = -1;
            friendsStale = false;
            Remove(mFriendsList);
            mFriendsListFellow.GetComponent<UIGrid>().enabled = true;
            mFriendsListFans.GetComponent<UIGrid>().enabled = true;
            mFriendsList.GetComponent<UIGrid>().enabled = true;
            InitDate();
            InitFriends();
            type = 1;
            Log4NetUitl.unityLog("cc");
            #endregion

        }
        // When there are no mutual friends, the label is set to 0.
        if (me_my_follow.Count == 0) {
            mFriendsNum.text = me_my_follow.Count.ToString();
        }
        Log4NetUitl.unityLog("好友" + sel_type);
        mFriendsListPanel.GetComponent<UIScrollView>().ResetPosition();
    }
    /// <summary>
    /// 遍历清空子类
    /// </summary>
    /// <param name="go"></param>
    private void Remove(GameObject go)
    {
        // Only active parents are cleared. Unity's Destroy takes effect after the frame, so
        // childCount stays the same while the loop runs and every child is reached.
        if (go.activeSelf && go.transform.childCount != 0) {
            for (int i = 0; i < go.transform.childCount; i++) {
                Destroy(go.transform.GetChild(i).gameObject);
            }
        }
    }
    /// <summary>
    /// 创建好友item
    /// </summary>
    /// <param name="x">数量</param>
    /// <param name="go">父对象</param>
    public void Server_Fellow_Create(int x, GameObject go)//创建关注列表
    {
        // Creates x items from the NewFriends resource. Each one goes to the NewFriends instance
        // through Init before its labels and sprites are set, so the later calls apply to that
        // item. x must not exceed the length of the list chosen by sel_type.
        for (int i = 0; i < x; i++) {
            friendItem = Instantiate(Resources.Load("NewFriends")) as GameObject;
            AbsBehaviour<NewFriends>.Instance.Init(friendItem);
            // The item index appears both in the object name and as the first argument of the name
            // label call.
            friendItem.name = "Fellow" + i;
            if (sel_type == SeletcType.FELLOW) {
                AbsBehaviour<NewFriends>.Instance.LabelInit(me_follow[i].FollowId);//头像下面的ID
                AbsBehaviour<NewFriends>.Instance.Handle(me_follow[i].Sex);//Idicon
                AbsBehaviour<NewFriends>.Instance.LabelInit((long)i, me_follow[i].FollowName);//名子
                AbsBehaviour<NewFriends>.Instance.mCancelBtn.SetActive(false);
                if (!mFollowBtn.activeSelf) {
                    mFollowBtn.SetActive(true);
                }
                if (!AbsBehaviour<NewFriends>.Instance.mAdditional.activeSelf) {
                    AbsBehaviour<NewFriends>.Instance.mAdditional.SetActive(false);
                }
                // Sex 1 and 2 pick different sprites; any other value leaves the prefab's default
                // sprite.
                if (me_follow[i].Sex == 1) {
                    AbsBehaviour<NewFriends>.Instance.spriteMan("haoyou_10");
                }
                if (me_follow[i].Sex == 2) {
                    AbsBehaviour<NewFriends>.Instance.spriteMan("haoyou_09");
                }
                // These parallel lists share one index per created item, and the signature and
                // avatar requests rely on that index. They are appended to here and cleared when
                // the list is built again.
                all_follow_sex.Add(me_follow[i].Sex);
                all_follow_id.Add(me_follow[i].FollowId);
                all_follow_text.Add(friendItem.transform.FindChild("Photo").GetComponent<UITexture>()); //用来存储关注列表的头像文本
                all_aollow_aut.Add(friendItem.transform.FindChild("autographName").GetComponent<UILabel>());
            } else if (sel_type == SeletcType.FANS) {
                AbsBehaviour<NewFriends>.Instance.LabelInit(my_follow[i].FollowId);//头像下面的ID
                AbsBehaviour<NewFriends>.Instance.Handle(my_follow[i].Sex);
                AbsBehaviour<NewFriends>.Instance.LabelInit((long)i, my_follow[i].FollowName);
                AbsBehaviour<NewFriends>.Instance.LabelInit(string.Empty);
                mFollowBtn.SetActive(false);
                AbsBehaviour<NewFriends>.Instance.mAdditional.SetActive(false);
                mFriendsListFans.GetComponent<UIGrid>().cellHeight = 198;
                mFriendsListFans.GetComponent<UIGrid>().enabled = true;
                if (my_follow[i].GroupId == 3) {
                    friendItem.transform.FindChild("CancelBtn").FindChild("Cancellabel").GetComponent<UILabel>().text = "互相\n关注";
                }
                if (my_follow[i].GroupId == 1) {
                    friendItem.transform.FindChild("CancelBtn").FindChild("Cancellabel").GetComponent<UILabel>().text = "添加\n关注";
                }
                if (!AbsBehaviour<NewFriends>.Instance.mCancelBtn.activeSelf) {
                    AbsBehaviour<NewFriends>.Instance.mCancelBtn.SetActive(true);
                }
                if (my_follow[i].Sex == 1) {
                    AbsBehaviour<NewFriends>.Instance.spriteMan("haoyou_10");
                }
                if (my_follow[i].Sex == 2) {
                    AbsBehaviour<NewFriends>.Instance.spriteMan("haoyou_09");
                }
                all_fans_sex.Add(my_follow[i].Sex);
                all_fans_id.Add(my_follow[i].FollowId);
                all_fans_text.Add(friendItem.transform.FindChild("Photo").GetComponent<UITexture>());
            } else if (sel_type == SeletcType.FRIEND) {
                AbsBehaviour<NewFriends>.Instance.LabelInit(me_my_follow[i].FollowId);//头像下面的ID
                AbsBehaviour<NewFriends>.Instance.Handle(me_my_follow[i].Sex);
                AbsBehaviour<NewFriends>.Instance.LabelInit((long)i, me_my_follow[i].FollowName);
                AbsBehaviour<NewFriends>.Instance.LabelInit(string.Empty);
                if (!mFollowBtn.activeSelf) {
                    mFollowBtn.SetActive(true);
                }
                if (!AbsBehaviour<NewFriends>.Instance.mAdditional.activeSelf) {
                    AbsBehaviour<NewFriends>.Instance.mAdditional.SetActive(false);
                }
                if (me_my_follow[i].Sex == 1) {
                    AbsBehaviour<NewFriends>.Instance.spriteMan("haoyou_10");
                }
                if (me_my_follow[i].Sex == 2) {
                    AbsBehaviour<NewFriends>.Instance.spriteMan("haoyou_09");
                }
                all_friends_sex.Add(me_my_follow[i].Sex);
                all_friends_id.Add(me_my_follow[i].FollowId);
                all_friends_text.Add(friendItem.transform.FindChild("Photo").GetComponent<UITexture>());
                all_friends_aut.Add(friendItem.transform.FindChild("autographName").GetComponent<UILabel>());
            }
            // Parents the item under the target grid at its local origin; the grid arranges it
            // when it is next enabled.
            SetObjectPos(friendItem, go);

        }
    }

    private void set_all_fellow()
    {
        // Sends one avatar request per followed id, in item order. Replies come back through
        // GetFell.
        for (int i = 0; i < all_follow_id.Count; i++) {//请求所有关注的头像
            GetOpenHeadCTOS cto = new GetOpenHeadCTOS(13, all_follow_id[i]);
            LinkWriteOnlyPacket.writePacket(Player.Ip, cto.getWriteData(), true);
        }
    }
    public void GetFell(long id, byte[] pic)
    {
        // Avatar reply for the followed tab. It finds the item whose ID label text parses to the
        // given id and loads the bytes into a new texture, which LoadImage resizes to the image.
        // Empty byte arrays are ignored, and every item with a matching id gets the picture.
        foreach (Transform child in mFriendsListFellow.transform) {
            if (pic.Length != 0) {
                long roleId = long.Parse(child.FindChild("IDLabel").GetComponent<UILabel>().text);
                if (roleId == id) {
                    Texture2D temp = new Texture2D(200, 200, TextureFormat.RGB24, false); //解析JPG图片
                    temp.LoadImage(pic);
                    child.FindChild("Photo").GetComponent<UITexture>().mainTexture = temp;
                }
            }
        }
    }
    private void set_all_fans()
    {
        // One avatar request per fan id, with a code distinct from the followed and friend
        // requests. Replies arrive through GetFans.
        for (int i = 0; i < all_fans_id.Count; i++) {//请求所有粉丝的头像
            GetOpenHeadCTOS cto = new GetOpenHeadCTOS(14, all_fans_id[i]);
            LinkWriteOnlyPacket.writePacket(Player.Ip, cto.getWriteData(), true);
        }
    }
    public void GetFans(long id, byte[] pic)
    {
        // Same matching and decoding as GetFell, applied to the fan grid's items.
        foreach (Transform child in mFriendsListFans.transform) {
            if (pic.Length != 0) {
                long roleId = long.Parse(child.FindChild("IDLabel").GetComponent<UILabel>().text);
                if (roleId == id) {
                    Texture2D temp = new Texture2D(200, 200, TextureFormat.RGB24, false); //解析JPG图片
                    temp.LoadImage(pic);
                    child.FindChild("Photo").GetComponent<UITexture>().mainTexture = temp;
                }
            }
        }
    }
    private void set_all_friends()
    {
        // One avatar request per mutual-friend id. Replies arrive through Getfriend.
        for (int i = 0; i < all_friends_id.Count; i++) {
            GetOpenHeadCTOS cto = new GetOpenHeadCTOS(17, all_friends_id[i]);
            LinkWriteOnlyPacket.writePacket(Player.Ip, cto.getWriteData(), true);
        }
    }
    public void Getfriend(long id, byte[] pic)
    {
        // Same matching and decoding as GetFell, applied to the mutual-friend grid's items.
        foreach (Transform child in mFriendsList.transform) {
            if (pic.Length != 0) {
                long roleId = long.Parse(child.FindChild("IDLabel").GetComponent<UILabel>().text);
                if (roleId == id) {
                    Texture2D temp = new Texture2D(200, 200, TextureFormat.RGB24, false); //解析JPG图片
                    temp.LoadImage(pic);
                    child.FindChild("Photo").GetComponent<UITexture>().mainTexture = temp;
                }
            }
        }
    }
    void set_all_follow_autograuph()
    {
        // sel_type is read when the delay fires, not when it was scheduled. The id list and the
        // signature label list are read at the same index, so both must have the same length.
        if (sel_type == SeletcType.FELLOW) {
            if (all_follow_id.Count != 0) {
                for (int i = 0; i < all_follow_id.Count; i++) {
                    AbsBehaviour<NewFriends>.Instance.Setautograph(all_follow_id[i], all_aollow_aut[i]);//请求关注个人签名
                }
            }
        } else if (sel_type == SeletcType.FRIEND) {
            if (all_friends_id.Count != 0) {
                for (int i = 0; i < all_friends_id.Count; i++) {
                    AbsBehaviour<NewFriends>.Instance.Setautograph(all_friends_id[i], all_friends_aut[i]);
                }
            }
        }
    }
    /// <summary>
    /// 根据ID从列表中移除
    /// </summary>
    /// <param name="ID"></param>
    /// <param name="go"></param>
    public void GetInit(long ID, GameObject go)
    {
        // Destroys every child whose ID label equals the id, then re-enables the grids so they
        // close the gap.
        for (int i = 0; i < go.transform.childCount; i++) {
            if (go.transform.GetChild(i).FindChild("IDLabel").GetComponent<UILabel>().text == ID.ToString()) {
                Destroy(go.transform.GetChild(i).gameObject);
                mFriendsListFellow.GetComponent<UIGrid>().enabled = true;
                mFriendsListFans.GetComponent<UIGrid>().enabled = true;
                mFriendsList.GetComponent<UIGrid>().enabled = true;
            }
        }
    }
    private void SetObjectPos(GameObject child, GameObject parent)
    {
        child.transform.parent = parent.transform;
        child.transform.localScale = Vector3.one;
        child.transform.localPosition = Vector3.zero;
    }
    #endregion
    /// <summary>
    /// Unfollows whoever the detail panel shows, using the id text in mSeeId, and closes the panel
    /// first.
    /// </summary>
    void FollowBtn_Click(GameObject go)
    {
        mSeeUI.SetActive(false);
        string idStr = mSeeId.text;
        Log4NetUitl.unityLog(go.name + "按钮名称" + idStr + "取消关注人的ID");
        CancelFollow(idStr);
    }
    /// <summary>
    /// 取消关注请求
    /// </summary>
    /// <param name="ID"></param>
    public void CancelFollow(string ID)
    {
        // The id string must parse as a long; otherwise long.Parse throws before any request is
        // sent.
        DeleteFollowCTOS cto = new DeleteFollowCTOS(long.Parse(ID));
        LinkWriteOnlyPacket.writePacket(Player.Ip, cto.getWriteData());
        // type holds the result of the delete reply, which DeleteFollowSTOC stores before
        // writePacket returns; 1 is success. Otherwise no local lists are changed and a failure
        // message is shown.
        if (type == 1) {
            // The loop breaks right after the removal, so the list is never enumerated after it
            // has changed. The same entry is also removed from the mutual list (a no-op if
            // absent), and both grids drop the item.
            foreach (Follow_Struct s in Window<NewFriendsWnd>.Instance.me_follow) {
                if (s.FollowId == long.Parse(ID)) {
                    Window<NewFriendsWnd>.Instance.me_follow.Remove(s);
                    Log4NetUitl.unityLog("剩余的数量" + Window<NewFriendsWnd>.Instance.me_follow.Count);
                    Window<NewFriendsWnd>.Instance.GetInit(long.Parse(ID), Window<NewFriendsWnd>.Instance.mFriendsListFellow);
                    Window<NewFriendsWnd>.Instance.me_my_follow.Remove(s);
                    Window<NewFriendsWnd>.Instance.GetInit(long.Parse(ID), Window<NewFriendsWnd>.Instance.mFriendsList);
                    break;
                }
            }
        } else {
            Window<MessageBoxWnd>.Instance.Show("取消关注失败", MessageBoxWnd.StyleExt.Alpha);
        }
    }
    private void Dynamic_Click(GameObject go)
    {
        // The notice request is sent before the feed panel opens. The list is shown later when
        // SetDynamic is called.
        string idStr = mSeeId.text;
        Log4NetUitl.unityLog(long.Parse(idStr) + "asd");
        Getall_Notice(long.Parse(idStr));
        Log4NetUitl.unityLog(go.name + "按钮名称" + idStr + "查看关注人动态的ID");
        mSeeUI.SetActive(false);
        mDongtaiUI.SetActive(true);
        #region//
        // The feed header copies name, sex sprite and signature from the detail panel. The photo
        // comes from the follow button's texture.
        mFriendName.text = mName.text;
        mFriendSex.GetComponent<UISprite>().spriteName = mSex.spriteName;
        mFriendQianming.text = mQianming.text;
        this.mFriendHead.mainTexture = Window<NewFriendsWnd>.Instance.mFollowBtn.GetComponent<UITexture>().mainTexture;
        #endregion
    }
    /// <summary>
    /// Shows the notices collected in noice, or a notice when none arrived.
    /// </summary>
    public void SetDynamic()
    {
        Debug.LogError(noice.Count);
        if (noice.Count != 0) {
            SetMessage(noice);
        } else {
            Window<MessageBoxWnd>.Instance.Show("还没有任何动态", MessageBoxWnd.StyleExt.Alpha);
        }
    }
    /// <summary>
    /// 获取单个关注的人所有动态
    /// </summary>
    private void Getall_Notice(long ID)
    {
        // Clearing first means a late call to SetDynamic shows only this person's notices.
        noice.Clear();
        GetFollowSingleNoticeCTOS cto = new GetFollowSingleNoticeCTOS(ID);
        LinkWriteOnlyPacket.writePacket(Player.Ip, cto.getWriteData());
    }
    /// <summary>
    /// 设置答应新动态
    /// </summary>
    /// <param name="item"></param>
    public void SetMessage(List<FollowNotice_Struct> item)
    {
        Log4NetUitl.unityLog("aaaaaaaaaaaaaa");
        // Creates one feed item per notice under the feed grid. By default its button opens the
        // person's profile through SeeMessage_Click2.
        for (int i = 0; i < item.Count; i++) {
            Log4NetUitl.unityLog("sadasdsadas" + i);
            friendMessageItem = Instantiate(Resources.Load("FriendMessageUI")) as GameObject;
            SetObjectPos(friendMessageItem, mDongtaiGrid);
            // NowTime is multiplied by 1000 before conversion, so a value of 5 is passed as 5000.
            System.DateTime dt = U.ConvertIntDateTime(Convert.ToInt64(item[i].NowTime) * 1000);
            friendMessageItem.transform.FindChild("FriendsTime").GetComponent<UILabel>().text = dt.ToString();
            friendMessageItem.transform.FindChild("ID").GetComponent<UILabel>().text = item[i].RoleId.ToString();
            friendMessageItem.transform.FindChild("Sex").GetComponent<UILabel>().text = item[i].Sex.ToString();
            friendMessageItem.transform.FindChild("Name").GetComponent<UILabel>().text = item[i].RoleName;
            GameObject seeMessageBtn = friendMessageItem.transform.FindChild("SeeMessageBtn").gameObject;
            UIEventListener.Get(seeMessageBtn).onClick = SeeMessage_Click2;
            // Each description suffix is looked up through localization, and the one used depends
            // on the notice Type (1 to 4).
            string str1 = "头像更新了";
            str1 = LocalizationUtil.getKey(str1);
            string str2 = "语音更新了";
            str2 = LocalizationUtil.getKey(str2);
            string str3 = "生活照更新了";
            str3 = LocalizationUtil.getKey(str3);
            string str4 = "自制关卡更新了";
            str4 = LocalizationUtil.getKey(str4);
            if (item[i].Type == 1) {
                friendMessageItem.transform.FindChild("MiaoShuLabel").GetComponent<UILabel>().text =
                    item[i].RoleName + str1;
                _type = 1;
            }
            if (item[i].Type == 2) {
                _type = 2;
                friendMessageItem.transform.FindChild("MiaoShuLabel").GetComponent<UILabel>().text =
                     item[i].RoleName + str2;
            }
            if (item[i].Type == 3) {
                friendMessageItem.transform.FindChild("MiaoShuLabel").GetComponent<UILabel>().text =
                     item[i].RoleName + str3;
                _type = 3;
            }
            // Type 4 notices relabel the button and replace its click handler with
            // SeeMessage_Click, so the earlier binding no longer applies.
            if (item[i].Type == 4) {
                friendMessageItem.transform.FindChild("MiaoShuLabel").GetComponent<UILabel>().text =
                    item[i].RoleName + str4;
                _type = 4;
                seeMessageBtn.GetComponent<UILabel>().text = "挑战";
                UIEventListener.Get(seeMessageBtn).onClick = SeeMessage_Click;
            }
        }
        Log4NetUitl.unityLog("cccccccccccc");
        // Re-enabling the grid lays out the newly added items.
        mDongtaiGrid.GetComponent<UIGrid>().enabled = true;
    }
    /// <summary>
    /// 点击挑战战斗
    /// </summary>
    /// <param name="go"></param>
    private void SeeMessage_Click(GameObject go)
    {
        // Clears the current checkpoint state and reads the target's id and name from the feed
        // item that holds the button.
        Player.Currentss = 1;
        Player.PlayerCheckpointIDArr.Clear();
        string id = go.transform.parent.FindChild("ID").GetComponent<UILabel>().text;
        //向服务器请求脚本信息
        GetBagGoodsCTOS cto1 = new GetBagGoodsCTOS();
        LinkWriteOnlyPacket.writePacket(Player.Ip, cto1.getWriteData());
        //向服务器请求掉落信息
        Player.EnemyId = long.Parse(id);
        User.Attackname = go.transform.parent.FindChild("Name").GetComponent<UILabel>().text;
        GetUploadByRoleIdCTOS cto = new GetUploadByRoleIdCTOS(long.Parse(id));
        LinkWriteOnlyPacket.writePacket(Player.Ip, cto.getWriteData());

        Window<NewFriendsWnd>.Instance.Hide();
    }
    private void SeeMessage_Click2(GameObject go)
    {
        // Stores the selected person's id, name and sex from the feed item into User before
        // opening the profile window. The Sex label must hold a value that fits sbyte.
        AbsBehaviour<PublicMethod>.Instance.type_active = 4;
        User.Select_reiend_id = long.Parse(go.transform.parent.FindChild("ID").GetComponent<UILabel>().text);
        User.Friend_name = go.transform.parent.FindChild("Name").GetComponent<UILabel>().text;
        User.Handle = sbyte.Parse(go.transform.parent.FindChild("Sex").GetComponent<UILabel>().text);
        Log4NetUitl.unityLog(User.Select_reiend_id + "选择ID" + User.Friend_name + "名称");
        // The window hides only when the profile window is opened here; if it already exists,
        // nothing changes on screen.
        if (!Window<SeePersonalWnd>.Exist) {
            Window<NewFriendsWnd>.Instance.Hide();
            Window<SeePersonalWnd>.Instance.Open();
        }
    }
    /// <summary>
    /// 查看个人信息
    /// </summary>
    /// <param name="go"></param>
    private void SeePerBtn_Click(GameObject go)
    {
        // Unlike SeeMessage_Click2, this hides the friends window whether or not the profile
        // window already exists. mHandle's text must parse as sbyte and mSeeId's as long.
        string idStr = mSeeId.text;
        string handle = mHandle.text;
        Log4NetUitl.unityLog(go.name + "按钮名称" + idStr + "查看关注人信息的ID");
        AbsBehaviour<PublicMethod>.Instance.type_active = 4;
        User.Handle = sbyte.Parse(handle);
        User.Select_reiend_id = long.Parse(idStr);
        User.Friend_name = mName.text;
        Log4NetUitl.unityLog(User.Select_reiend_id + "选择ID");
        Window<NewFriendsWnd>.Instance.Hide();
        if (!Window<SeePersonalWnd>.Exist) {
            Window<SeePersonalWnd>.Instance.Open();
        }
    }
    private void DongtaiUI_Click(GameObject go)
    {
        // Clears the notice items but keeps the FriendXinXi child, then returns from the feed to
        // the detail panel.
        foreach (Transform childs in mDongtaiGrid.transform) {
            if (childs.name != "FriendXinXi") {
                Destroy(childs.gameObject);
            }
        }
        mDongtaiUI.SetActive(false);
        mSeeUI.SetActive(true);
    }
    private void SeeUI_Click(GameObject go)
    {
        mSeeUI.SetActive(false);
    }
    void SearchInit()
    {
        // Each slot gets a SelFriends component if it lacks one. Its Init runs only while page is
        // 1, and every slot is then blanked and hidden before new results fill it.
        for (int i = 0; i < Sel.Count; i++) {
            if (Sel[i].gameObject.GetComponent<SelFriends>() == null) {
                Sel[i].gameObject.AddComponent<SelFriends>();
            }
            var s = Sel[i].GetComponent<SelFriends>();
            if (page == 1) {
                s.Init();
            }
            s.mName.text = string.Empty;
            s.mautographName.text = string.Empty;
            s.mPhoto.mainTexture = null;
            Sel[i].gameObject.SetActive(false);
        }
    }
    void InitSearch()
    {
        mSearchUI = Control("SearchUI");
        mBtnCloseSearch = Control("BtnCloseSearch");
        mSearchList = Control("SearchList").GetComponent<UIGrid>();
        mUpPage = Control("UpPage");
        mDownPage = Control("DownPage");
        // The slot count is fixed here by the search grid's children in the prefab.
        Sel = mSearchList.GetChildList();
        SearchInit();
    }
    void SearchBtnInit()
    {
        UIEventListener.Get(mBtnCloseSearch).onClick = mBtnCloseSearch_Click;
        UIEventListener.Get(mUpPage).onClick = mUpPage_Click;
        UIEventListener.Get(mDownPage).onClick = mDownPage_Click;
    }
    private void mDownPage_Click(GameObject go)
    {
        // Example: with allPage 3 and page 3, only a notice is shown. With page 2 the page becomes
        // 3, the slots are blanked and the same query is resent.
        if (page == allPage) {
            Window<MessageBoxWnd>.Instance.Show("当前为最后一页", MessageBoxWnd.StyleExt.Alpha);
        } else {
            page++;
            SearchInit();
            SendSearch();
        }
    }
    private void mUpPage_Click(GameObject go)
    {
        // Page 1 is the lower bound; otherwise the page goes back one and the slots are blanked
        // before resending.
        if (page == 1) {
            Window<MessageBoxWnd>.Instance.Show("当前为第一页", MessageBoxWnd.StyleExt.Alpha);
        } else {
            page--;
            SearchInit();
            SendSearch();
        }
    }

    private void mBtnCloseSearch_Click(GameObject go)
    {
        // Closing the search blanks the slots and forgets the query, then reopens this window and
        // shows the followed tab through its own click handler.
        mSearchUI.SetActive(false);
        SearchInit();
        searchText = string.Empty;
        Close(close_sound: true);
        Window<NewFriendsWnd>.Instance.Open();
        Window<NewFriendsWnd>.Instance.ViewFollowBtn_Click(Window<NewFriendsWnd>.Instance.mViewFollowBtn);
    }
    private void SearchBtnClick(GameObject go)
    {
        // An empty query is not sent. The text is stored so that paging repeats the same search; a
        // new search starts again from page 1 with its slots blanked.
        if (mSearch.value != string.Empty) {
            searchText = mSearch.value;
            page = 1;
            SearchInit();
            SendSearch();
        } else {
            Window<MessageBoxWnd>.Instance.Show("请输入搜索内容", MessageBoxWnd.StyleExt.Alpha);
        }
    }
    private void SendSearch()
    {
        // Sends the stored query with the current page. The reply reaches SetNewData.
        GetVagueFollowCTOS cto = new GetVagueFollowCTOS(searchText, page);
        LinkWriteOnlyPacket.writePacket(Player.Ip, cto.getWriteData());
    }
    public void SetNewData(List<RecommendFriend_Struct> nowFollowList, int tatolPage)
    {
        // Reply to a search: records the total page count, shows the search panel and fills slots
        // in order. The reply must hold no more entries than there are slots.
        Now_follow_id.Clear();
        //这是点击搜索后的界面信息
        allPage = tatolPage;
        if (!mSearchUI.activeSelf) {
            mSearchUI.SetActive(true);
        }
        if (nowFollowList.Count != 0) {
            for (int i = 0; i < nowFollowList.Count; i++) {
                var s = Sel[i].GetComponent<SelFriends>();
                s.SetData1(nowFollowList[i]);
                Now_follow_id.Add(nowFollowList[i].FriendId);
                Sel[i].gameObject.SetActive(true);
            }
            // After 0.3 s GetFrInfo2 requests signatures, and at its last id it schedules
            // GetFrInfo1 for avatars 0.3 s later, so avatars go out about 0.6 s after the results.
            DelayDo.DelayDoWithTime("获取签名", GetFrInfo2, 0.3f);
        } else {
            Window<MessageBoxWnd>.Instance.Show("没有你搜索的玩家", MessageBoxWnd.StyleExt.Alpha);
        }
    }
    private void GetHead(long id)
    {
        // Avatar request for a search result, using a code distinct from the three friend tabs.
        // The reply is expected through SetHead.
        GetOpenHeadCTOS cto = new GetOpenHeadCTOS(18, id);
        LinkWriteOnlyPacket.writePacket(Player.Ip, cto.getWriteData(), true);
    }
    private void GetAu(long id)
    {
        // Signature request for a search result; the reply is expected through SetAu.
        GetOpenAutographCTOS cto = new GetOpenAutographCTOS(6, id);
        LinkWriteOnlyPacket.writePacket(Player.Ip, cto.getWriteData(), true);
    }
    /// <summary>
    /// 获取头像
    /// </summary>
    private void GetFrInfo1()
    {
        // Runs only through the delay scheduled at the end of GetFrInfo2.
        if (Now_follow_id.Count != 0) {
            for (int i = 0; i < Now_follow_id.Count; i++) {
                GetHead(Now_follow_id[i]);
            }
        }
    }
    /// <summary>
    /// 获取签名
    /// </summary>
    private void GetFrInfo2()
    {
        if (Now_follow_id.Count != 0) {
            for (int i = 0; i < Now_follow_id.Count; i++) {
                GetAu(Now_follow_id[i]);
                // The avatar step is scheduled once, on the last id.
                if (i == Now_follow_id.Count - 1) {
                    DelayDo.DelayDoWithTime("获取头像", GetFrInfo1, 0.3f);
                }
            }
        }
    }
    public void SetHead(long roleId, byte[] headerArray)
    {
        // Scans only the first Now_follow_id.Count slots, comparing each slot's ID label parsed as
        // a long. The first match takes the photo and the scan stops.
        for (int i = 0; i < Now_follow_id.Count; i++) {
            //获取列表第i项的ID
            long id = long.Parse(Sel[i].FindChild("IDLabel").GetComponent<UILabel>().text);
            if (id == roleId) {
                SelFriends tmoSel = Sel[i].gameObject.GetComponent<SelFriends>();
                tmoSel.SetPhoto(headerArray);
                break;
            }
        }
    }
    public void SetAu(long roleId, string autograph)
    {
        // Same slot scan as SetHead, but it sets the slot's signature text.
        for (int i = 0; i < Now_follow_id.Count; i++) {
            //获取列表第i项的ID
            long id = long.Parse(Sel[i].FindChild("IDLabel").GetComponent<UILabel>().text);
            if (id == roleId) {
                SelFriends tmoSel = Sel[i].gameObject.GetComponent<SelFriends>();
                tmoSel.SetAut(autograph);
                break;
            }
        }
    }
}
