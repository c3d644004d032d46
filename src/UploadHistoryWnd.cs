/*
 * Shows a paged list of players whose uploaded levels were challenged, and lets the user pick one
 * to challenge. Opening sends requests for bag items and for page 1, and binds the paging and
 * close buttons. Refresh(total, page) reads UploadRoleArr, which this class never fills itself,
 * into the fixed row objects found under UploadList. It then schedules IconRD, which hands the row
 * ids to a new IconWWW. Each filled row's GameObject is renamed to the player's RoleId, and that
 * name is how avatar clicks, PlayerIDIconInit and challenge clicks find the player.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using log4net;
using LitJson;
using System;

public class UploadHistoryWnd : Window<UploadHistoryWnd>
{
    public override string PrefabName { get { return "UploadHistoryWnd"; } }

    private GameObject _mUpBtn;
    private GameObject _mDownBtn;
    private GameObject _mUploadClose;
    public int Count = 0;
    private GameObject _kong;
    /// <summary>
    /// Rows for the current page; only as many as there are row objects are shown.
    /// </summary>
    public List<UploadCheallenge_Struct> UploadRoleArr = new List<UploadCheallenge_Struct>();
    private List<GameObject> _upPlayerObjArr = new List<GameObject>();

    /// <summary>
    /// RoleId to that player's upload list for the shown page, cleared on each accepted refresh and
    /// read by UpDekaronOnclick; Add throws if a page holds the same RoleId twice.
    /// </summary>
    public Dictionary<long, List<UploadFlower_Struct>> PlayerRId = new Dictionary<long, List<UploadFlower_Struct>>();
    private string url = string.Empty;
    //上传关卡ID数组
    public List<int> UploadIDArr = new List<int>();
    /// <summary>
    /// Distinct RoleIds taken from row names, given to IconWWW as its id list.
    /// </summary>
    private List<long> playerIdArr = new List<long>();

    /// <summary>
    /// NowPage runs from 1 to AllPage; AllPage is only updated by a Refresh with a non-empty list.
    /// </summary>
    public int NowPage = 1;
    public int AllPage = 1;

    /// <summary>
    /// Lets the first Refresh skip clearing rows, since Init has just cleared them.
    /// </summary>
    bool isOneOpen = true;

    //ID对应头像byte
    public Dictionary<long, byte[]> Iconbyte = new Dictionary<long, byte[]>();
    /// <summary>
    /// Init must run before BtnClickInit, because it looks up the buttons that BtnClickInit binds.
    /// </summary>
    protected override bool OnOpen()
    {
        Get_bg();//请求游戏物品
        url = Player.Ip;
        Init();
        BtnClickInit();
        return base.OnOpen();
    }

    /// <summary>
    /// 获取背包里的物品（为了显示项目ICon）
    /// </summary>
    private void Get_bg()
    {
        GetBagGoodsCTOS gs = new GetBagGoodsCTOS();
        LinkWriteOnlyPacket.writePacket(Player.Ip, gs.getWriteData());

    }
    /// <summary>
    /// 初始化Sprite       
    /// </summary>

    private void Init()
    {
        Player.Entrystatus = 2;
        _mUpBtn = Control("UpBtn");
        _mDownBtn = Control("DownBtn");
        _mUploadClose = Control("UploadClose");
        // Close starts hidden; the coroutine started at the end of Init is given this button with
        // the value 1.
        _mUploadClose.SetActive(false);

        _kong = Control("UploadHistoryUI");
        // Every child of UploadList becomes a reusable row, in sibling order, so the child count
        // caps how many entries a page can show.
        for (int i = 0; i < Control("UploadList").transform.childCount; i++)
        {
            _upPlayerObjArr.Add(Control("UploadList").transform.GetChild(i).gameObject);
        }
        _upPlayerObjArrFalse();
        getdata(NowPage);
        PublicMethod.Instance.StartCoroutine(PublicMethod.Instance.Delay(_mUploadClose, 1));
    }

    /// <summary>
    /// Blanks each row's avatar, binds its avatar click to OpenSeeUIClick and hides the row, ready
    /// for the next page.
    /// </summary>
    void _upPlayerObjArrFalse()
    {
        for (int i = 0; i < _upPlayerObjArr.Count; i++)
        {
            _upPlayerObjArr[i].transform.FindChild("BtnEmailMessage/PlayerIcom1").gameObject.GetComponent<UITexture>().mainTexture = null;
            //添加头像按钮点击跳转
            UIEventListener.Get(_upPlayerObjArr[i].transform.FindChild("BtnEmailMessage/PlayerIcom1").gameObject).onClick = OpenSeeUIClick;
            _upPlayerObjArr[i].SetActive(false);
        }
    }
    //头像跳转
    void OpenSeeUIClick(GameObject go)
    {
        Global.SeeOpenType = 15;//头像跳转消息
        // The avatar sits two levels below the row, whose name Refresh set to the RoleId; clicking
        // one's own row shows a message instead of requesting player info.
        long a = long.Parse(go.transform.parent.parent.name);
        if (a == Player.RoleID)
        {
            Window<MessageBoxWnd>.Instance.Show("您不能查看自己", MessageBoxWnd.StyleExt.Alpha);
        }
        else
        {
            GetPlayerInfoByIdCTOS prf = new GetPlayerInfoByIdCTOS(a);
            LinkWriteOnlyPacket.writePacket(Player.Ip, prf.getWriteData());
        }
    }
    /// <summary>
    /// 获得该角色的历史随机上传的6个玩家游戏统计值
    /// </summary>
    public void Refresh(int tatolPage, int page)
    {
        // Rows are cleared on every call after the first, even when the page does not match and
        // nothing is refilled.
        if (!isOneOpen)
        {
            _upPlayerObjArrFalse();
        }
        else
        {
            isOneOpen = false;
        }
        // Replies for any page other than NowPage are ignored, so an answer for a page the user
        // already left does not fill the rows.
        if (page == NowPage)
        {
            #region
            // An empty list keeps the previous AllPage and only shows a message.
            if (UploadRoleArr.Count > 0)
            {

                AllPage = tatolPage;
                PlayerRId.Clear();
                playerIdArr.Clear();
                Log4NetUitl.unityLog(UploadRoleArr.Count + "列表数量");
                for (int i = 0; i < UploadRoleArr.Count; i++)
                {
                    // Entries beyond the row count are skipped; for example, 8 entries with 6 rows
                    // fill 6 rows, and only those 6 go into PlayerRId.
                    if (i < _upPlayerObjArr.Count)
                    {
                        Transform btnBg = _upPlayerObjArr[i].transform.FindChild("BtnEmailMessage");
                        // Row name becomes the RoleId; every later lookup by id depends on this.
                        _upPlayerObjArr[i].transform.name = UploadRoleArr[i].RoleId.ToString();
                        _upPlayerObjArr[i].transform.FindChild("BtnEmailMessage/PlayerName1").gameObject.GetComponent<UILabel>().text = UploadRoleArr[i].Name;
                        _upPlayerObjArr[i].transform.FindChild("BtnEmailMessage/Pointpraiselabel").gameObject.GetComponent<UILabel>().text = UploadRoleArr[i].FabulousCount.ToString();
                        _upPlayerObjArr[i].transform.FindChild("BtnEmailMessage/MapNumlabel").gameObject.GetComponent<UILabel>().text = UploadRoleArr[i].UploadIdArraySize.ToString();
                        _upPlayerObjArr[i].transform.FindChild("BtnEmailMessage/Sex").gameObject.GetComponent<UILabel>().text = UploadRoleArr[i].Sex.ToString();
                        //获取上传名称
                        if (UploadRoleArr[i].UploadName == null || UploadRoleArr[i].UploadName == string.Empty)
                        {
                            string dekaronname = "的关卡";
                            dekaronname = LocalizationUtil.getKey(dekaronname);
                            _upPlayerObjArr[i].transform.FindChild("BtnEmailMessage/DekaronName").gameObject.GetComponent<UILabel>().text = UploadRoleArr[i].Name + dekaronname;
                        }
                        else
                        {
                            _upPlayerObjArr[i].transform.FindChild("BtnEmailMessage/DekaronName").gameObject.GetComponent<UILabel>().text = UploadRoleArr[i].UploadName;
                        }
                        _upPlayerObjArr[i].transform.FindChild("BtnEmailMessage/Icon").gameObject.GetComponent<UISprite>().spriteName = (string)ScreensManager.Instance.GetItem(UploadRoleArr[i].UploadType).Icon;
                        if (UploadRoleArr[i].Sex == 1)
                        {
                            _upPlayerObjArr[i].transform.FindChild("BtnEmailMessage/PlayerGender").gameObject.GetComponent<UISprite>().spriteName = "haoyou_10";
                        }
                        else
                        {
                            _upPlayerObjArr[i].transform.FindChild("BtnEmailMessage/PlayerGender").gameObject.GetComponent<UISprite>().spriteName = "haoyou_09";
                        }
                        _upPlayerObjArr[i].transform.FindChild("BtnEmailMessage/Hotlabel").gameObject.GetComponent<UILabel>().text = UploadRoleArr[i].DekaronCount.ToString();
                        // A hidden GiveFlowerNum label is cloned from the row's Label child the
                        // first time, so UpDekaronOnclick can read the flower count back.
                        Transform show = btnBg.FindChild("GiveFlowerNum");
                        if (show == null)
                        {
                            GameObject go = btnBg.FindChild("Label").gameObject;
                            show = NGUITools.AddChild(btnBg.gameObject, go).transform;
                            show.name = "GiveFlowerNum";
                            show.gameObject.SetActive(false);
                        }
                        show.GetComponent<UILabel>().text = UploadRoleArr[i].GiveFlowerNum.ToString();
                        PlayerRId.Add(UploadRoleArr[i].RoleId, UploadRoleArr[i].Integer_List);
                        _upPlayerObjArr[i].SetActive(true);
                        UIEventListener.Get(_upPlayerObjArr[i].transform.FindChild("BtnEmailMessage/Player1Btn").gameObject).onClick = UpDekaronOnclick;

                    }

                }
                // IconRD runs through DelayDo with a 0.3 delay under this key, after every row has
                // been renamed, because it reads ids from row names.
                DelayDo.DelayDoWithTime("UploadPriUploadIconRD", () => IconRD(), 0.3f);



            }
            else
            {//没有历史记录
                Window<MessageBoxWnd>.Instance.Show("你没有挑战过别人的关卡,赶紧去挑战吧！", MessageBoxWnd.StyleExt.Alpha);
            }
            #endregion
        }
    }

    void IconRD()
    {
        Log4NetUitl.unityLog(_upPlayerObjArr.Count + "玩家数量");
        if (_upPlayerObjArr.Count != 0 && playerIdArr != null)
        {
            Log4NetUitl.unityLog(_upPlayerObjArr.Count + "玩家数sss量");
            //判空
            for (int i = 0; i < _upPlayerObjArr.Count; i++)
            {
                // Rows still carrying the scene name UploadPrintDekaron1 are skipped, and any
                // other row name is parsed as an id and added once.
                if (_upPlayerObjArr[i].transform.name != "UploadPrintDekaron1")
                {
                    bool isExist = playerIdArr.Contains(long.Parse(_upPlayerObjArr[i].transform.name));
                    if (!isExist)
                    {
                        playerIdArr.Add(long.Parse(_upPlayerObjArr[i].transform.name));
                    }
                    else
                    {
                        continue;
                    }
                }
            }
            // Each call adds another IconWWW component to _kong rather than reusing one.
            IconWWW iw = _kong.AddComponent<IconWWW>();
            iw.ArrUrlid = playerIdArr;
            iw.Type = 20;
            iw.UwwwLoad();
        }
    }

    /// <summary>
    /// Checks every row, so several rows of the same player are all filled by one call.
    /// </summary>
    public void PlayerIDIconInit(long id, byte[] by)
    {
        for (int i = 0; i < _upPlayerObjArr.Count; i++)
        {
            if (_upPlayerObjArr[i] != null)
            {
                if (_upPlayerObjArr[i].transform.name == id.ToString())
                {
                    if (by.Length != 0)
                    {
                        // LoadImage resizes the texture to the decoded image, so 120x128 is only
                        // its starting size.
                        var texture = new Texture2D(120, 128, TextureFormat.ARGB32, false);
                        texture.LoadImage(by);
                        _upPlayerObjArr[i].transform.FindChild("BtnEmailMessage/PlayerIcom1").gameObject.GetComponent<UITexture>().mainTexture = texture;
                    }
                    else
                    {
                        Log4NetUitl.unityLog("当前ID的头像为null");
                        // Empty bytes fall back to a bundled texture chosen by whether the Sex
                        // label, with whitespace stripped, reads 1.
                        if (_upPlayerObjArr[i].transform.FindChild("BtnEmailMessage/Sex").gameObject.GetComponent<UILabel>().text.Replace(" ", string.Empty).Replace("\n", string.Empty).Replace("\t", string.Empty).Replace("\r", string.Empty) == "1")
                        {
                            Texture2D man = Resources.Load("window_xinzhu_32", typeof(Texture2D)) as Texture2D;
                            _upPlayerObjArr[i].transform.FindChild("BtnEmailMessage/PlayerIcom1").gameObject.GetComponent<UITexture>().mainTexture = man;
                        }
                        else
                        {
                            Texture2D woman = Resources.Load("window_xinzhu_31", typeof(Texture2D)) as Texture2D;
                            _upPlayerObjArr[i].transform.FindChild("BtnEmailMessage/PlayerIcom1").gameObject.GetComponent<UITexture>().mainTexture = woman;
                        }

                    }


                }
            }
        }
    }
    /// <summary>
    /// 上传角色按钮（引用 UploadWnd  游戏方法）
    /// </summary>
    private void UpDekaronOnclick(GameObject go)
    {
        Player.Currentss = 1;
        Player.PlayerCheckpointIDArr.Clear();
        //敌人的RoleID        
        long enemy = Convert.ToInt64(go.transform.parent.parent.name);
        Player.EnemyId = enemy;

        //性别
        string Sex = go.transform.parent.FindChild("Sex").GetComponent<UILabel>().text;
        string enemyname = go.transform.parent.FindChild("PlayerName1").GetComponent<UILabel>().text;
        User.Attackname = enemyname; //被挑战玩家名字 
        // sbyte.Parse throws unless the Sex label holds a number that fits in an sbyte.
        User.Handle = sbyte.Parse(Sex);//被挑战玩家性别

        Player.EnemyCheckpointIDArr = PlayerRId[enemy];
        //鲜花数量
        Player.GiveFlowerNum = int.Parse(go.transform.parent.FindChild("GiveFlowerNum").GetComponent<UILabel>().text);
        U.GameRunWww();
        Close();
    }
    /// <summary>
    /// 引导类按钮
    /// </summary>
    private void BtnClickInit()
    {
        UIEventListener.Get(_mUploadClose).onClick = _mUploadCloseOnClick;
        UIEventListener.Get(_mDownBtn).onClick = _mDownBtnOnClick;
        UIEventListener.Get(_mUpBtn).onClick = _mUpBtnOnClick;
    }
    public void _mDownBtnOnClick(GameObject go)
    {
        // NowPage moves before the reply arrives, so Refresh accepts only the answer for the new
        // page.
        if (NowPage == AllPage)
        {
            Window<MessageBoxWnd>.Instance.Show("当前为最后一页", MessageBoxWnd.StyleExt.Alpha);
        }
        else
        {
            NowPage += 1;
            getdata(NowPage);
        }
    }
    private void _mUpBtnOnClick(GameObject go)
    {
        if (NowPage == 1)
        {
            Window<MessageBoxWnd>.Instance.Show("当前为第一页", MessageBoxWnd.StyleExt.Alpha);
        }
        else
        {
            NowPage--;
            getdata(NowPage);
        }
    }
    /// <summary>
    /// Closing returns to UploadPrintXinWnd.
    /// </summary>
    private void _mUploadCloseOnClick(GameObject go)
    {
        Close();
        Window<UploadPrintXinWnd>.Instance.Show();
    }
    /// <summary>
    /// Sends the request for one page; nothing here waits for the answer.
    /// </summary>
    private void getdata(int page)
    {
        GetUploadChallengeCTOS gums = new GetUploadChallengeCTOS(page);
        LinkWriteOnlyPacket.writePacket(Player.Ip, gums.getWriteData());

    }
}
