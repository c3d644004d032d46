/*
 * Lists other players' uploaded levels in a grid of prefab rows. The user picks one, by clicking
 * it or at random, to start a challenge against it, and can also use a three-row filter panel or a
 * text search to ask the server for a different list. OnOpen caches the server address, binds the
 * controls, hides the rows and schedules the first list request. Refresh reads UploadRoleArr,
 * which is public and filled from outside, and writes each entry into a row whose name it sets to
 * the entry's RoleId. That row name is the shared key: avatar clicks, challenge clicks, icon
 * loading and PlayerIDIconInit all find their entry or row through it. Filter state lives in
 * send_server_type, edited by the three sendID handlers before okbtns or the Change button sends
 * it.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class UploadPrintXinWnd : Window<UploadPrintXinWnd> 
{
    //关卡分享
    private GameObject _mUploadAddBtn;
    //更换
    private GameObject _mChangeBtn;
    //极速匹配
    private GameObject _mFastBtn;
    //历史记录
    private GameObject _mHistoryBtn;
    //上传关闭
    private GameObject _mUploadClose;
    public int Count;
    /// <summary>
    /// One row object per child of UploadList, in child order. Refresh fills rows by index, and
    /// other methods find a row by its name, which Refresh sets to a RoleId.
    /// </summary>
    List<GameObject> _upPlayerObjArr = new List<GameObject>();
    /// <summary>
    /// The UploadWndXinUI control, used here only as the host for the IconWWW component. Removing
    /// that component is how Change and okbtns drop a pending avatar load.
    /// </summary>
    GameObject _kong;
	/// <summary>
	/// Entries that Refresh draws from. Only the first _upPlayerObjArr.Count of them get a row.
	/// </summary>
	public List<UploadRole_Struct> UploadRoleArr = new List<UploadRole_Struct>();
    //ID、其通关列表的集合;                                      
    public Dictionary<long, List<UploadFlower_Struct>> PlayerRId = new Dictionary<long, List<UploadFlower_Struct>>();
	public List<int> UploadIDArr = new List<int>();
    /// <summary>
    /// Distinct RoleIds taken from row names by IconRD and handed to IconWWW. Cleared at the start
    /// of each Refresh.
    /// </summary>
    List<long> playerIdArr = new List<long>();

    public Dictionary<long,byte[]> Iconbyte = new Dictionary<long,byte[]>();

    /// <summary>
    /// 发送数据的编号
    /// </summary>
    public Dictionary<byte, int> send_server_type;
   
    /// <summary>
    /// 选择的类型 0. 普通 1.筛选
    /// </summary>
    int select_type;

    private UIInput mSearch;
    /// <summary>
    /// 搜索按钮
    /// </summary>
    private GameObject mSearchBtn;

    /// <summary>
    /// 类型显示图片
    /// </summary>
    private UILabel mType;
    private GameObject mTypeBtn;
    /// <summary>
    /// 分类界面
    /// </summary>
    private GameObject mClassificationUI;
    /// <summary>
    /// 第一行
    /// </summary>
    private UIGrid mClassificationGrid;
    /// <summary>
    /// 第二行
    /// </summary>
    private UIGrid mClassificationGrid2;
    /// <summary>
    /// 第三行
    /// </summary>
    private UIGrid mClassificationGrid3;
    /// <summary>
    /// 分类界面关闭按钮
    /// </summary>
    private GameObject mClassificationClose;
    /// <summary>
    /// 确认按钮
    /// </summary>
    private GameObject mScreenOKBtn;

    /// <summary>
    /// 所有筛选类型按钮集合
    /// </summary>
    List<Transform> ScreenBnts;
    /// <summary>
    /// 性别按钮集合
    /// </summary>
    List<Transform> SexBnts;
    /// <summary>
    /// 状态按钮集合
    /// </summary>
    List<Transform> StateBnts;

    /// <summary>
    /// 所有类筛选属性
    /// </summary>
    List<Screens> list;
    /// <summary>
    /// 第一行筛选属性
    /// </summary>
    List<Screens> onelist;
    /// <summary>
    /// 第二行筛选属性
    /// </summary>
    List<Screens> twolist;
    /// <summary>
    /// 第三行筛选属性
    /// </summary>
    List<Screens> threelist;

    /// <summary>
    /// 筛选类型
    /// </summary>
    private int id;
    /// <summary>
    /// 性别
    /// </summary>
    private int id1;
    /// <summary>
    /// 状态
    /// </summary>
    private int id2;

    /// <summary>
    /// Category byte under which the first-row choice sits in send_server_type. It is set when
    /// showScreens preselects test_1, and sendID uses it to remove the old choice.
    /// </summary>
    byte type_1;
    /// <summary>
    /// Category byte of the second-row choice. It is set by showSexs and used by sendID2 to remove
    /// the old choice.
    /// </summary>
    byte sex_1;
    /// <summary>
    /// Category byte of the third-row choice. It is set by showState and used by sendID3 to remove
    /// the old choice.
    /// </summary>
    byte sel_1;

    /// <summary>
    /// 判定三行筛选
    /// </summary>
    int x=10000, y=10000, z=10000;

    /// <summary>
    /// 筛选类型筛选属性
    /// </summary>
    int test_1 = 1012;
    /// <summary>
    /// 性别筛选属性
    /// </summary>
    int test_2 = 2000;
    /// <summary>
    /// 状态筛选属性
    /// </summary>
    int test_3 = 3000;
    /// <summary>
    /// 分类界面打开后的筛选类型图片名称
    /// </summary>
    private string type;


    /// <summary>
    /// Server address cached from Player.Ip in OnOpen. Every list, search and filter request in
    /// this class is written to it.
    /// </summary>
    string url = string.Empty;

    public override string PrefabName
    {
        get
        {
            return "UploadPrintXinWnd";

        }
    }
    /// <summary>
    /// 打开界面之前请求一次后台最新物品
    /// </summary>
    protected override bool OnOpen()
    {
        Get_bg();

        // url is assigned before BtnClickInit, because the UploadGetCtoS call that BtnClickInit
        // schedules reads it. Init must also come before BtnClickInit, since every listener there
        // is attached to a control that Init looks up.
        url = Player.Ip;
        Init();
        BtnClickInit();
        Player.GetGetUploadManager().ClearRes();
        return base.OnOpen();
    }

    void Get_bg()
    {
 
        // Sends a bag-goods request over the write-only link. Nothing in this class reads a reply
        // to it.
        GetBagGoodsCTOS qwe = new GetBagGoodsCTOS();
        LinkWriteOnlyPacket.writePacket(Player.Ip, qwe.getWriteData());
    }
	 void Init()
    {
       Player.Entrystatus = 2;
        _mChangeBtn = Control("ChangeBtn");
        _mFastBtn = Control("FastBtn");
        _mHistoryBtn = Control("HistoryBtn");
        _mUploadClose = Control("UploadClose");
		// The close button starts hidden and is handed, with 1f, to PublicMethod.Instance.Delay,
		// which runs as a coroutine.
		_mUploadClose.SetActive(false);
        _kong = Control("UploadWndXinUI");

		// Every child of UploadList becomes a row, in hierarchy order. This count caps how many
		// entries Refresh can show and the range _mFastBtnOnClick draws from.
		for(int i=0;i<Control("UploadList").transform.childCount;i++)
        {
            _upPlayerObjArr.Add(Control("UploadList").transform.GetChild(i).gameObject);
        }
        _upPlayerObjArrFalse();
        PublicMethod.Instance.StartCoroutine(PublicMethod.Instance.Delay(_mUploadClose, 1f));

        //分类筛选
        mTypeBtn = Control("TypeBtn");
        // The type button starts with the icon of filter entry 1012, the same ID that test_1
        // starts with. This matches the entry the panel preselects on its first open.
        mTypeBtn.GetComponent<UISprite>().spriteName =  ScreensManager.Instance.GetItem(1012).Icon;
        mScreenOKBtn = Control("ScreenOKBtn");
        mClassificationUI = Control("ClassificationUI");
        mClassificationClose = Control("ClassificationClose");
        mClassificationGrid = Control("ClassificationGrid").GetComponent<UIGrid>();
        mClassificationGrid2 = Control("ClassificationGrid2").GetComponent<UIGrid>();
        mClassificationGrid3 = Control("ClassificationGrid3").GetComponent<UIGrid>();
        //搜索
        mSearch = Control("Search").GetComponent<UIInput>();
        mSearchBtn = Control("SearchBtn");
        // findAllbt reads the three grids, so it must run after they are assigned above.
        findAllbt();
    }



    /// <summary>
    /// Resets every row: it clears the avatar texture, binds the avatar to OpenSeeUIClick and hides
    /// the row. It runs on open and whenever a pending icon load is cancelled, so old avatars are
    /// gone before new entries are drawn.
    /// </summary>
    void _upPlayerObjArrFalse()
    {
        for (int i = 0; i < _upPlayerObjArr.Count; i++)
        {
            _upPlayerObjArr[i].transform.FindChild("BtnEmailMessage/PlayerIcom1").gameObject.GetComponent<UITexture>().mainTexture = null;
            UIEventListener.Get(_upPlayerObjArr[i].transform.FindChild("BtnEmailMessage/PlayerIcom1").gameObject).onClick = OpenSeeUIClick;
            _upPlayerObjArr[i].SetActive(false);
        }
    }

    /// <summary>
    /// 打开查看界面
    /// </summary>
    /// <param name="go"></param>
    void OpenSeeUIClick(GameObject go)
    {
        // SeeOpenType is set before the check, so it changes even when the user clicks their own
        // avatar.
        Global.SeeOpenType = 6;
        // go is PlayerIcom1 at row/BtnEmailMessage/PlayerIcom1. Its parent.parent is therefore the
        // row, whose name Refresh set to the RoleId.
        long roleId = long.Parse(go.transform.parent.parent.name);
        if (roleId==Player.RoleID)
        {
            Window<MessageBoxWnd>.Instance.Show("您不能查看自己", MessageBoxWnd.StyleExt.Alpha);           
        }
        else
        {
            // Only asks the server for that player's info; this method opens no view itself.
            GetPlayerInfoByIdCTOS qwer = new GetPlayerInfoByIdCTOS(roleId);
            LinkWriteOnlyPacket.writePacket(Player.Ip, qwer.getWriteData());
        }
    }

    public void Refresh()
    {
        // Both collections are emptied first, so they reflect only this draw. The loop fills
        // min(UploadRoleArr.Count, row count) rows by index. For example, 12 entries and 10 rows
        // fill rows 0–9 and ignore the last two, while rows past the entry count are left as they
        // were.
        PlayerRId.Clear();
        playerIdArr.Clear();
        Log4NetUitl.unityLog(UploadRoleArr.Count + "列表数量");
        for (int i = 0; i < UploadRoleArr.Count; i++)
        {

            if (i < _upPlayerObjArr.Count)
            {
                Transform mFriendMsgObj = _upPlayerObjArr[i].transform.FindChild("BtnEmailMessage");
                //显示ID
                _upPlayerObjArr[i].transform.name = UploadRoleArr[i].RoleId.ToString();
                //显示名字
                _upPlayerObjArr[i].transform.FindChild("BtnEmailMessage/PlayerName1").gameObject.GetComponent<UILabel>().text = UploadRoleArr[i].Name;
                //显示点赞
                _upPlayerObjArr[i].transform.FindChild("BtnEmailMessage/Pointpraiselabel").gameObject.GetComponent<UILabel>().text = UploadRoleArr[i].FabulousCount.ToString();
                //UploadIdArraySize
                _upPlayerObjArr[i].transform.FindChild("BtnEmailMessage/MapNumlabel").gameObject.GetComponent<UILabel>().text = UploadRoleArr[i].UploadIdArraySize.ToString();
                // Sex is written into a label as a number. UpDekaronOnclick parses it back with
                // SByte.Parse, and PlayerIDIconInit compares it with "1".
                _upPlayerObjArr[i].transform.FindChild("BtnEmailMessage/Sex").gameObject.GetComponent<UILabel>().text = UploadRoleArr[i].Sex.ToString();
                //关卡名
                if (UploadRoleArr[i].UploadName == null || UploadRoleArr[i].UploadName == string.Empty)
                {
                    string de = "的关卡";
                    //本地化
                    de = LocalizationUtil.getKey(de); 
                    _upPlayerObjArr[i].transform.FindChild("BtnEmailMessage/DekaronName").gameObject.GetComponent<UILabel>().text = UploadRoleArr[i].Name + de;
                }
                else
                {
                    _upPlayerObjArr[i].transform.FindChild("BtnEmailMessage/DekaronName").gameObject.GetComponent<UILabel>().text = UploadRoleArr[i].UploadName.ToString();
                }


                //类型
                _upPlayerObjArr[i].transform.FindChild("BtnEmailMessage/Icon").gameObject.GetComponent<UISprite>().spriteName = ScreensManager.Instance.GetItem(UploadRoleArr[i].UploadType).Icon;

                //判定性别
                if (UploadRoleArr[i].Sex == 1)
                {
                    _upPlayerObjArr[i].transform.FindChild("BtnEmailMessage/PlayerGender").gameObject.GetComponent<UISprite>().spriteName = "haoyou_10";
                }
                else
                {
                    _upPlayerObjArr[i].transform.FindChild("BtnEmailMessage/PlayerGender").gameObject.GetComponent<UISprite>().spriteName = "haoyou_09";
                }

                //热度
                _upPlayerObjArr[i].transform.FindChild("BtnEmailMessage/Hotlabel").gameObject.GetComponent<UILabel>().text = UploadRoleArr[i].DekaronCount.ToString();
                //送出的花，在这之前显示数量没有添加
                Transform TheChildNode = mFriendMsgObj.transform.FindChild("GiveFlowerNum");
                // The GiveFlowerNum label is created once per row by cloning the row's Label child
                // and is kept inactive. It only stores the number that UpDekaronOnclick parses
                // when this row is challenged. Later refreshes find it and reuse it.
                if (TheChildNode == null)
                {
                    var createObj = mFriendMsgObj.transform.FindChild("Label").gameObject;

                    TheChildNode = NGUITools.AddChild(mFriendMsgObj.gameObject, createObj).transform;
                    TheChildNode.name = "GiveFlowerNum";//创建新的物体在给其赋值名字

                    TheChildNode.gameObject.SetActive(false);
                }
                TheChildNode.GetComponent<UILabel>().text = UploadRoleArr[i].GiveFlowerNum.ToString();

                // Dictionary.Add throws on a repeated key, so RoleIds in the drawn part of
                // UploadRoleArr must be distinct.
                PlayerRId.Add(UploadRoleArr[i].RoleId, UploadRoleArr[i].Integer_List);
                _upPlayerObjArr[i].SetActive(true);
                //点击上关打野
                UIEventListener.Get(_upPlayerObjArr[i].transform.FindChild("BtnEmailMessage/Player1Btn").gameObject).onClick = UpDekaronOnclick;
            }
        }


        // Avatar loading is deferred through DelayDo under a fixed key with a 0.3 delay, instead
        // of starting inside the loop.
        DelayDo.DelayDoWithTime("UploadPriUploadIconRD", IconRD, 0.3f);

    }

    /// <summary>
    /// Collects the distinct IDs from row names and starts an IconWWW on _kong to load them. Rows
    /// still named UploadPrintDekaron1 are skipped. Every other row is read, hidden ones included,
    /// and its name must parse as a long.
    /// </summary>
    void IconRD()
    {
        Log4NetUitl.unityLog(_upPlayerObjArr.Count + "玩家数量");
        if (_upPlayerObjArr.Count != 0&&playerIdArr!=null)
        {
            Log4NetUitl.unityLog(_upPlayerObjArr.Count + "玩家数sss量");
            for (int i = 0; i < _upPlayerObjArr.Count; i++)
            {
                if (_upPlayerObjArr[i].transform.name != "UploadPrintDekaron1")
                {
                     // The Contains check keeps duplicates out; for example, two rows named 42 add
                     // a single 42.
                     bool bb= playerIdArr.Contains(long.Parse(_upPlayerObjArr[i].transform.name));
                   if (!bb)
                    {
                        playerIdArr.Add(long.Parse(_upPlayerObjArr[i].transform.name));
                    }
                    else {

                        continue;
                    }
               
                }
                
            }

            // The download runs as a component on _kong, with the collected IDs and type 7.
            IconWWW iwww = _kong.AddComponent<IconWWW>();

            iwww.ArrUrlid = playerIdArr;
            iwww.Type = 7;
            iwww.UwwwLoad();
        }
    }


    /// <summary>
    /// Applies one player's avatar bytes to every row whose name equals the ID, so a row that
    /// doesn't match is left unchanged.
    /// </summary>
    public void PlayerIDIconInit(long id, byte[] by)
    {

        for (int j = 0; j < _upPlayerObjArr.Count; j++)
        {
            if (_upPlayerObjArr[j] != null && _upPlayerObjArr[j].transform.name == id.ToString())
            {
                if (by.Length != 0)
                {
                    // LoadImage sizes the texture to the decoded image, so the 120x128 RGB24
                    // constructor only provides a starting texture.
                    Texture2D texXinXin = new Texture2D(120, 128, TextureFormat.RGB24, false); //RGB24
                    texXinXin.LoadImage(by);

                  

                    _upPlayerObjArr[j].transform.FindChild("BtnEmailMessage/PlayerIcom1").gameObject.GetComponent<UITexture>().mainTexture = texXinXin;
                }
                else
                {
                    Log4NetUitl.unityLog("当前ID的头像为null");
                    // An empty byte array selects a default texture by the Sex label. The label is
                    // first trimmed of spaces, tabs and line breaks; "1" gives window_xinzhu_32
                    // and anything else gives window_xinzhu_31.
                    if (_upPlayerObjArr[j].transform.FindChild("BtnEmailMessage/Sex").gameObject.GetComponent<UILabel>().text.Replace(" ", string.Empty).Replace("\n", string.Empty).Replace("\t", string.Empty).Replace("\r", string.Empty) == "1")
                    {
                        Texture2D tu = Resources.Load("window_xinzhu_32", typeof(Texture2D)) as Texture2D;
                        _upPlayerObjArr[j].transform.FindChild("BtnEmailMessage/PlayerIcom1").gameObject.GetComponent<UITexture>().mainTexture = tu;
                    }
                    else
                    {
                        Texture2D tu = Resources.Load("window_xinzhu_31", typeof(Texture2D)) as Texture2D;
                        _upPlayerObjArr[j].transform.FindChild("BtnEmailMessage/PlayerIcom1").gameObject.GetComponent<UITexture>().mainTexture = tu;
                    }
                }
            }
        }

    }

    /// <summary>
    /// go is Player1Btn, so its parent is BtnEmailMessage and its parent.parent is the row named by
    /// RoleId. The method fills the Player and User globals for the chosen opponent from the row's
    /// labels and UploadRoleArr, then calls U.GameRunWww.
    /// </summary>
    void UpDekaronOnclick(GameObject go)
    {

        Player.Currentss = 1;
        

        // The player's own checkpoint list is cleared before the game starts, as the fast button
        // also does.
        Player.PlayerCheckpointIDArr.Clear();

        long ID = Convert.ToInt64(go.transform.parent.parent.name);
        Player.EnemyId = ID;
        string Sex = (go.transform.parent.FindChild("Sex")).GetComponent<UILabel>().text;
        string name = (go.transform.parent.FindChild("PlayerName1")).GetComponent<UILabel>().text;
        User.Attackname = name;
     
       
        // Sex comes from the label Refresh wrote, so it must still hold a number that fits in an
        // sbyte.
        User.Handle = SByte.Parse(Sex);

        // The level defaults to 0 and is replaced only when a matching RoleId is found.
        Player.EnemyLevel = 0;

        for (int i = 0; i < UploadRoleArr.Count; i++)
        {
            if (UploadRoleArr[i].RoleId == ID)
            {
                Player.EnemyLevel = UploadRoleArr[i].Level;
                break;
            }
        }

        // The indexer throws KeyNotFoundException when ID is missing from PlayerRId, which holds
        // only the rows drawn by the last Refresh.
        Player.EnemyCheckpointIDArr = PlayerRId[ID];
        // Reads the hidden GiveFlowerNum label that Refresh created for this row.
        Player.GiveFlowerNum = int.Parse((go.transform.parent.FindChild("GiveFlowerNum")).GetComponent<UILabel>().text);
        //发送开始游戏的消息

        U.GameRunWww();
    }

    void BtnClickInit()
    {
        UIEventListener.Get(_mUploadClose).onClick = _mUploadCloseOnClick;
        UIEventListener.Get(_mChangeBtn).onClick = _mChangeBtnOnClick;
        UIEventListener.Get(_mFastBtn).onClick = _mFastBtnOnClick;
        // The first list request is deferred through DelayDo with a 0.03 delay, after the
        // listeners are attached.
        DelayDo.DelayDoWithTime("UploadPriUploadGetCtoS", UploadGetCtoS, 0.03f);
        //分类筛选
        UIEventListener.Get(mTypeBtn).onClick = TypeBtnClick;
        UIEventListener.Get(mClassificationClose).onClick = ClassificationClosecClick;
        UIEventListener.Get(mScreenOKBtn).onClick = okbtns;
        //搜索
        UIEventListener.Get(mSearchBtn).onClick = SearchBtnClick;
        //历史记录
        UIEventListener.Get(_mHistoryBtn).onClick = _mHistoryBtnOnClick;
       
    }
    /// <summary>
    /// 搜索
    /// </summary>
    /// <param name="go"></param>
    void SearchBtnClick(GameObject go)
    {
        // Only an exactly empty string is rejected, so a term made only of spaces is still sent.
        if (mSearch.value != string.Empty)
        {
            // The term is written to url, the address cached in OnOpen.
            GetUploadLabelCTOS qw = new GetUploadLabelCTOS(mSearch.value);
            //发送协议

            LinkWriteOnlyPacket.writePacket(url, qw.getWriteData());
        }
        else
        {
            Window<MessageBoxWnd>.Instance.Show("请输入搜索内容", MessageBoxWnd.Style.OK);
        }
    }




	void UploadGetCtoS()
	{
		// Argument 0 is used only for the first list on open; the Change button sends argument 1
		// through UploadGetCtoSs.
		var sendCtoS=new  GetUploadRoleCTOS(0);
		//发送协议
		LinkWriteOnlyPacket.writePacket(url,sendCtoS.getWriteData());
	}

    void UploadGetCtoSs()
    {
        var sendCtoS = new GetUploadRoleCTOS(1);
        //发送协议
        LinkWriteOnlyPacket.writePacket(url, sendCtoS.getWriteData());
    }

    void UploadGetCtoS_Sel()
    {
        // Sends the filter together with its entry count, and does nothing when the dictionary is
        // empty.
        if (send_server_type.Count != 0)
        {
            Log4NetUitl.unityLog("发送筛选");

            var sendCtoS = new GetUploadByTypeCTOS(send_server_type.Count, send_server_type);

            //发送协议
            LinkWriteOnlyPacket.writePacket(url, sendCtoS.getWriteData());

        }
    }

	void _mChangeBtnOnClick(GameObject go)
	{
        // Cancels a pending icon load by removing IconWWW from _kong and resetting the rows. Rows
        // are reset only when such a component exists.
        var iconwww = _kong.GetComponent<IconWWW>();
        if (iconwww != null)
        {
            //清除网络协程
            UnityEngine.Object.Destroy(iconwww);
            _upPlayerObjArrFalse();
        }
        // While select_type is 0, Change requests an unfiltered list with argument 1; once
        // TypeBtnClick has set it to 1, Change resends the filter. Both paths share one DelayDo
        // key with okbtns.
        switch(select_type)
        {
            case 0:
                DelayDo.DelayDoWithTime("UploadPriUploadOnClickGetCtoS", UploadGetCtoSs, 0.03f);
                break;
            case 1:
                DelayDo.DelayDoWithTime("UploadPriUploadOnClickGetCtoS", UploadGetCtoS_Sel, 0.03f);
                break;     
            default:
                break;
        }
	}

  /// <summary>
  /// Picks a random opponent among the drawn entries and sets the same globals as UpDekaronOnclick,
  /// reading them from UploadRoleArr instead of row labels. With an empty list it returns before
  /// drawing, though PlayerCheckpointIDArr has already been cleared.
  /// </summary>
  public  void _mFastBtnOnClick(GameObject go)
    {
        Player.Currentss = 1;
      

        Player.PlayerCheckpointIDArr.Clear();
        if (UploadRoleArr.Count == 0)
        {
            return;
        }
        // URandom is bounded by the number of entries Refresh can draw, so the index falls inside
        // UploadRoleArr and on an entry whose ID was added to PlayerRId.
        int play = U.URandom(0, Math.Min(UploadRoleArr.Count, _upPlayerObjArr.Count));


        long ID = UploadRoleArr[play].RoleId;
        string NAME = UploadRoleArr[play].Name;
        
        Player.EnemyId = ID ;
        User.Attackname = NAME;
        // Sex comes straight from the entry, so no label parsing is involved.
        User.Handle = UploadRoleArr[play].Sex;
        Player.EnemyLevel = UploadRoleArr[play].Level;
        Player.GiveFlowerNum = UploadRoleArr[play].GiveFlowerNum;
        Player.EnemyCheckpointIDArr = PlayerRId[ID];
        //发送开始游戏的消息
        U.GameRunWww();
    }

	void _mUploadCloseOnClick(GameObject go)
	{
		// Closes this window, passing true, then shows GameStartWnd.
		Close(true);
		Window<GameStartWnd>.Instance.Show();
	}



    /// <summary>
    /// 没搜索到要搜索的信息
    /// </summary>
    /// <param name="uploadListSize"></param>
    public void showNull(int uploadListSize)
    {
        // Hides every row. The message appears only when the reported size is 0, so a non-zero
        // size leaves the rows hidden with no notice.
        for (int i = 0; i < _upPlayerObjArr.Count; i++)
        {
            _upPlayerObjArr[i].SetActive(false);
        }

        if (uploadListSize == 0)
        {
            Window<MessageBoxWnd>.Instance.Show("对不起没有你搜索的类型", MessageBoxWnd.StyleExt.Alpha);
        }
    }

    /// <summary>
    /// 与预制件绑定
    /// </summary>
    void findAllbt()
    {
        ScreenBnts = new List<Transform>();
        SexBnts = new List<Transform>();
        StateBnts = new List<Transform>();
        list = new List<Screens>();
        onelist = new List<Screens>();
        twolist = new List<Screens>();
        threelist = new List<Screens>();

        ScreenBnts = mClassificationGrid.GetChildList();
        SexBnts = mClassificationGrid2.GetChildList();
        StateBnts = mClassificationGrid3.GetChildList();
        // Splits every ScreensManager entry by LeiX into three lists, one per grid row; entries
        // with any other LeiX go into none. Button i in a row later shows entry i of that row's
        // list.
        list = ScreensManager.Instance.GetAllItem().ToList();

        for (int i = 0; i < list.Count; i++)
        {
            switch (list[i].LeiX)
            {
                case 1: onelist.Add(list[i]); break;
                case 2: twolist.Add(list[i]); break;
                case 3: threelist.Add(list[i]); break;
            }
        }
    }
    /// <summary>
    /// 打开筛选界面
    /// </summary>
    /// <param name="go"></param>
    void TypeBtnClick(GameObject go)
    {
        // Switches Change to filtered mode, starts an empty filter and redraws the three rows.
        // Each row adds its preselected ID, so after opening the dictionary holds up to three
        // entries, one per category.
        select_type = 1;
        send_server_type = new Dictionary<byte, int>();
      
        send_server_type.Clear();
        showScreens();
        showSexs();
        showState();
        mClassificationUI.SetActive(true);
    }


    /// <summary>
    /// 第一行筛选
    /// </summary>
    void showScreens()
    {
        // Button i shows entry i and stores that entry's ID in ScreenID and its own index in id,
        // both of which sendID reads back. The entry whose ID equals test_1 is highlighted and
        // records x, type_1 and type. For example, test_1 1012 at index 2 sets x to 2 and adds
        // (LeiX of 1012, 1012).
        for (int i = 0; i < ScreenBnts.Count; i++)
        {
            // Buttons are hidden only past the end of a shorter list. When there are more entries
            // than buttons, the extra entries get no button.
            if (ScreenBnts.Count > onelist.Count && i >= onelist.Count)
            {
                ScreenBnts[i].gameObject.SetActive(false);
            }
            else
            {
                ScreenBnts[i].FindChild("ScreenLabel").gameObject.GetComponent<UILabel>().text = onelist[i].Name1;
                ScreenBnts[i].FindChild("Icon").gameObject.GetComponent<UISprite>().spriteName = onelist[i].Icon;
                ScreenBnts[i].FindChild("ScreenID").gameObject.GetComponent<UILabel>().text = onelist[i].ID.ToString();
                ScreenBnts[i].FindChild("id").gameObject.GetComponent<UILabel>().text = i.ToString();
                ScreenBnts[i].gameObject.GetComponent<UISprite>().spriteName = "haoyou_07";
                //注册按钮单击
                UIEventListener.Get(ScreenBnts[i].gameObject).onClick = sendID;

                if (onelist[i].ID == test_1)
                {
                    ScreenBnts[i].GetComponent<UISprite>().spriteName = "bianji_08";
                    ScreenBnts[i].FindChild("ScreenLabel").gameObject.GetComponent<UILabel>().color = new Color(184f / 255f, 84f / 255f, 10f / 255f,1f);
                    id = test_1;
                    mTypeBtn.GetComponent<UISprite>().spriteName = ScreensManager.Instance.GetItem(test_1).Icon;
                    x = int.Parse(ScreenBnts[i].FindChild("id").gameObject.GetComponent<UILabel>().text);

                    byte qq = byte.Parse(ScreensManager.Instance.GetItem(test_1).LeiX.ToString());
                    type_1 = qq;
                    type = ScreensManager.Instance.GetItem(test_1).Icon;

                
                    send_server_type.Add(qq, test_1);
                }
                else
                {
                    ScreenBnts[i].FindChild("ScreenLabel").gameObject.GetComponent<UILabel>().color = new Color(16f / 255f, 83f / 255f, 169f / 255f,1f);
                }
            }
        }
    }

    /// <summary>
    /// 第二行筛选
    /// </summary>
    void showSexs()
    {
        // The second-row counterpart of showScreens. The entry equal to test_2 is preselected and
        // records y, id1 and sex_1.
        for (int i = 0; i < SexBnts.Count; i++)
        {
            if (SexBnts.Count > twolist.Count && i >= twolist.Count)
            {
                SexBnts[i].gameObject.SetActive(false);
            }
            else
            {
                SexBnts[i].FindChild("SexLabel").gameObject.GetComponent<UILabel>().text = twolist[i].Name1;
                SexBnts[i].FindChild("Icon").gameObject.GetComponent<UISprite>().spriteName = twolist[i].Icon;
                SexBnts[i].FindChild("SexID").gameObject.GetComponent<UILabel>().text = twolist[i].ID.ToString();
                SexBnts[i].FindChild("id").gameObject.GetComponent<UILabel>().text = i.ToString();
                SexBnts[i].gameObject.GetComponent<UISprite>().spriteName = "haoyou_07";
                //注册按钮单击
                UIEventListener.Get(SexBnts[i].gameObject).onClick = sendID2;

                if (twolist[i].ID == test_2)
                {
                    SexBnts[i].GetComponent<UISprite>().spriteName = "bianji_08";
                    SexBnts[i].FindChild("SexLabel").gameObject.GetComponent<UILabel>().color = new Color(184f / 255f, 84f / 255f, 10f / 255f,1f);
                    id1 = test_2;
                    y = int.Parse(SexBnts[i].FindChild("id").gameObject.GetComponent<UILabel>().text);

                    byte qqq = byte.Parse(ScreensManager.Instance.GetItem(test_2).LeiX.ToString());
                    sex_1 = qqq;
                    send_server_type.Add(qqq, test_2);
                }
                else
                {
                    SexBnts[i].FindChild("SexLabel").gameObject.GetComponent<UILabel>().color = new Color(16f / 255f, 83f / 255f, 169f / 255f,1f);
                }
            }
        }
    }

    /// <summary>
    /// 第三行筛选
    /// </summary>
    void showState()
    {
        // The third-row counterpart of showScreens. The entry equal to test_3 is preselected and
        // records z, id2 and sel_1.
        for (int i = 0; i < StateBnts.Count; i++)
        {
            if (StateBnts.Count > threelist.Count && i >= threelist.Count)
            {
                StateBnts[i].gameObject.SetActive(false);
            }
            else
            {
                StateBnts[i].FindChild("StateLabel").gameObject.GetComponent<UILabel>().text = threelist[i].Name1;
                StateBnts[i].FindChild("Icon").gameObject.GetComponent<UISprite>().spriteName = threelist[i].Icon;
                StateBnts[i].FindChild("StateID").gameObject.GetComponent<UILabel>().text = threelist[i].ID.ToString();
                StateBnts[i].FindChild("id").gameObject.GetComponent<UILabel>().text = i.ToString();
                StateBnts[i].gameObject.GetComponent<UISprite>().spriteName = "haoyou_07";
                //注册按钮单击
                UIEventListener.Get(StateBnts[i].gameObject).onClick = sendID3;

                if (threelist[i].ID == test_3)
                {
                    StateBnts[i].GetComponent<UISprite>().spriteName = "bianji_08";
                    StateBnts[i].FindChild("StateLabel").gameObject.GetComponent<UILabel>().color = new Color(184f / 255f, 84f / 255f, 10f / 255f,1f);
                    id2 = test_3;
                    z = int.Parse(StateBnts[i].FindChild("id").gameObject.GetComponent<UILabel>().text);

                    byte qqqa = byte.Parse(ScreensManager.Instance.GetItem(test_3).LeiX.ToString());
                    sel_1 = qqqa;
                    send_server_type.Add(qqqa, test_3);
                }
                else
                {
                    StateBnts[i].FindChild("StateLabel").gameObject.GetComponent<UILabel>().color = new Color(16f / 255f, 83f / 255f, 169f / 255f,1f);
                }
            }
        }
    }

    void sendID(GameObject go)
    {
        // The old choice is removed by its category byte. The clicked ID is added back only if
        // that removal succeeded, so a row with no entry in the dictionary gains none from a
        // click.
        bool is_Del = send_server_type.Remove(type_1);
       
        // x holds the index of the highlighted button and starts at 10000. That skips this reset
        // until showScreens or a click records a real index, as long as the grid has fewer
        // children.
        if (x < ScreenBnts.Count)//判定集合是否越上限
        {

            for (int i = 0; i < ScreenBnts.Count; i++)
            {
                if (i == x)
                {
                    ScreenBnts[i].gameObject.GetComponent<UISprite>().spriteName = "haoyou_07";
                    ScreenBnts[i].FindChild("ScreenLabel").gameObject.GetComponent<UILabel>().color = new Color(16f / 255f, 83f / 255f, 169f / 255f,1f);
                }
            }
        }

        id = int.Parse(go.transform.FindChild("ScreenID").gameObject.GetComponent<UILabel>().text);
        // test_1 takes the clicked ID, so reopening the panel preselects this choice.
        test_1 = id;
        type = ScreensManager.Instance.GetItem(id).Icon;
        go.GetComponent<UISprite>().spriteName = "bianji_08";
        go.transform.FindChild("ScreenLabel").gameObject.GetComponent<UILabel>().color = new Color(184f / 255f, 84f / 255f, 10f / 255f,1f);
        x = int.Parse(go.transform.FindChild("id").gameObject.GetComponent<UILabel>().text);

          // The re-add key is the LeiX of the clicked entry. Every onelist entry has LeiX 1, so
          // the key lands in the same category as type_1.
          byte qq = byte.Parse(ScreensManager.Instance.GetItem(id).LeiX.ToString());
        //更改属性
        if (is_Del)
        {
            send_server_type.Add(qq,id);
        }

    }
    void sendID2(GameObject go)
    {
        // Same steps as sendID for the second row, using y, sex_1 and test_2; the type icon is not
        // touched.
        bool is_Del = send_server_type.Remove(sex_1);
        if (y < SexBnts.Count)
        {

            for (int i = 0; i < SexBnts.Count; i++)
            {
                if (i == y)
                {
                    SexBnts[i].gameObject.GetComponent<UISprite>().spriteName = "haoyou_07";
                    SexBnts[i].FindChild("SexLabel").gameObject.GetComponent<UILabel>().color = new Color(16f / 255f, 83f / 255f, 169f / 255f, 1f);
                }
            }
        }

        id1 = int.Parse(go.transform.FindChild("SexID").gameObject.GetComponent<UILabel>().text);
        test_2 = id1;
        go.GetComponent<UISprite>().spriteName = "bianji_08";
        go.transform.FindChild("SexLabel").gameObject.GetComponent<UILabel>().color = new Color(184f / 255f, 84f / 255f, 10f / 255f,1f);
        y = int.Parse(go.transform.FindChild("id").gameObject.GetComponent<UILabel>().text);

        byte qq = byte.Parse(ScreensManager.Instance.GetItem(id1).LeiX.ToString());
        //更改属性
        if (is_Del)
        {
            send_server_type.Add(qq, id1);
        }
    }
    void sendID3(GameObject go)
    {
        // Same steps as sendID for the third row, using z, sel_1 and test_3.
        bool is_Del = send_server_type.Remove(sel_1);

        if (z < StateBnts.Count)
        {

            for (int i = 0; i < StateBnts.Count; i++)
            {
                if (i == z)
                {
                    StateBnts[i].gameObject.GetComponent<UISprite>().spriteName = "haoyou_07";
                    StateBnts[i].FindChild("StateLabel").gameObject.GetComponent<UILabel>().color = new Color(16f / 255f, 83f / 255f, 169f / 255f, 1f);
                }
            }
        }

        id2 = int.Parse(go.transform.FindChild("StateID").gameObject.GetComponent<UILabel>().text);
        test_3 = id2;
        go.GetComponent<UISprite>().spriteName = "bianji_08";
        go.transform.FindChild("StateLabel").gameObject.GetComponent<UILabel>().color = new Color(184f / 255f, 84f / 255f, 10f / 255f, 1f);
        z = int.Parse(go.transform.FindChild("id").gameObject.GetComponent<UILabel>().text);

        byte qq = byte.Parse(ScreensManager.Instance.GetItem(id2).LeiX.ToString());
        //更改属性
        if (is_Del)
        {
           
            send_server_type.Add(qq, id2);
        }
    }


    void okbtns(GameObject go)
    {
        // id, id1 and id2 start at 0 and change only through a preselection or a click, so each of
        // the three rows needs one. On failure the panel stays open and nothing is sent.
        if (id != 0 && id1 != 0 && id2 != 0)
        {
            var iconwww = _kong.GetComponent<IconWWW>();
            if (iconwww != null)
            {
                //清除网络协程
                UnityEngine.Object.Destroy(iconwww);
                _upPlayerObjArrFalse();
            }

            // After any pending icon load is cancelled, the filter is sent under the same DelayDo
            // key that Change uses.
            DelayDo.DelayDoWithTime("UploadPriUploadOnClickGetCtoS", UploadGetCtoS_Sel, 0.03f);
            mClassificationUI.SetActive(false);
        }
        else
        {
            //提示
            Window<MessageBoxWnd>.Instance.Show("请选择你要选择的选项", MessageBoxWnd.Style.OK);

        }
        // Runs in both branches and shows type, the icon of the first-row entry last preselected
        // or clicked.
        mTypeBtn.GetComponent<UISprite>().spriteName = type;
    }

    void ClassificationClosecClick(GameObject go)
    {
        // Hides the panel without sending anything; send_server_type and select_type keep their
        // values.
        mClassificationUI.SetActive(false);
    }

    /// <summary>
    /// 打开历史记录界面
    /// </summary>
    /// <param name="go"></param>
    void _mHistoryBtnOnClick(GameObject go)
    {
        // Hides this window instead of closing it, and opens UploadHistoryWnd only when none
        // exists yet.
        Hide();

        if (!Window<UploadHistoryWnd>.Exist)
        {
            Window<UploadHistoryWnd>.Instance.Open();
        }

    }

}
