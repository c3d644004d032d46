/*
 * Drives a three-tab flower ranking window: a received-flowers ranking, a feed of gift entries,
 * and a sent-flowers ranking. Each tab has its own scroll panel whose rows are recycled by an NGUI
 * UIWrapContent. Clicking a tab sets clickTable, which every later step reads. SetLabel rewrites
 * the column headers, SetShow restyles the buttons and switches panels, SetInfoData fills the
 * first ten rows and widens the wrap range, and the wrap callbacks send recycled rows back through
 * SetData. Clicking a role name sends a player-info request, and the exchange button hands over to
 * the shop window.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// 排行榜界面窗口
/// </summary>
public class FlowerWnd : Window<FlowerWnd>
{
    /// <summary>
    /// 点击单元格
    /// </summary>
    private CLICKTABLE clickTable;
    /// <summary>
    /// 3按钮集合
    /// </summary>
    private List<GameObject> btnList;
    /// <summary>
    /// Column header labels found under "Explain". SetLabel writes indices 0 to 2, so this node
    /// needs at least three entries.
    /// </summary>
    private List<GameObject> mExplan;
    /// <summary>
    /// 字标签
    /// </summary>
    private UILabel stubbleLibraryLabel;
    /// <summary>
    /// 排行面板集合
    /// </summary>
    private List<GameObject> panList;
    /// <summary>
    /// List built from FlowPanels. Only element 0 is used: its UIWrapContent and its first ten
    /// children are the feed rows.
    /// </summary>
    private List<GameObject> panLists;
    /// <summary>
    /// 面板
    /// </summary>
    private GameObject mPanel;
    /// <summary>
    /// Scroll panel for the feed tab. It is active only while clickTable is DYNAMIC; mPanel is the
    /// received-ranking panel and flowerPanel the sent-ranking one.
    /// </summary>
    private GameObject mPanels;
    /// <summary>
    /// Wrap controller of the received-ranking rows; SetShow points its callback at OnUpdateItem.
    /// </summary>
    private UIWrapContent _wrapScript;
    /// <summary>
    /// Wrap controller of the feed rows; SetShow points its callback at OnUpdateItem_dyc.
    /// </summary>
    private UIWrapContent _wrapScript_Dyn;
    /// <summary>
    /// 守护
    /// </summary>
    public List<Flowers_Struct> guard;
    /// <summary>
    /// 动态
    /// </summary>
    public List<Flowers_Struct> dynamic;
    /// <summary>
    /// 鲜花
    /// </summary>
    private GameObject flowerPanel;
    /// <summary>
    /// Wrap controller of the sent-ranking rows; SetShow points its callback at
    /// OnUpdateItem_flower.
    /// </summary>
    private UIWrapContent _wrapScript_Flower;
    private List<GameObject> flowerPanelList;
    /// <summary>
    /// 鲜花
    /// </summary>
    public List<Flowers_Struct> flowerList;
    /// <summary>
    /// Each flag stays true until the first click on its tab. SendProtocal(2) and SendProtocal(3)
    /// therefore run at most once per window instance, and flowerList is sorted only at that
    /// moment.
    /// </summary>
    private bool isOneDynamic = true;
    private bool isOneFlower = true;

    public override string PrefabName
    {
        get
        {
            return "FlowerWnd";
        }
    }
    // Use this for initialization
    protected override bool OnOpen()
    {
        // Init must come first, because every later call uses the controls and wrap scripts it
        // looks up.
        Init();

        Player.getPlayerSelfCardManager().SendProtocal(1);
        // Sorts guard over its whole index range, 0 to Count - 1. An empty list passes the range 0
        // to -1.
        Player.getPlayerSelfCardManager().QuickSortFunction(guard, 0, guard.Count - 1);
        // Passing a null button leaves the selected button unstyled. The other two buttons are
        // still reset, and the panel for clickTable is still configured.
        SetShow(null, 0);
        SetInfoData(0);
        return base.OnOpen();
    }
    /// <summary>
    /// 初始化
    /// </summary>
    private void Init()
    {
        stubbleLibraryLabel = Control("StubbleLibraryLabel").GetComponent<UILabel>();
        // SetShow restyles btnList[i] by tab index. Positions 0, 1 and 2 must therefore be the
        // guard, feed and send tabs, matching the keys passed in All_Btn_Click.
        btnList = PublicMethod.Instance.Get_Obj_List(Control("BtnList"));
        mExplan = PublicMethod.Instance.Get_Obj_List(Control("Explain"));
        BtnList_Event(btnList);
        mPanel = Control("FlowPanel");
        mPanels = Control("FlowPanels");
        panLists = PublicMethod.Instance.Get_Obj_List(mPanels);
        panList = PublicMethod.Instance.Get_Obj_List(mPanel);
        // The first listed child of each panel carries the UIWrapContent and the pre-placed rows
        // that SetInfoData fills.
        _wrapScript = panList[0].GetComponent<UIWrapContent>();
        _wrapScript_Dyn = panLists[0].GetComponent<UIWrapContent>();
        //鲜花
        flowerPanel = Control("FlowPanel2");
        flowerPanelList = PublicMethod.Instance.Get_Obj_List(flowerPanel);
        _wrapScript_Flower = flowerPanelList[0].GetComponent<UIWrapContent>();
    }
    /// <summary>
    /// Label colour for unselected tab buttons: RGB 16, 83, 169, scaled into Unity's 0 to 1 range.
    /// </summary>
    Color btnBlue = new Color((16f / 255f), (83f / 255f), (169f / 255f), 1);
    /// <summary>
    /// 点击事件集合
    /// </summary>
    /// <param name="btnList"></param>
    private void BtnList_Event(List<GameObject> btnList)
    {
        foreach (GameObject go in btnList)
        {
            // Every button shares one handler that dispatches on the GameObject name. A button
            // renamed in the prefab falls through to the default case and does nothing.
            UIEventListener.Get(go).onClick = this.All_Btn_Click;
        }
    }
    /// <summary>
    /// 点击事件集合
    /// </summary>
    /// <param name="go"></param>
    private void All_Btn_Click(GameObject go)
    {
        switch (go.name)
        {
            case "ExchangeBtn":
                Log4NetUitl.unityLog("兑换", null);
                ExchangeClick(go);
                break;
            case "BtnClose":
                this.Close(true);
                Log4NetUitl.unityLog("关闭窗口", null);
                break;
            case "GuardBtn":
                // clickTable must be set before SetLabel, SetShow and SetInfoData, since all three
                // branch on it.
                clickTable = CLICKTABLE.GUARD;
                stubbleLibraryLabel.text = "守护";
                stubbleLibraryLabel.transform.GetChild(0).GetComponent<UILabel>().text = "守护";
                this.SetLabel(clickTable);
                SetShow(go, 0);
                SetInfoData(0);
                // Scrolls back to the top, so the tab always starts at rank 1 after switching.
                mPanel.GetComponent<UIScrollView>().ResetPosition();
                Log4NetUitl.unityLog("守护", null);
                break;
            case "DynamicBtn":
                clickTable = CLICKTABLE.DYNAMIC;
                //动态
                if (isOneDynamic)
                {
                    // Runs only on the first feed click; later clicks reuse whatever dynamic
                    // holds.
                    Player.getPlayerSelfCardManager().SendProtocal(2);
                    isOneDynamic = false;
                }
                stubbleLibraryLabel.text = "动态";
                stubbleLibraryLabel.transform.GetChild(0).GetComponent<UILabel>().text = "动态";
                this.SetLabel(clickTable);
                SetShow(go, 1);
                SetInfoData(1);
                mPanels.GetComponent<UIScrollView>().ResetPosition();
                Log4NetUitl.unityLog("动态", null);
                break;
            case "SendFlowersBtn":
                clickTable = CLICKTABLE.FLOWERS;
                //鲜花
                if (isOneFlower)
                {
                    Player.getPlayerSelfCardManager().SendProtocal(3);
                    // The sort runs only once, straight after SendProtocal(3). Later changes to
                    // flowerList are shown in the order they already have.
                    Player.getPlayerSelfCardManager().QuickSortFunction(flowerList, 0, flowerList.Count - 1);
                    isOneFlower = false;
                }
                stubbleLibraryLabel.text = "献花";
                stubbleLibraryLabel.transform.GetChild(0).GetComponent<UILabel>().text = "献花";
                this.SetLabel(clickTable);
                SetShow(go, 2);
                SetInfoData(2);
                flowerPanel.GetComponent<UIScrollView>().ResetPosition();
                Log4NetUitl.unityLog("献花", null);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// 设置面板展示2
    /// </summary>
    /// <param name="go"></param>
    private void SetShow(GameObject go, int key)
    {
        // i is the tab position. The clicked button gets the selected sprite and a white shadowed
        // label. Every other button among the first three gets the unselected sprite, btnBlue and
        // no effect.
        for (int i = 0; i < 3; i++)
        {
            if (key == i)
            {
                if (go!=null)
                {
                    go.transform.GetComponent<UISprite>().spriteName = "haoyou_03";
                    go.transform.GetComponentInChildren<UILabel>().color = Color.white;
                    go.transform.GetComponentInChildren<UILabel>().effectStyle = UILabel.Effect.Shadow;
                }
            }
            else
            {
                btnList[i].transform.GetComponent<UISprite>().spriteName = "haoyou_04";
                btnList[i].transform.GetComponentInChildren<UILabel>().color = btnBlue;
                btnList[i].transform.GetComponentInChildren<UILabel>().effectStyle = UILabel.Effect.None;
            }
        }
        // Each branch hooks its wrap callback and resets the wrap to ten rows, since minIndex -9
        // covers realIndex 0 down to -9, with a row spacing of 97. The wrap is left disabled for
        // SetInfoData, and only the active panel is shown.
        if (clickTable == CLICKTABLE.GUARD)
        {
            _wrapScript.onInitializeItem = OnUpdateItem;
            _wrapScript.enabled = false;
            _wrapScript.cullContent = false;
            _wrapScript.minIndex = -9;
            _wrapScript.itemSize = 97;
            mPanel.SetActive(true);
            mPanels.SetActive(false);
            flowerPanel.SetActive(false);
        }
        else if (clickTable == CLICKTABLE.DYNAMIC)
        {
            //需要UIWrapContent组件
            _wrapScript_Dyn.onInitializeItem = OnUpdateItem_dyc;
            _wrapScript_Dyn.enabled = false;
            _wrapScript_Dyn.cullContent = false;
            _wrapScript_Dyn.minIndex = -9;
            _wrapScript_Dyn.itemSize = 97;
            mPanels.SetActive(true);
            mPanel.SetActive(false);
            flowerPanel.SetActive(false);
        }
        else if (clickTable == CLICKTABLE.FLOWERS)
        {
            //需要UIWrapContent组件
            _wrapScript_Flower.onInitializeItem = OnUpdateItem_flower;
            _wrapScript_Flower.enabled = false;
            _wrapScript_Flower.cullContent = false;
            _wrapScript_Flower.minIndex = -9;
            _wrapScript_Flower.itemSize = 97;
            flowerPanel.SetActive(true);
            mPanel.SetActive(false);
            mPanels.SetActive(false);
        }
    }
    /// <summary>
    /// 设置面板暑数据
    /// </summary>
    /// <param name="key"></param>
    private void SetInfoData(int key)
    {
        if (clickTable == CLICKTABLE.GUARD)
        {
            // Fills up to ten pre-placed child rows directly. When there are fewer entries, the
            // remaining rows keep whatever they showed before.
            for (int i = 0; i < 10; i++)
            {
                if (guard.Count > i)
                {
                    GameObject obj = panList[0].transform.GetChild(i).gameObject;
                    SetData(i, obj);
                }
            }
            // More than ten entries need recycled rows. The wrap is disabled, the panel scrolled
            // to the top, and the range set from 0 down to -(Count - 1) before the wrap is
            // re-enabled with culling. For example, 25 entries give minIndex -24, so rows receive
            // realIndex 0 to -24.
            if (guard.Count > 10)
            {
                _wrapScript.enabled = false;
                _wrapScript.cullContent = false;
                mPanel.GetComponent<UIScrollView>().ResetPosition();
                _wrapScript.minIndex = -guard.Count + 1;
                _wrapScript.itemSize = 97;
                _wrapScript.enabled = true;
                _wrapScript.cullContent = true;
                Log4NetUitl.unityLog(_wrapScript.minIndex + "滑动的索引号", null);
            }
            else
            {
                // With ten entries or fewer the wrap stays disabled from SetShow, so only the
                // directly filled rows are used.
                mPanel.GetComponent<UIScrollView>().ResetPosition();
            }
        }
        else if (clickTable == CLICKTABLE.DYNAMIC)
        {
            //动态
            if (dynamic!=null)
            {
                // dynamic can be null here. In that case no row is touched and only the scroll
                // position is reset below.
                for (int i = 0; i < 10; i++)
                {
                    if (dynamic.Count > i)
                    {
                        GameObject obj = panLists[0].transform.GetChild(i).gameObject;
                        SetData(i, obj);
                    }
                }
            }
            if (dynamic != null && dynamic.Count > 10)
            {
                _wrapScript_Dyn.enabled = false;
                _wrapScript_Dyn.cullContent = false;
                mPanels.GetComponent<UIScrollView>().ResetPosition();
                _wrapScript_Dyn.minIndex = -dynamic.Count + 1;
                _wrapScript_Dyn.itemSize = 97;
                _wrapScript_Dyn.enabled = true;
                _wrapScript_Dyn.cullContent = true;
                Log4NetUitl.unityLog(_wrapScript_Dyn.minIndex + "滑动的索引号", null);
            }
            else
            {
                mPanels.GetComponent<UIScrollView>().ResetPosition();
            }
        }
        else if (clickTable == CLICKTABLE.FLOWERS && flowerList != null)
        {
            // This branch is reached only when flowerList is non-null. A null list skips both the
            // fill and the scroll reset for this tab.
            for (int i = 0; i < 10; i++)
            {
                if (flowerList.Count > i)
                {
                    GameObject obj = flowerPanelList[0].transform.GetChild(i).gameObject;
                    SetData(i, obj);
                }
            }
            if (flowerList.Count > 10)
            {
                _wrapScript_Flower.enabled = false;
                _wrapScript_Flower.cullContent = false;
                flowerPanel.GetComponent<UIScrollView>().ResetPosition();
                _wrapScript_Flower.minIndex = -flowerList.Count + 1;
                _wrapScript_Flower.itemSize = 97;
                _wrapScript_Flower.enabled = true;
                _wrapScript_Flower.cullContent = true;
                Log4NetUitl.unityLog(_wrapScript_Flower.minIndex + "滑动的索引号", null);
            }
            else
            {
                flowerPanel.GetComponent<UIScrollView>().ResetPosition();
            }
        }
    }
    private void OnUpdateItem(GameObject go, int index, int realIndex)
    {
        // The wrap counts rows downward with a negative realIndex, so its absolute value is the
        // list index. For example, realIndex -12 shows entry 12.
        int n = Math.Abs(realIndex);
        Log4NetUitl.unityLog("realIndex = " + realIndex + "ID" + n, null);
        SetData(n, go);
    }
    /// <summary>
    /// 动态
    /// </summary>
    private void OnUpdateItem_dyc(GameObject go, int index, int realIndex)
    {
        // Same mapping as OnUpdateItem. SetData reads dynamic here because clickTable is DYNAMIC
        // while this wrap is active.
        int n = Math.Abs(realIndex);
        Log4NetUitl.unityLog("realIndex = " + realIndex + "ID" + n, null);
        SetData(n, go);
    }
    /// <summary>
    ///鲜花
    /// </summary>
    private void OnUpdateItem_flower(GameObject go, int index, int realIndex)
    {
        // Same mapping as OnUpdateItem. SetData reads flowerList because clickTable is FLOWERS
        // while this wrap is active.
        int n = Math.Abs(realIndex);
        Log4NetUitl.unityLog("realIndex = " + realIndex + "ID" + n, null);
        SetData(n, go);
    }
    /// <summary>
    /// 设置数据
    /// </summary>
    /// <param name="i"></param>
    /// <param name="obj"></param>
    private void SetData(int i, GameObject obj)
    {
        Log4NetUitl.unityLog(i + "数据索引", null);

        // Indexes the list chosen by clickTable with no bounds check. Callers keep i below Count:
        // the direct fill checks Count, and the wrap range ends at Count - 1.
        if (clickTable == CLICKTABLE.GUARD)
        {
            // A FowersSex of 0 picks one sex icon; any other value picks the other.
            if (guard[i].FowersSex == 0)
            {
                Log4NetUitl.unityLog("男", null);
                obj.transform.FindChild("SexIcon").GetComponent<UISprite>().spriteName = "haoyou_10";
            }
            else
            {
                Log4NetUitl.unityLog("女", null);
                obj.transform.FindChild("SexIcon").GetComponent<UISprite>().spriteName = "haoyou_09";
            }
            obj.transform.FindChild("ID").GetComponent<UILabel>().text = guard[i].FlowersRoleId.ToString();
            obj.transform.FindChild("FlowerNumItem").GetComponent<UILabel>().text = guard[i].FlowersNum.ToString();
            //名字
            UILabel roleName = obj.transform.FindChild("RoleName").GetComponent<UILabel>();
            roleName.text = guard[i].FlowersName.ToString();
            // OpenSeeUIClick reads the role ID back from the sibling ID label set above, so
            // RoleName and ID must stay children of the same row.
            UIEventListener.Get(roleName.gameObject).onClick = OpenSeeUIClick;
            // The rank shown is one-based: entry 0 is displayed as 1.
            obj.transform.FindChild("Num").GetComponent<UILabel>().text = (i + 1).ToString();
            // Alpha is restored because a recycled row may have had its medal hidden by the
            // default case when it last showed a lower rank.
            obj.transform.FindChild("RankNum").GetComponent<UISprite>().alpha = 1;
            // The top three ranks each get a medal sprite and a brown number. From rank 4 onward
            // the medal is hidden and the number turns blue.
            switch (i)
            {
                case 0:
                    obj.transform.FindChild("RankNum").GetComponent<UISprite>().spriteName = "xianhua_03";
                    obj.transform.FindChild("Num").GetComponent<UILabel>().color = new Color(117f / 255f, 58f / 255f, 8f / 255f, 1);
                    break;
                case 1:
                    obj.transform.FindChild("RankNum").GetComponent<UISprite>().spriteName = "xianhua_04";
                    obj.transform.FindChild("Num").GetComponent<UILabel>().color = new Color(117f / 255f, 58f / 255f, 8f / 255f, 1);
                    break;
                case 2:
                    obj.transform.FindChild("RankNum").GetComponent<UISprite>().spriteName = "xianhua_05";
                    obj.transform.FindChild("Num").GetComponent<UILabel>().color = new Color(117f / 255f, 58f / 255f, 8f / 255f, 1);
                    break;
                default:
                    obj.transform.FindChild("RankNum").GetComponent<UISprite>().alpha = 0;
                    obj.transform.FindChild("Num").GetComponent<UILabel>().color =new Color(45f/255f,79f/255f,135f/255f,1);
                    break;
            }
            obj.SetActive(true);
        }
        else if (clickTable == CLICKTABLE.DYNAMIC)
        {
            UILabel roleName = obj.transform.FindChild("RoleName").GetComponent<UILabel>();
            roleName.text = dynamic[i].FlowersName.ToString();
            UIEventListener.Get(roleName.gameObject).onClick = OpenSeeUIClick;
            // English puts the count before a single localized phrase, while other languages place
            // it between two. For example, a count of 5 gives 5 followed by the localized text, or
            // localized 赠送了, then 5, then localized 朵鲜花！.
            if (Global.localizationType == (int)Global.Language.English)
            {
                string str = "赠送了朵鲜花！";
                str = LocalizationUtil.getKey(str);
                obj.transform.FindChild("FlowerNumItem").GetComponent<UILabel>().text = dynamic[i].FlowersNum + str;
            }
            else
            {
                string str = "赠送了";
                str = LocalizationUtil.getKey(str);
                string str2 = "朵鲜花！";
                str2 = LocalizationUtil.getKey(str2);
                obj.transform.FindChild("FlowerNumItem").GetComponent<UILabel>().text = str + dynamic[i].FlowersNum.ToString() + str2;
            }
            obj.transform.FindChild("ID").GetComponent<UILabel>().text = dynamic[i].FlowersRoleId.ToString();
            // Type 1 shows the entry's own TypeName; any other type shows the fixed 自制关卡 label.
            if (dynamic[i].Type == 1)
            {
                obj.transform.FindChild("TypeLabel").GetComponent<UILabel>().text = dynamic[i].TypeName;
            }
            else
            {
                obj.transform.FindChild("TypeLabel").GetComponent<UILabel>().text = "自制关卡";
            }
            // Time is multiplied by 1000 before conversion, so it is read as seconds and passed on
            // as milliseconds. On this tab the Num label, which shows the rank on the other tabs,
            // holds the time.
            DateTime time = U.ConvertIntDateTime(Convert.ToInt64(dynamic[i].Time) * 1000);
            obj.transform.FindChild("Num").GetComponent<UILabel>().text = time.ToString("yyyy/M/d H:mm");
            obj.SetActive(true);
        }
        else if (clickTable == CLICKTABLE.FLOWERS)
        {
            // Uses the same layout and rank styling as the guard branch, but reads flowerList.
            Flowers_Struct flower = flowerList[i];
            if (flower.FowersSex == 0)
            {
                Log4NetUitl.unityLog("男", null);
                obj.transform.FindChild("SexIcon").GetComponent<UISprite>().spriteName = "haoyou_10";
            }
            else
            {
                Log4NetUitl.unityLog("女", null);
                obj.transform.FindChild("SexIcon").GetComponent<UISprite>().spriteName = "haoyou_09";
            }
            obj.transform.FindChild("ID").GetComponent<UILabel>().text = flower.FlowersRoleId.ToString();
            obj.transform.FindChild("FlowerNumItem").GetComponent<UILabel>().text = flower.FlowersNum.ToString();
            //名字
            UILabel roleName = obj.transform.FindChild("RoleName").GetComponent<UILabel>();
            roleName.text = flower.FlowersName.ToString();
            UIEventListener.Get(roleName.gameObject).onClick = OpenSeeUIClick;
            obj.transform.FindChild("Num").GetComponent<UILabel>().text = (i + 1).ToString();
            obj.transform.FindChild("RankNum").GetComponent<UISprite>().alpha = 1;
            switch (i)
            {
                case 0:
                    obj.transform.FindChild("RankNum").GetComponent<UISprite>().spriteName = "xianhua_03";
                    obj.transform.FindChild("Num").GetComponent<UILabel>().color = new Color(117f / 255f, 58f / 255f, 8f / 255f, 1);
                    break;
                case 1:
                    obj.transform.FindChild("RankNum").GetComponent<UISprite>().spriteName = "xianhua_04";
                    obj.transform.FindChild("Num").GetComponent<UILabel>().color = new Color(117f / 255f, 58f / 255f, 8f / 255f, 1);
                    break;
                case 2:
                    obj.transform.FindChild("RankNum").GetComponent<UISprite>().spriteName = "xianhua_05";
                    obj.transform.FindChild("Num").GetComponent<UILabel>().color = new Color(117f / 255f, 58f / 255f, 8f / 255f, 1);
                    break;
                default:
                    obj.transform.FindChild("RankNum").GetComponent<UISprite>().alpha = 0;
                    obj.transform.FindChild("Num").GetComponent<UILabel>().color = new Color(45f / 255f, 79f / 255f, 135f / 255f, 1);
                    break;
            }
            obj.SetActive(true);
        }
    }
    /// <summary>
    /// 查看玩家资料
    /// </summary>
    /// <param name="go"></param>
    private void OpenSeeUIClick(GameObject go)
    {
        // The ID is taken from the clicked name's parent row; long.Parse throws if that label is
        // not a number.
        long RoleID = long.Parse(go.transform.parent.FindChild("ID").GetComponent<UILabel>().text);
        // Clicking one's own name shows a message instead of sending the info request.
        if (RoleID==Player.RoleID)
        {
            Window<MessageBoxWnd>.Instance.Show("您不能查看自己", MessageBoxWnd.StyleExt.Alpha);
        }
        else
        {
            GetPlayerInfoByIdCTOS data = new GetPlayerInfoByIdCTOS(RoleID);
            LinkWriteOnlyPacket.writePacket(Player.Ip, data.getWriteData());
        }
    }
    /// <summary>
    /// 设置字标签
    /// </summary>
    private void SetLabel(CLICKTABLE clickTable)
    {
        // The feed tab hides every header. The two ranking tabs show them and differ only in the
        // second header: received count versus sent count.
        switch (clickTable)
        {
            case CLICKTABLE.GUARD:
                for (int i = 0; i < mExplan.Count; i++)
                {
                    mExplan[i].SetActive(true);
                }
                mExplan[0].GetComponent<UILabel>().text = "排名";
                mExplan[1].GetComponent<UILabel>().text = "接收花数";
                mExplan[2].GetComponent<UILabel>().text = "角色名称";
                break;
            case CLICKTABLE.DYNAMIC:
                for (int i = 0; i < mExplan.Count; i++)
                {
                    mExplan[i].SetActive(false);
                }
                break;
            case CLICKTABLE.FLOWERS:
                for (int i = 0; i < mExplan.Count; i++)
                {
                    mExplan[i].SetActive(true);
                }
                mExplan[0].GetComponent<UILabel>().text = "排名";
                mExplan[1].GetComponent<UILabel>().text = "送出花数";
                mExplan[2].GetComponent<UILabel>().text = "角色名称";
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// 兑换
    /// </summary>
    /// <param name="go"></param>
    private void ExchangeClick(GameObject go)
    {
        // Closes the shop, any open upload-record or user-info window, and this window. It then
        // opens the shop if it is not present and switches it to its YeZi tab.
        Window<ShoppingWnd>.Instance.Close(true);
        if (Window<UploadRecordWnd>.Exist)
        {
            Window<UploadRecordWnd>.Instance.Close(true);
        }
        if (Window<UserinformationWnd>.Exist)
        {
            Window<UserinformationWnd>.Instance.Close(true);
        }
        this.Close(true);
        if (!Window<ShoppingWnd>.Exist)
        {
            Window<ShoppingWnd>.Instance.Open();
        }
        Window<ShoppingWnd>.Instance.YeZiBtnClick(Window<ShoppingWnd>.Instance.mYeZiBtn.gameObject);
    }
}
