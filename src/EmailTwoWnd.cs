/*
 * Shows follow notices in two tabbed, recycled scroll lists (friend and system) and exchange
 * records in a third tab's grid. OnOpen runs Init, which stacks and hides the pooled rows, then
 * BtnClickInit, which wires the tab and close buttons and sends the follow-notice request 0.5 s
 * later. Tabs 1 and 2 set _meailtable and call DataProcess, which sorts the lists newest first,
 * fills up to ten rows, switches to wrap-content recycling when more entries exist, then requests
 * head icons. Icon bytes cached in Iconbyte are copied into the matching rows by IconInit and
 * PlayerIDIconInit. Tab 3 requests records once; LoadRecord builds one row per emailMap entry, and
 * delRecord removes a row by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class EmailTwoWnd : Window<EmailTwoWnd>
{
    /// <summary>
    /// Entries for the FOLLOW tab, drawn into _mEmailMessage1; ReZhengHe sorts this list in place,
    /// so row indexes refer to sorted positions.
    /// </summary>
    public List<FollowNotice_Struct> FriendPushArr = new List<FollowNotice_Struct>();
    /// <summary>
    /// Entries for the SYSTEM tab, drawn into _mEmailMessage2 and sorted in place like
    /// FriendPushArr.
    /// </summary>
    public List<FollowNotice_Struct> SystemPushArr = new List<FollowNotice_Struct>();
    /// <summary>
    /// Rebuilt on every ReZhengHe call: friend entries first, then system entries, then sorted by
    /// time.
    /// </summary>
    List<FollowNotice_Struct> _zhengheArr = new List<FollowNotice_Struct>();
    /// <summary>
    /// Icon bytes keyed by RoleId, since rows store RoleId in mEmailId and both icon methods look
    /// up by that value.
    /// </summary>
    public Dictionary<long, byte[]> Iconbyte = new Dictionary<long, byte[]>();
    /// <summary>
    /// Scratch list of distinct RoleIds, cleared at the start of each IconRD call.
    /// </summary>
    List<long> playerIdArr = new List<long>();
    /// <summary>
    /// RoleIds of SystemPushArr in list order, duplicates kept, rebuilt by ReZhengHe.
    /// </summary>
    private List<long> _systemPushIdAdd = new List<long>();
    /// <summary>
    /// LoadRecord builds one grid row per value; the keys are not read in this class.
    /// </summary>
    public Dictionary<long, ExchangeCode_Struct> emailMap = new Dictionary<long, ExchangeCode_Struct>();
    /// <summary>
    /// RGB 16, 83, 169 out of 255; the label colour for every tab that is not selected.
    /// </summary>
    Color btnBlue = new Color(16f / 255f, 83f / 255f, 169f / 255f, 1f);
    private GameObject _mEmailMessage1;
    private GameObject _mBtnEmailClose;
    /// <summary>
    /// Holds whichever UIWrapContent WrapContentInit configured last.
    /// </summary>
    private UIWrapContent _wrapScript;
    /// <summary>
    /// Every list method branches on this value; only FOLLOW picks the friend list, so SYSTEM and
    /// EXCHANGE both take the system branch.
    /// </summary>
    private MEAILTABLE _meailtable = MEAILTABLE.SYSTEM;
    public override string PrefabName
    {
        get
        {
            return "EmailTwoWnd";
        }
    }

    /// <summary>
    /// Init must run before BtnClickInit, because the listeners attach to objects that Init looks
    /// up. The email red-dot flag is cleared once the window opens.
    /// </summary>
    protected override bool OnOpen()
    {
        Init();
        BtnClickInit();
        Player.EmailRedDot = false;
        return base.OnOpen();
    }

    private void Init()
    {
        Player.Entrystatus = 1;
        _meailtable = MEAILTABLE.SYSTEM;
        mBtntable_1 = Control("Btntable_1");
        mBtntable_1Label1 = Control("Btntable_1Label1").GetComponent<UILabel>();
        mBtntable_2 = Control("Btntable_2");
        mBtntable_2Label1 = Control("Btntable_2Label1").GetComponent<UILabel>();
        mBtntable_3 = Control("Btntable_3");
        mBtntable_3Label1 = Control("Btntable_3Label1").GetComponent<UILabel>();
        mGrid = Control("Grid");

        _mEmailMessage2 = Control("EmailMessage2");
        _mBtnEmailClose = Control("BtnClose");
        _mBtnEmailClose.SetActive(false);
        _mEmailMessage1 = Control("EmailMessage1");

        _kong = Control("EmailUI");

        // Each pooled row gets y = index × 200, matching the itemSize of 200 in WrapContentInit
        // (child 3 sits at y 600). Rows start hidden, so only rows filled by EmailmessageInit
        // appear.
        for (int i = 0; i < _mEmailMessage1.transform.childCount; i++)
        {
            GoPostation(i, _mEmailMessage1.transform.GetChild(i).gameObject);
            _mEmailMessage1.transform.GetChild(i).gameObject.SetActive(false);
        }
        for (int i = 0; i < _mEmailMessage2.transform.childCount; i++)
        {
            GoPostation(i, _mEmailMessage2.transform.GetChild(i).gameObject);
            _mEmailMessage2.transform.GetChild(i).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Destroys each inactive row of the first container, then turns wrapping back on for both
    /// containers. Unity defers Destroy to the end of the frame, so childCount and the indexes stay
    /// stable during the loop.
    /// </summary>
    private void Get_Server_Show()
    {
        int i = 0;
        for (int a = 0; a < _mEmailMessage1.transform.childCount; a++)
        {
            if (!_mEmailMessage1.transform.GetChild(a).gameObject.activeSelf)
            {
                Destroy(_mEmailMessage1.transform.GetChild(a).gameObject);
            }
        }
        Log4NetUitl.unityLog(i + "数量", null);

        _mEmailMessage1.GetComponent<UIWrapContent>().enabled = true;
        _mEmailMessage2.GetComponent<UIWrapContent>().enabled = true;
    }

    /// <summary>
    /// 系统消息和内容消息合并
    /// </summary>
    private void ReZhengHe()
    {
        // Both lists are cleared first, so repeated calls rebuild them instead of appending.
        _zhengheArr.Clear();
        _systemPushIdAdd.Clear();
        for (int i = 0; i < FriendPushArr.Count; i++)
        {
            _zhengheArr.Add(FriendPushArr[i]);
        }
        for (int i = 0; i < SystemPushArr.Count; i++)
        {
            _systemPushIdAdd.Add(SystemPushArr[i].RoleId);
            _zhengheArr.Add(SystemPushArr[i]);
        }

        // Sorting happens here, before any row is filled, because EmailmessageInit and
        // OnUpdateItem read entries by index.
        FriendPushArr.Sort(SortCompare);
        SystemPushArr.Sort(SortCompare);
        _zhengheArr.Sort(SortCompare);
    }

    /// <summary>
    /// 按时时间排序
    /// </summary>
    /// <param name="AF1"></param>
    /// <param name="AF2"></param>
    /// <returns></returns>
    static int SortCompare(FollowNotice_Struct AF1, FollowNotice_Struct AF2)
    {
        // Orders newest first. With NowTime 200 and 100 it returns -1, so 200 comes first. Equal
        // times return 0, and List.Sort is unstable, so such entries can end up in any order.
        int tmpCp = 0;
        if (AF1.NowTime > AF2.NowTime)
        {
            tmpCp = -1;
        }
        else if (AF1.NowTime < AF2.NowTime)
        {
            tmpCp = 1;
        }
        else if (AF1.NowTime == AF2.NowTime)
        {
            tmpCp = 0;
        };

        return tmpCp;
    }

    public void DataProcess()
    {
        // Order matters: sort, then fill rows by index, then request icons 0.3 s later, once the
        // visible rows exist to receive them.
        ReZhengHe();
        EmailMessagerefresh();
        DelayDo.DelayDoWithTime("EmailTwoWndIconRD", IconRD, 0.3f);
    }
    //请求头像
    private void IconRD()
    {
        // Collects the distinct RoleIds of the current tab's list and sends one GetOpenHeadCTOS
        // per id. RoleIds 5, 7, 5 give two requests. Any tab other than FOLLOW uses the system
        // list.
        playerIdArr.Clear();
        if (_meailtable == MEAILTABLE.FOLLOW)
        {
            for (int i = 0; i < FriendPushArr.Count; i++)
            {
                bool isContain = playerIdArr.Contains(FriendPushArr[i].RoleId);
                if (!isContain)
                {
                    playerIdArr.Add(FriendPushArr[i].RoleId);
                }
            }
            for (int i = 0; i < playerIdArr.Count; i++)
            {
                GetOpenHeadCTOS go = new GetOpenHeadCTOS(6, playerIdArr[i]);
                LinkWriteOnlyPacket.writePacket(Player.Ip, go.getWriteData(), true);
            }
        }
        else
        {
            for (int i = 0; i < SystemPushArr.Count; i++)
            {
                bool isContain = playerIdArr.Contains(SystemPushArr[i].RoleId);
                if (!isContain)
                {
                    playerIdArr.Add(SystemPushArr[i].RoleId);
                }
            }
            for (int i = 0; i < playerIdArr.Count; i++)
            {
                GetOpenHeadCTOS go = new GetOpenHeadCTOS(6, playerIdArr[i]);
                LinkWriteOnlyPacket.writePacket(Player.Ip, go.getWriteData(), true);
            }
        }
    }

    public void PlayerIDIconInit(long id)
    {
        // Walks every child of the current tab's container and refreshes each row whose mEmailId
        // equals id, so several rows with the same RoleId are all updated. Nothing happens if id
        // is not yet in Iconbyte.
        if (_meailtable == MEAILTABLE.FOLLOW)
        {
            for (int i = 0; i < _mEmailMessage1.transform.childCount; i++)
            {
                EmailMessageXinWnd go = _mEmailMessage1.transform.GetChild(i).gameObject.GetComponent<EmailMessageXinWnd>();
                if (go != null && go.mEmailId == id)
                {
                    if (Iconbyte.ContainsKey(id))
                    {
                        go.IconByte = Iconbyte[id];
                        go.IconDate();
                    }
                }
            }
        }
        else
        {
            for (int i = 0; i < _mEmailMessage2.transform.childCount; i++)
            {
                EmailMessageXinWnd go = _mEmailMessage2.transform.GetChild(i).gameObject.GetComponent<EmailMessageXinWnd>();
                if (go != null && go.mEmailId == id)
                {
                    if (Iconbyte.ContainsKey(id))
                    {
                        go.IconByte = Iconbyte[id];
                        go.IconDate();
                    }
                }
            }
        }
    }

    public void IconInit(GameObject ob, long id)
    {
        // Looks up by the row's own mEmailId rather than the id argument. It does nothing when the
        // row has no EmailMessageXinWnd or no cached bytes, so such rows show no icon until
        // PlayerIDIconInit runs for that id.
        EmailMessageXinWnd Email = ob.GetComponent<EmailMessageXinWnd>();
        if (Email != null)
        {
            if (Iconbyte.ContainsKey(Email.mEmailId))
            {
                Email.IconByte = Iconbyte[Email.mEmailId];
                Email.IconDate();
            }
        }
    }

    public void WrapContentInit()
    {
        // Only called when the list has more than ten entries. maxIndex = Count - 1 limits
        // recycled indexes, so 25 entries give 0 through 24, and itemSize 200 matches the
        // GoPostation spacing.
        if (_meailtable == MEAILTABLE.FOLLOW)
        {
            _wrapScript = _mEmailMessage1.GetComponent<UIWrapContent>();
            if (_wrapScript != null)
            {
                // The scroll view is reset before wrapping is re-enabled, so recycling restarts
                // from the top of the list.
                _mEmailMessage1.gameObject.transform.parent.gameObject.GetComponent<UIScrollView>().ResetPosition();

                _wrapScript.onInitializeItem = OnUpdateItem;
                _wrapScript.itemSize = 200;

                _wrapScript.minIndex = 0;
                _wrapScript.maxIndex = FriendPushArr.Count - 1;

                _wrapScript.cullContent = true;
                _wrapScript.CzalviNoDing = true;
                _wrapScript.enabled = true;
            }
        }
        else
        {
            _wrapScript = _mEmailMessage2.GetComponent<UIWrapContent>();
            if (_wrapScript != null)
            {
                _mEmailMessage2.gameObject.transform.parent.gameObject.GetComponent<UIScrollView>().ResetPosition();
                _wrapScript.onInitializeItem = OnUpdateItem;
                _wrapScript.itemSize = 200;

                _wrapScript.minIndex = 0;
                _wrapScript.maxIndex = SystemPushArr.Count - 1;

                _wrapScript.cullContent = true;
                _wrapScript.CzalviNoDing = true;
                _wrapScript.enabled = true;
            }
        }
    }

    #region initData
    UILabel mBtntable_1Label1;

    UILabel mBtntable_2Label1;

    UILabel mBtntable_3Label1;
    private GameObject mBtntable_1;
    private GameObject mBtntable_2;
    private GameObject mBtntable_3;
    private GameObject _mEmailMessage2;
    private void BtnClickInit()
    {
        AbsBehaviour<PublicMethod>.Instance.StartCoroutine(AbsBehaviour<PublicMethod>.Instance.Delay(_mBtnEmailClose, 1f));
        // Each button's onClick is replaced, not added to, so running BtnClickInit again leaves
        // one handler per button.
        UIEventListener.Get(_mBtnEmailClose).onClick = mBtnmEmailCloseClick;
        UIEventListener.Get(mBtntable_1).onClick = Btntable_Click_1;
        UIEventListener.Get(mBtntable_2).onClick = Btntable_Click_2;
        UIEventListener.Get(mBtntable_3).onClick = Btntable_Click_3; 
        // The follow-notice request goes out 0.5 s after the window opens, through DelayDo.
        DelayDo.DelayDoWithTime("EmailTwoWndEmailGetCTOS", EmailGetCTOS, 0.5f);
    }

    //生成兑换记录面板
    int isOne;

    private void Btntable_Click_3(GameObject go)
    {
        if (isOne == 0)
        {
            GetEmailCTOS item = new GetEmailCTOS();
            LinkWriteOnlyPacket.writePacket(Player.Ip, item.getWriteData());
            isOne = 1;
        }
        _meailtable = MEAILTABLE.EXCHANGE;
        mBtntable_1.GetComponent<UISprite>().spriteName = "haoyou_04";
        mBtntable_2.GetComponent<UISprite>().spriteName = "haoyou_04";
        mBtntable_3.GetComponent<UISprite>().spriteName = "haoyou_03";

        mBtntable_1Label1.color = btnBlue;
        mBtntable_1Label1.effectStyle = UILabel.Effect.None;

        mBtntable_2Label1.color = btnBlue;
        mBtntable_2Label1.effectStyle = UILabel.Effect.None;

        mBtntable_3Label1.color = Color.white;
        mBtntable_3Label1.effectStyle = UILabel.Effect.Shadow;
        mBtntable_3Label1.effectColor = Color.white;

        // Unlike tabs 1 and 2, this tab does not call DataProcess; it only hides both notice lists
        // and shows the record grid.
        _mEmailMessage1.SetActive(false);
        _mEmailMessage2.SetActive(false);
        mGrid.SetActive(true);
    }

    private GameObject mGrid;
    public void LoadRecord()
    {
        // Each call appends rows and never removes existing grid children, so calling it twice
        // shows every record twice.
        foreach (var item in emailMap)
        {
            //生成exchange item
            mExchangeRecordUI = Instantiate(Resources.Load("ExchangeRecordUI")) as GameObject;
            SetObjectPos(mExchangeRecordUI, mGrid);
            mName = mExchangeRecordUI.transform.Find("Name").GetComponent<UILabel>();
            mYue = mExchangeRecordUI.transform.Find("Yue").GetComponent<UILabel>();
            mRi = mExchangeRecordUI.transform.Find("Ri").GetComponent<UILabel>();
            mShi = mExchangeRecordUI.transform.Find("Shi").GetComponent<UILabel>();
            mFen = mExchangeRecordUI.transform.Find("Fen").GetComponent<UILabel>();
            mNum = mExchangeRecordUI.transform.Find("Num").GetComponent<UILabel>();
            mIconName = mExchangeRecordUI.transform.Find("IconName").GetComponent<UILabel>();
            mRedeemCode = mExchangeRecordUI.transform.Find("RedeemCode").GetComponent<UILabel>();
            mDelBtn = mExchangeRecordUI.transform.Find("DelBtn").gameObject;
            // The hidden ID label under DelBtn carries the EmailId, so mDelBtnClick can find the
            // record from the clicked button alone.
            ID = mDelBtn.transform.FindChild("ID").GetComponent<UILabel>();
            UIEventListener.Get(mDelBtn).onClick = mDelBtnClick;
            mName.text = Player.Name;
            long id = item.Value.EmailId;
            string iD = id.ToString();
            ID.text = iD;
            // Naming the row after its EmailId lets delRecord find it with FindChild.
            mExchangeRecordUI.name = item.Value.EmailId.ToString();
            mYue.text = item.Value.Month.ToString();
            mRi.text = item.Value.Day.ToString();
            mShi.text = item.Value.Hour.ToString();
            mFen.text = item.Value.Minute.ToString();
            mNum.text = item.Value.Leaf.ToString();
            mIconName.text = item.Value.GoodName + " 。";
            mRedeemCode.text = item.Value.ExchangeCode.ToString();
        }
        // Re-enabled after rows are added here and after a row is removed in delRecord.
        mGrid.GetComponent<UIGrid>().enabled = true;
    }

    void SetObjectPos(GameObject child, GameObject parent)
    {
        // Reparents the row, then resets its local scale to 1 and its local position to zero.
        child.transform.parent = parent.transform;
        child.transform.localScale = Vector3.one;
        child.transform.localPosition = Vector3.zero;
    }

    private UILabel ID;

    //清除历史纪录
    void mDelBtnClick(GameObject go)
    {
        // The label text was written from a long in LoadRecord, so it parses back to the same id.
        // The row stays on screen until delRecord is called.
        long id = long.Parse(go.transform.FindChild("ID").GetComponent<UILabel>().text);
        EmailCTOS e = new EmailCTOS(2, id);
        LinkWriteOnlyPacket.writePacket(Player.Ip, e.getWriteData());
    }

    public void delRecord(string id)
    {
        // Expects a grid row named exactly id, as LoadRecord names them; without one, FindChild
        // returns null and .gameObject throws.
        Destroy(mGrid.transform.FindChild(id).gameObject);
        mGrid.GetComponent<UIGrid>().enabled = true;
    }

    private void Btntable_Click_1(GameObject go)
    {
        // The selected tab gets sprite haoyou_03 and a white shadowed label; the others get
        // haoyou_04 and btnBlue. _meailtable must be set before DataProcess, since every later
        // step branches on it.
        _meailtable = MEAILTABLE.SYSTEM;
        mBtntable_1.GetComponent<UISprite>().spriteName = "haoyou_03";
        mBtntable_2.GetComponent<UISprite>().spriteName = "haoyou_04";
        mBtntable_3.GetComponent<UISprite>().spriteName = "haoyou_04";

        mBtntable_1Label1.color = Color.white;
        mBtntable_1Label1.effectStyle = UILabel.Effect.Shadow;
        mBtntable_2Label1.color = btnBlue;
        mBtntable_2Label1.effectStyle = UILabel.Effect.None;
        mBtntable_3Label1.color = btnBlue;
        mBtntable_3Label1.effectStyle = UILabel.Effect.None;


        _mEmailMessage1.SetActive(false);
        _mEmailMessage2.SetActive(true);
        mGrid.SetActive(false);
        DataProcess();
    }

    private void Btntable_Click_2(GameObject go)
    {
        mBtntable_1.GetComponent<UISprite>().spriteName = "haoyou_04";
        mBtntable_2.GetComponent<UISprite>().spriteName = "haoyou_03";
        mBtntable_3.GetComponent<UISprite>().spriteName = "haoyou_04";

        mBtntable_1Label1.color = btnBlue;
        mBtntable_1Label1.effectStyle = UILabel.Effect.None;
        mBtntable_2Label1.color = Color.white;
        mBtntable_2Label1.effectStyle = UILabel.Effect.Shadow;
        mBtntable_3Label1.color = btnBlue;
        mBtntable_3Label1.effectStyle = UILabel.Effect.None;
        // Set after the styling but before DataProcess, which is the only order the list code
        // needs.
        _meailtable = MEAILTABLE.FOLLOW;

        _mEmailMessage2.SetActive(false);
        _mEmailMessage1.SetActive(true);
        mGrid.SetActive(false);
        DataProcess();
    }

    private void EmailGetCTOS()
    {
        //发送信息给服务器
        GetFollowNoticeCTOS followN = new GetFollowNoticeCTOS(1);
        LinkWriteOnlyPacket.writePacket(Player.Ip, followN.getWriteData());
    }

    private void mBtnmEmailCloseClick(GameObject go)
    {
        // After closing, the start window's email red dot is refreshed and that window is shown.
        Close(true);
        Window<GameStartWnd>.Instance.Emailreddot();
        Window<GameStartWnd>.Instance.Show();
    }
    #endregion
    GameObject _kong;
    #region
    //得到场景里面已存在的 Email
    private void EmailMessagerefresh()
    {
        if (_meailtable == MEAILTABLE.FOLLOW)
        {
            // Wrapping and culling are switched off while up to ten pooled rows are filled
            // directly by index. With 4 entries, children 0 to 3 are filled and children 4 to 9
            // keep their previous state. If the list has ten or more entries, the container needs
            // at least ten children, or GetChild throws.
            _mEmailMessage1.GetComponent<UIWrapContent>().enabled = false;
            _mEmailMessage1.GetComponent<UIWrapContent>().cullContent = false;
            int FriendPushArrCount = FriendPushArr.Count;
            _mEmailMessage1.transform.parent.gameObject.GetComponent<UIScrollView>().ResetPosition();
            
            for (int i = 0; i < 10; i++)
            {
                if (FriendPushArrCount > i)
                {
                    GameObject go = _mEmailMessage1.transform.GetChild(i).gameObject;
                    EmailmessageInit(go, i);
                }
            }

            // Above ten entries, wrap content takes over and recycles the rows for the remaining
            // indexes.
            if (FriendPushArrCount > 10)
            {
                WrapContentInit();
            }
            else
            {              
                _mEmailMessage1.transform.parent.gameObject.GetComponent<UIScrollView>().ResetPosition();
            }
        }
        else
        {
            _mEmailMessage2.GetComponent<UIWrapContent>().enabled = false;
            _mEmailMessage2.GetComponent<UIWrapContent>().cullContent = false;
            int SystemPushArrCount =  SystemPushArr.Count;
            _mEmailMessage2.transform.parent.gameObject.GetComponent<UIScrollView>().ResetPosition();
            for (int i = 0; i < 10; i++)
            {
                if (SystemPushArrCount > i)
                {
                    GameObject go = _mEmailMessage2.transform.GetChild(i).gameObject;
                    EmailmessageInit(go, i);
                }
            }

            if (SystemPushArrCount > 10)
            {
                WrapContentInit();
            }
            else
            {
                _mEmailMessage2.transform.parent.gameObject.GetComponent<UIScrollView>().ResetPosition();
            }
        }
    }

    //初始化 Email
    public void EmailmessageInit(GameObject obj, int id)
    {
        // id is an index into the current tab's sorted list, not an email id. The component is
        // added on first use, so recycled rows reuse it.
        if (_meailtable == MEAILTABLE.FOLLOW)
        {
            if (obj.GetComponent<EmailMessageXinWnd>() == null)
            {
                obj.AddComponent<EmailMessageXinWnd>();
            }
            obj.SetActive(true);
            List<FollowNotice_Struct> friendPushArr = FriendPushArr;
            EmailMessageXinWnd email1 = obj.GetComponent<EmailMessageXinWnd>();
            email1.mEmailId = friendPushArr[id].RoleId;
            email1.mEmailtype = friendPushArr[id].Type;
            email1.handle = friendPushArr[id].Sex;
            email1.ck = friendPushArr[id].RoleName;
            email1.Init();
            // Types 1 to 4 append 'avatar updated', 'voice updated', 'life photo updated' or
            // 'custom level updated' to the role name; other Type values leave the label text as
            // Init set it.
            if (email1.mEmailtype == 1)
            {
                email1.mNameLabel.text = friendPushArr[id].RoleName + "头像更新了";
            }
            if (email1.mEmailtype == 2)
            {
                email1.mNameLabel.text = friendPushArr[id].RoleName + "语音更新了";
            }
            if (email1.mEmailtype == 3)
            {
                email1.mNameLabel.text = friendPushArr[id].RoleName + "生活照更新了";
            }
            if (email1.mEmailtype == 4)
            {
                email1.mNameLabel.text = friendPushArr[id].RoleName + "自制关卡更新了";
            }
            
            // NowTime is converted to long and then multiplied by 1000 before conversion, so 90
            // becomes 90000.
            DateTime dt_1970 = U.ConvertIntDateTime(Convert.ToInt64(friendPushArr[id].NowTime) * 1000);
            email1.TimeLabel.text = dt_1970.ToString();
            IconInit(obj, email1.mEmailId);
        }
        else
        {
            if (obj.GetComponent<EmailMessageXinWnd>() == null)
            {
                obj.AddComponent<EmailMessageXinWnd>();
            }
            obj.SetActive(true);
            List<FollowNotice_Struct> systemPushArr = SystemPushArr;
            EmailMessageXinWnd email2 = obj.GetComponent<EmailMessageXinWnd>();
            email2.mEmailId = systemPushArr[id].RoleId;
            email2.mEmailtype = systemPushArr[id].Type;
            email2.handle = systemPushArr[id].Sex;
            email2.ck = systemPushArr[id].RoleName;
            email2.Init();
            if (email2.mEmailtype == 1)
            {
                email2.mNameLabel.text = systemPushArr[id].RoleName + "头像更新了";
            }
            if (email2.mEmailtype == 2)
            {
                email2.mNameLabel.text = systemPushArr[id].RoleName + "语音更新了";
            }
            if (email2.mEmailtype == 3)
            {
                email2.mNameLabel.text = systemPushArr[id].RoleName + "生活照更新了";
            }
            if (email2.mEmailtype == 4)
            {
                email2.mNameLabel.text = systemPushArr[id].RoleName + "自制关卡更新了";
            }
            
            DateTime dt_1970 = U.ConvertIntDateTime(Convert.ToInt64(systemPushArr[id].NowTime) * 1000);
            email2.TimeLabel.text = dt_1970.ToString();
            IconInit(obj, email2.mEmailId);
        }
    }
    #endregion
    private void OnUpdateItem(GameObject go, int index, int realIndex)
    {
        // realIndex can be negative; Abs maps -3 to list index 3.
        int itemIndex = Math.Abs(realIndex);
        EmailmessageInit(go, itemIndex);
    }
    #region

    private GameObject mExchangeRecordUI;
    private GameObject mDelBtn;
    private UILabel mName;
    private UILabel mYue;
    private UILabel mRi;
    private UILabel mShi;
    private UILabel mFen;
    private UILabel mNum;
    private UILabel mIconName;
    private UILabel mRedeemCode;

    public void GoPostation(int num, GameObject go)
    {
        // Only y changes with num, and z is 0: num 2 gives (0, 400, 0).
        go.transform.localPosition = new Vector3(0f, num * 200);
    }
    #endregion
}
