/*
 * Runs the club window. On open it checks a level gate, finds each child control by name and binds
 * click handlers. It then switches between sub-panels by turning their GameObjects on and off:
 * club list, creation, badge picker, club info, member list, management, settings, applications,
 * profile view and help history. Data comes in through public methods such as OpenTeamWnd,
 * SetTeamListNew, TeamHelp, SQList and SetHelpData, which fill NGUI grids by reusing existing
 * child rows and cloning a template row when more are needed. Requests go out through the
 * TeamManager singleton or as packets written to Player.Ip, and private fields carry state between
 * clicks: the pending badge id, the open text popup type, the selected member row, the pending
 * join level, the help page and seeType.
 */
using UnityEngine;
using System.Collections.Generic;

public class TeamWnd : Window<TeamWnd>
{
    public override string PrefabName
    {
        get
        {
            return "TeamWnd";
        }
    }

    /// <summary>
    /// The level gate runs before any control lookup. When it fails, the window closes itself at
    /// once and the start window is shown again, so initTransform never runs and none of the fields
    /// it assigns are set on that path.
    /// </summary>
    protected override bool OnOpen()
    {
        // The same id is passed to GetOpenLevel just below, so the message names the level that
        // this check requires.
        if (!ManagerClass<OpenLevelManager>.Instance.OpenLevel(46))
        {
            string strText = string.Format(string.Format("社团将于Lv.{0}开放", ManagerClass<OpenLevelManager>.Instance.GetOpenLevel(46)));
            Window<MessageBoxWnd>.Instance.Show(strText, MessageBoxWnd.StyleExt.Alpha);
            Close(true);
            Window<GameStartWnd>.Instance.Show();
            return base.OnOpen();
        }


        // Hiding the start window here pairs with CloseWndClick, which shows it again when this
        // window is closed.
        if (Window<GameStartWnd>.Exist)
        {
            Window<GameStartWnd>.Instance.Hide();
        }
        // initTransform has to run before any public fill method such as OpenTeamWnd, SQList or
        // TeamHelp, because those methods use the fields it assigns.
        initTransform();
        return base.OnOpen();
    }

    protected override bool OnClose()
    {
        // The manager is told about the close before the base class finishes closing the window.
        Singleton<TeamManager>.Instance.OnCloseWnd();
        return base.OnClose();
    }

    /// <summary>
    /// 初始化物体
    /// </summary>
    void initTransform()
    {
        // Each lookup goes through Control by child name, so renaming a child in the prefab breaks
        // the matching line here. All lookups come before the handler bindings further down,
        // because those bindings pass these fields to UIEventListener.Get.
        CloseWndBtn = Control("CloseWndBtn");
        TeamListGrid = Control("TeamListGrid").GetComponent<UIGrid>();
        CreatTeamBtn = Control("CreatTeamBtn");
        FollowTeamBtn = Control("FollowTeamBtn");
        ItemTeamInfo = Control("ItemTeamInfo");

        TeamListUI = Control("TeamListUI");

        // ====================================================
        CloseCreateBtn = Control("CloseCreateBtn");
        TeamNameInput = Control("TeamNameInput").GetComponent<UIInput>();
        BadgeSprite = Control("BadgeSprite").GetComponent<UISprite>();
        ChangeBadgeBtn = Control("ChangeBadgeBtn");
        ConsumeSprite = Control("ConsumeSprite").GetComponent<UISprite>();
        CosnumeCountLabel = Control("CosnumeCountLabel").GetComponent<UILabel>();
        CreateBtn = Control("CreateBtn");

        CreateTeamUI = Control("CreateTeamUI");

        // ========================================================
        CloseChoseBtn = Control("CloseChoseBtn");
        Badge1 = Control("Badge1").GetComponent<UISprite>();
        CloseGrid = Control("CloseGrid").GetComponent<UIGrid>();
        ChoseOkBtn = Control("ChoseOkBtn");

        ChoseBadgeUI = Control("ChoseBadgeUI");

        // =================================================
        FounderIdLabel = Control("FounderIdLabel").GetComponent<UILabel>();
        PeopleCountLabel = Control("PeopleCountLabel").GetComponent<UILabel>();
        TeamLevelLabel = Control("TeamLevelLabel").GetComponent<UILabel>();
        TeamExpLabel = Control("TeamExpLabel").GetComponent<UILabel>();
        TeamExpSlider = Control("TeamExpSlider").GetComponent<UISlider>();
        ChangeNameBtn = Control("ChangeNameBtn");
        TeamNameLabel = Control("TeamNameLabel").GetComponent<UILabel>();
        InfoBadgeSprite = Control("InfoBadgeSprite").GetComponent<UISprite>();
        TeamNoticeLabel = Control("TeamNoticeLabel").GetComponent<UILabel>();
        ChangeNoticeBtn = Control("ChangeNoticeBtn");
        DisSolveTeamLabel = Control("DisSolveTeamLabel").GetComponent<UILabel>();
        DisSolveTeamBtn = Control("DisSolveTeamBtn");
        CloseTeamInfoBtn = Control("CloseTeamInfoBtn");

        TeamInfoUI = Control("TeamInfoUI");
        // =============================================
        ClosePeopleBtn = Control("ClosePeopleBtn");
        PeopleListGrid = Control("PeopleListGrid").GetComponent<UIGrid>();
        ItemPeopleInfo = Control("ItemPeopleInfo");

        PeopleListUI = Control("PeopleListUI");
        // =============================================
        Popup2WindowUI = Control("Popup2WindowUI");
        Popup2WindowUI2 = Control("Popup2WindowUI2");
        TextInput = Control("TextInput").GetComponent<UIInput>();
        TextInput2 = Control("TextInput2").GetComponent<UIInput>();
        CommitBtn = Control("CommitBtn");
        CommitBtn2 = Control("CommitBtn2");
        ClosePopup2WindowBtn = Control("ClosePopup2WindowBtn");
        ClosePopup2WindowBtn2 = Control("ClosePopup2WindowBtn2");

        // ============================================
        FounderManageUI = Control("FounderManageUI");
        CloseManageBtn = Control("CloseManageBtn");
        ManageItemInfo = Control("ManageItemInfo");
        ManageGrid = Control("ManageGrid").GetComponent<UIGrid>();
        // ============================================
        TeamActivityBtn = Control("TeamActivityBtn");
        TeamHelpBtn = Control("TeamHelpBtn");
        TeamSkillBtn = Control("TeamSkillBtn");
        TeamSettingBtn = Control("TeamSettingBtn");
        TeamManageBtn = Control("TeamManageBtn");
        TeamNullBtn = Control("TeamNullBtn");

        TeamSettingUI = Control("TeamSettingUI");
        SettingTypeLabel = Control("SettingTypeLabel").GetComponent<UILabel>();
        SettingLevelLabel = Control("SettingLevelLabel").GetComponent<UILabel>();
        SettingLevelLabel = Control("SettingLevelLabel").GetComponent<UILabel>();
        CutLevelBtn = Control("CutLevelBtn");
        AddLevelBtn = Control("AddLevelBtn");
        CancelSettingBtn = Control("CancelSettingBtn");
        OKSettingBtn = Control("OKSettingBtn");
        SeePerBtn = Control("SeePerBtn");
        Dynamic = Control("Dynamic");
       

        SQListUI = Control("SQListUI");
        SQBtn = Control("SQBtn");
        SQGrid = Control("SQGrid").GetComponent<UIGrid>();
        ItemSQInfo = Control("ItemSQInfo");
        CloseSQListBtn = Control("CloseSQListBtn");
        NumLabel = Control("NumLabel").GetComponent<UILabel>();

        // ============================================
        SeeUI = Control("SeeUI");
        CloseSeeUIBtn = Control("CloseSeeUIBtn");
        FollowBtn = Control("FollowBtn").GetComponent<UITexture>();
        ORSprite = Control("ORSprite");
        SeeNameLabel = Control("SeeNameLabel").GetComponent<UILabel>();
        SexSprite = Control("SexSprite").GetComponent<UISprite>();
        autographLabel = Control("autographLabel").GetComponent<UILabel>();

        // ==============================================
        mHelpListUI = Control("HelpListUI");
        mHelpListBtn = Control("HelpListBtn");
        mUpBtn = Control("UpBtn");
        mDownBtn = Control("DownBtn");
        mCloseHelpBtn = Control("CloseHelpBtn");
        mHelpListGrid = Control("HelpListGrid").GetComponent<UIGrid>();
        mSearch = Control("Search").GetComponent<UIInput>();
        mSearchBtn = Control("SearchBtn");
        //// ==============================================   

        UIEventListener.Get(CloseWndBtn).onClick = CloseWndClick;

        // Each onClick assignment replaces the handler already on that object, so binding again on
        // a later open does not stack calls.
        UIEventListener.Get(CreatTeamBtn).onClick = CreatTeamClick;
        UIEventListener.Get(FollowTeamBtn).onClick = FollowTeamClick;

        UIEventListener.Get(CloseCreateBtn).onClick = CloseCreateClick;
        UIEventListener.Get(ChangeBadgeBtn).onClick = ChangeBadgeClick;
        UIEventListener.Get(CreateBtn).onClick = CreateClick;

        UIEventListener.Get(CloseChoseBtn).onClick = CloseChoseClick;
        UIEventListener.Get(ChoseOkBtn).onClick = ChoseOkClick;

        UIEventListener.Get(ChangeNameBtn).onClick = ChangeNameClick;
        UIEventListener.Get(ChangeNoticeBtn).onClick = ChangeNoticeClick;
        UIEventListener.Get(TeamActivityBtn).onClick = TeamActivityClick;
        UIEventListener.Get(TeamHelpBtn).onClick = TeamHelpClick;
        UIEventListener.Get(TeamSkillBtn).onClick = TeamSkillClick;
        UIEventListener.Get(TeamSettingBtn).onClick = TeamSettingClick;
        UIEventListener.Get(TeamManageBtn).onClick = TeamManageClick;
        UIEventListener.Get(TeamNullBtn).onClick = TeamNullClick;
        UIEventListener.Get(DisSolveTeamBtn).onClick = DisSolveTeamClick;
        // The info panel's close button shares CloseWndClick, so it closes the whole window rather
        // than only the info panel.
        UIEventListener.Get(CloseTeamInfoBtn).onClick = CloseWndClick;
        UIEventListener.Get(ClosePeopleBtn).onClick = ClosePeopleClick;
        
        // Renaming costs an item. The cost row is chosen by the club's rename count, and its
        // Number field is split on '#' into an item id (sz[0]) and an amount (sz[1]). For example,
        // a Number of "7#30" would look up item 7 and show the localized prefix, then "30", then
        // that item's localized name.
        UIEventListener.Get(CommitBtn2).onClick = delegate(GameObject go)
        {
            string[] sz = Singleton<SNameManager>.Instance.getItem(Singleton<TeamManager>.Instance.GameGang.changNameCount).Number.Split('#');
            string content = "需要消耗";
            content = LocalizationUtil.getKey(content);
            string itemName = Singleton<ItemBaseManager>.Instance.GetItem(int.Parse(sz[0])).Name;
            itemName = LocalizationUtil.getKey(itemName);
            Window<MessageBoxWnd>.Instance.Show(string.Format(content + "{0}{1}", sz[1], itemName));
            // CommitClick is wired to the message box's OK button, so the name length checks only
            // run after the player has accepted the cost prompt.
            Window<MessageBoxWnd>.Instance.OnClickedOk = CommitClick;
        };

        // The notice popup commits straight into CommitClick, with no cost prompt.
        UIEventListener.Get(CommitBtn).onClick = CommitClick;
        UIEventListener.Get(ClosePopup2WindowBtn).onClick = ClosePopup2WindowClcik;
        UIEventListener.Get(ClosePopup2WindowBtn2).onClick = ClosePopup2WindowClcik2;

        UIEventListener.Get(CloseManageBtn).onClick = CloseManageClick;

        UIEventListener.Get(CutLevelBtn).onClick = CutLevelBtnClick;
        UIEventListener.Get(AddLevelBtn).onClick = AddLevelBtnClick;
        UIEventListener.Get(CancelSettingBtn).onClick = CancelSettingBtnClick;
        UIEventListener.Get(OKSettingBtn).onClick = OKSettingClick;
        UIEventListener.Get(SeePerBtn).onClick = SetFounderClick;
        UIEventListener.Get(Dynamic).onClick = ExpelClick;
        UIEventListener.Get(CloseSeeUIBtn).onClick = ReturnClick;
        UIEventListener.Get(SQBtn).onClick = SQClick;
        UIEventListener.Get(CloseSQListBtn).onClick = CloseSQListClick;


        // CreatTeamClick writes a prompt text into the name input's value, so a click on the input
        // empties it before the player types.
        UIEventListener.Get(TeamNameInput.gameObject).onClick = delegate(GameObject go)
        {
            TeamNameInput.value = string.Empty;
        };
       
        UIEventListener.Get(mHelpListBtn).onClick = OpenHelpClick;
        // The notice input is emptied on click in the same way.
        UIEventListener.Get(TextInput.gameObject).onClick = delegate(GameObject go)
        {
            TextInput.value = string.Empty;
        };

        // The club list panel is shown by default. OpenTeamWnd(bool, object) swaps it for the info
        // panel when the player already belongs to a club.
        TeamListUI.SetActive(true);
        Singleton<TeamManager>.Instance.OpenTeamWnd();
        UIEventListener.Get(mSearchBtn).onClick = SearchBtnClick;
    }
    /// <summary>
    /// 监听字数
    /// </summary>
    void TextInputChange()
    {
        // One onChange listener serves both text popups, and local2Type says which input to check.
        // A name longer than 10 characters only raises a warning and stays as typed, leaving
        // CommitClick to reject it. A notice longer than 50 characters is cut before the warning
        // shows.
        if (local2Type == 1)
        {
            if (TextInput2.value.Length > 10)
            {
                Window<MessageBoxWnd>.Instance.Show("社团名称不能超过10个字，请重新输入", MessageBoxWnd.StyleExt.Alpha);
            }
        }
        else
        {
            if (TextInput.value.Length > 50)
            {
                // Substring(0, 50) keeps characters 0 to 49, so a 53-character paste is left with
                // 50.
                TextInput.value = TextInput.value.Substring(0, 50);
                Window<MessageBoxWnd>.Instance.Show("社团公告不能超过50个字，请重新输入", MessageBoxWnd.StyleExt.Alpha);
            }
        }

    }
    void TeamNameInputChange()
    {
        // Listener for the create panel's name input. CreatTeamClick adds it and CloseCreateClick
        // removes it. It warns but never shortens the text, leaving the rejection to CreateClick.
        if (TeamNameInput.value.Length > 10)
        {
            Window<MessageBoxWnd>.Instance.Show("社团名称不能超过10个字，请重新输入", MessageBoxWnd.StyleExt.Alpha);
        }
    }
    /// <summary>
    /// 点击申请列表按钮--v3.5新加
    /// </summary>
    /// <param name="go"></param>
    public void SQClick(GameObject go)
    {
        // Only the founder may ask for the application list. SQList(List<ApplyRole_Struct>) is the
        // method in this class that draws such a list.
        if (Singleton<TeamManager>.Instance.IsFounder())
        {
            Singleton<TeamManager>.Instance.SQList();
        }
        else
        {
            Window<MessageBoxWnd>.Instance.Show("抱歉，您不是团长！", MessageBoxWnd.StyleExt.Alpha);

        }
    }

    /// <summary>
    /// 打开社团信息
    /// 需要判断是否加入社团
    /// </summary>
    /// <param name="isHave">是否有社团 </param>
    /// <param name="data">数据信息</param>
    public void OpenTeamWnd(bool isHave, object data)
    {
        // isHave picks one of the two panels. With a club, data is cast to GameGang_Struct.
        // Without one, data is either null, which leaves the list untouched, or a
        // List<Gang_Struct>. An object of another type makes the as-cast yield null.
        TeamListUI.SetActive(!isHave);
        TeamInfoUI.SetActive(isHave);

        if (isHave)
        {
            GameGang_Struct gameGang = data as GameGang_Struct;

            TeamNameLabel.text = gameGang.gangName;
            FounderIdLabel.text = gameGang.presidentName.ToString();
            PeopleCountLabel.text = gameGang.roleCount + "/" + gameGang.maxRoleCount;
            TeamLevelLabel.text = "Lv." + gameGang.gangLevel;
            // Both the exp text and the slider use the exp required for the current level from the
            // level table. For example, 150 exp against a requirement of 600 shows "150/600" and
            // sets the slider to 0.25.
            TeamExpLabel.text = gameGang.gangExp + "/" + Singleton<SLevelTableManager>.Instance.GetItem(gameGang.gangLevel).Exp;
            TeamExpSlider.value = ((float)gameGang.gangExp / (float)Singleton<SLevelTableManager>.Instance.GetItem(gameGang.gangLevel).Exp);
            TeamNoticeLabel.text = gameGang.notice;

            // The club's icon id is matched against the fixed list from getList(), which holds ids
            // 0 to 6. An id outside that range makes Find return null.
            BadgeStruct badgeStruct = getList().Find(p => p.Id == gameGang.icoId);
            InfoBadgeSprite.spriteName = badgeStruct.Icon;

            // Founders see the dissolve wording and everyone else sees the leave wording.
            // DisSolveTeamClick asks IsFounder again when the button is clicked.
            if (Singleton<TeamManager>.Instance.IsFounder())
            {
                DisSolveTeamLabel.text = "解散社团";
            }
            else
            {
                DisSolveTeamLabel.text = "退出社团";
            }
            //请求心跳
            HeartMessage.Instance.TGP();
        }
        else
        {
            if (data != null)
            {
                List<Gang_Struct> gangList = data as List<Gang_Struct>;

                // Existing child rows are reused in order, and the ItemTeamInfo template is cloned
                // only when the list is longer than the rows present. Each clone is also added to
                // the local grid list so the indexing below stays in step.
                List<Transform> grid = TeamListGrid.GetChildList();
                for (int i = 0; i < gangList.Count; i++)
                {
                    Transform tran = null;
                    if (grid.Count > i)
                    {
                        tran = grid[i];
                    }
                    else
                    {
                        tran = NGUITools.AddChild(TeamListGrid.gameObject, ItemTeamInfo).transform;
                        grid.Add(tran);
                    }

                    Transform nameLabel = tran.FindChild("ItemTeamNameBg/ItemTeamNameLabel");
                    nameLabel.GetComponent<UILabel>().text = gangList[i].GangName;

                    Transform founderName = tran.FindChild("ItemTeamFounderName");
                    founderName.GetComponent<UILabel>().text = gangList[i].RoleName;

                    Transform countLabel = tran.FindChild("ItemPeopleCountLabel");
                    countLabel.GetComponent<UILabel>().text = gangList[i].MemberCount + "/" + gangList[i].MaxMemberCount;

                    Transform applyBtn = tran.FindChild("ApplyForBtn");
                    GameObject btnApplyObj = applyBtn.gameObject;

                    // gangId is a fresh local in each iteration, so each row's closure keeps its
                    // own club id rather than the last one in the loop.
                    long gangId = gangList[i].GangId;
                    // The collider is switched on again at every refill because a reused row may
                    // still have it off from an earlier apply click. Switching it off on click
                    // blocks repeated applications from the same row.
                    btnApplyObj.GetComponent<BoxCollider>().enabled = true;
                    UIEventListener.Get(btnApplyObj).onClick = delegate(GameObject go)
                    {
                        Singleton<TeamManager>.Instance.ApplyForClick(gangId);
                        btnApplyObj.GetComponent<BoxCollider>().enabled = false;
                    };
                }

                // Activates each row that was just filled; Reposition then lays the grid out
                // again.
                for (int i = 0; i < gangList.Count; i++)
                {
                    grid[i].gameObject.SetActive(gangList.Count > i);
                }
                TeamListGrid.Reposition();
            }
        }
    }

    /// <summary>
    /// 搜索按钮的回调
    /// </summary>
    /// <param name="go"></param>
    private void SearchBtnClick(GameObject go)
    {
        // An empty search box only shows a prompt. Any other text, including spaces alone, is sent
        // in a GetVagueGangCTOS packet.
        if (mSearch.value != string.Empty)
        {
            GetVagueGangCTOS protocol = new GetVagueGangCTOS(mSearch.value);
            LinkWriteOnlyPacket.writePacket(Player.Ip, protocol.getWriteData());
        }
        else
        {
            Window<MessageBoxWnd>.Instance.Show("请输入搜索内容", MessageBoxWnd.Style.OK);
        }
    }

    /// <summary>
    /// 设置新的社团列表
    /// </summary>
    /// <param name="gangList"></param>
    public void SetTeamListNew(List<Gang_Struct> gangList)
    {
        // Every existing row is hidden first, so an empty result leaves the list blank behind the
        // no-match message. A non-empty result fills rows the same way as the list branch of
        // OpenTeamWnd.
        List<Transform> grid = TeamListGrid.GetChildList();
        for (int i = 0; i < grid.Count; i++)
        {
            grid[i].gameObject.SetActive(false);
        }

        if (gangList.Count <= 0)
        {
            Window<MessageBoxWnd>.Instance.Show("没有你想搜索的社团！", MessageBoxWnd.Style.OK);
            return;
        }

        for (int i = 0; i < gangList.Count; i++)
        {
            Transform tran = null;
            if (grid.Count > i)
            {
                tran = grid[i];
            }
            else
            {
                tran = NGUITools.AddChild(TeamListGrid.gameObject, ItemTeamInfo).transform;
                grid.Add(tran);
            }

            Transform nameLabel = tran.FindChild("ItemTeamNameBg/ItemTeamNameLabel");
            nameLabel.GetComponent<UILabel>().text = gangList[i].GangName;

            Transform founderName = tran.FindChild("ItemTeamFounderName");
            founderName.GetComponent<UILabel>().text = gangList[i].RoleName;

            Transform countLabel = tran.FindChild("ItemPeopleCountLabel");
            countLabel.GetComponent<UILabel>().text = gangList[i].MemberCount + "/" + gangList[i].MaxMemberCount;

            Transform applyBtn = tran.FindChild("ApplyForBtn");
            GameObject btnApplyObj = applyBtn.gameObject;

            long gangId = gangList[i].GangId;
            btnApplyObj.GetComponent<BoxCollider>().enabled = true;
            UIEventListener.Get(btnApplyObj).onClick = delegate(GameObject go)
            {
                Singleton<TeamManager>.Instance.ApplyForClick(gangId);
                btnApplyObj.GetComponent<BoxCollider>().enabled = false;
            };
        }

        for (int i = 0; i < gangList.Count; i++)
        {
            grid[i].gameObject.SetActive(gangList.Count > i);
        }
        TeamListGrid.Reposition();
    }

    /// <summary>
    /// 创建团的结果
    /// </summary>
    /// <param name="typeNum"></param>
    public void CreateTeam(sbyte typeNum, GameGang_Struct gameGang)
    {
        // The create and badge panels close whatever the outcome, and the name input's listener is
        // removed along with them.
        CloseCreateClick(null);
        //创建公会成功1，
        if (typeNum == 1)
        {
            Window<MessageBoxWnd>.Instance.Show("恭喜您创建社团成功", MessageBoxWnd.Style.OK);
        }
        else
        {
            // Any code other than 1 to 5 keeps this generic failure text; codes 2 to 5 each
            // replace it with their own message.
            string strText = "您创建社团失败";
            //退出社团未达到5日。
            if (typeNum == 2)
            {
                strText = "退出的时间距离今天小于5天";
            }
            //您已加入公会
            if (typeNum == 3)
            {
                strText = "您已经加入公会，请退出公会在创建";
            }
            //姓名重复
            if (typeNum == 4)
            {
                strText = "该名称已经存在！";
            }
            //创建工会的费用不足
            if (typeNum == 5)
            {
                strText = "金钱不足";
            }
            Window<MessageBoxWnd>.Instance.Show(strText, MessageBoxWnd.Style.OK);
        }
    }

    /// <summary>
    /// 列表的数据
    /// </summary>
    public void TeamHelp(List<GangRole_Struct> helplist_List)
    {
        // Switches from the info panel to the member list. seeType is set to 0 so that a click on
        // a member name is resolved through the row's ID label two levels up.
        TeamInfoUI.SetActive(false);
        PeopleListUI.SetActive(true);

        seeType = 0;

        List<Transform> grid = PeopleListGrid.GetChildList();

        // NumLabel shows roleHelpCount from the manager's player record, not the length of this
        // list.
        NumLabel.text = Singleton<TeamManager>.Instance.GangPlayer.roleHelpCount.ToString();

        for (int i = 0; i < helplist_List.Count; i++)
        {
            Transform tran = null;
            if (grid.Count > i)
            {
                tran = grid[i];
            }
            else
            {
                tran = NGUITools.AddChild(PeopleListGrid.gameObject, ItemPeopleInfo).transform;
                grid.Add(tran);
            }

            updateItemPeopleHelp(tran, helplist_List[i]);
        }

        // This loop covers every grid row and hides those past the end of helplist_List. With 3
        // entries and 5 rows, rows 3 and 4 are hidden.
        for (int i = 0; i < grid.Count; i++)
        {
            grid[i].gameObject.SetActive(helplist_List.Count > i);
        }
        PeopleListGrid.Reposition();
        // The parent UIPanel is refreshed after the grid is repositioned.
        PeopleListGrid.GetComponentInParent<UIPanel>().Refresh();
    }

    private void updateItemPeopleHelp(Transform tran, GangRole_Struct gangRole)
    {
        // The name label sits under ItemPeopleNameBg, while the ID label is a direct child of the
        // row. That is why OpenSeeUIClick, with seeType 0, goes up two parents from the clicked
        // name to reach the ID.
        Transform nameLabel = tran.FindChild("ItemPeopleNameBg/ItemPeopleNameLabel");
        nameLabel.GetComponent<UILabel>().text = gangRole.roleName;
        UIEventListener.Get(nameLabel.gameObject).onClick = OpenSeeUIClick;

        Transform id = tran.FindChild("ID");
        id.GetComponent<UILabel>().text = gangRole.roleId.ToString();

        Transform expBar = tran.FindChild("ExpSlider");
        Transform scheduleCount = tran.FindChild("ItemScheduleCountLabel");
        // Progress is surplus divided by the constant MaxSurplus, cast to float to avoid integer
        // division. A surplus of 3 against a maximum of 10 gives a slider value of 0.3 and the
        // text "3/10".
        expBar.GetComponent<UISlider>().value = gangRole.surplus / (float)GangRole_Struct.MaxSurplus;
        scheduleCount.GetComponent<UILabel>().text = gangRole.surplus + "/" + GangRole_Struct.MaxSurplus;

        Transform expLabel = tran.FindChild("ExpSlider/ExpLabel");
        expLabel.GetComponent<UILabel>().text = gangRole.surplus + "/" + GangRole_Struct.MaxSurplus;

        // 收获类型--0：可以帮助，1：可以偷取，2：已经偷取，3：可以采摘，4：已采摘
        int helpgtype = gangRole.type;

        // Type 0 shows the help label. Type 1 shows steal on another member's row and harvest on
        // the player's own row. Any other type, including 3 and 4 from the note above, shows the
        // harvested label.
        string strText = helpgtype == 0 ? "帮助" : helpgtype == 1 ? gangRole.roleId != Player.RoleID ? "偷取" : "收获" : "已收获";

        Transform helpLabel = tran.FindChild("HelpBtn/HelpLabel");
        helpLabel.GetComponent<UILabel>().text = strText;

        Transform helpBtn = tran.FindChild("HelpBtn");
        //已收获不再接受点击事件
        helpBtn.GetComponent<BoxCollider>().enabled = helpgtype == 2 ? false : true;
        
        // helpgtype and gangRole are captured for each call, so each row's button acts on its own
        // member. Type 0 sends HelpMember with the role id, type 1 sends StealOrHarvest with the
        // whole record, and other types do nothing when clicked. Only type 2 also has its collider
        // switched off.
        UIEventListener.Get(helpBtn.gameObject).onClick = delegate(GameObject go)
            {
                if (helpgtype == 0)
                {
                    Singleton<TeamManager>.Instance.HelpMember(gangRole.roleId);
                    
                }
                else if (helpgtype == 1)
                {
                    Singleton<TeamManager>.Instance.StealOrHarvest(gangRole);
                }
                else if (helpgtype == 2)
                {

                }
            };
    }
    /// <summary>
    /// Label colours for the manage button: blue text with a cyan outline when the viewer may
    /// manage, grey text otherwise. Each channel is a 0 to 255 value divided by 255, so 169/255 is
    /// about 0.66.
    /// </summary>
    private Color btnBlue = new Color(16f / 255f, 83f / 255f, 169f / 255f, 255f / 255f);
    private Color btnHui = new Color(77f / 255f, 77f / 255f, 77f / 255f, 255f / 255f);
    private Color btnShadow = new Color(48f / 255f, 239f / 255f, 250f / 255f, 255f / 255f);
    /// <summary>
    /// 申请团（需要团长发消息批准）
    /// </summary>
    /// <param name="manageList1">数据</param>
    public void TeamManage(List<GangRole_Struct> manageList1)
    {
        // Copies the list and moves the founder to index 0 by swapping. For input [A, B, F] with F
        // as founder, the copy becomes [F, B, A], so the other members can change order. The
        // caller's list is left as it was.
        List<GangRole_Struct> manageList = new List<GangRole_Struct>();
        for (int i = 0; i < manageList1.Count; i++)
        {
            manageList.Add(manageList1[i]);
            if (manageList1[i].roleId == Singleton<TeamManager>.Instance.GameGang.presidentId)
            {
                GangRole_Struct tempGrs = manageList[0];
                manageList[0] = manageList[i];
                manageList[i] = tempGrs;
            }
        }
        // IsFounder() is read once and passed to every row; it decides whether the rows get
        // working manage buttons.
        bool isFounder = Singleton<TeamManager>.Instance.IsFounder();
        List<Transform> grid = ManageGrid.GetChildList();

        for (int i = 0; i < manageList.Count; i++)
        {
            Transform tran = null;
            if (grid.Count > i)
            {
                tran = grid[i];
            }
            else
            {
                tran = NGUITools.AddChild(ManageGrid.gameObject, ManageItemInfo).transform;
                grid.Add(tran);
            }
            UpdateManageItem(tran, manageList[i], isFounder);
        }

        for (int i = 0; i < manageList.Count; i++)
        {
            grid[i].gameObject.SetActive(manageList.Count > i);
        }
        ManageGrid.Reposition();
    }

    /// <param name="tran"></param>
    /// <param name="gangHelp_Struct"></param>
    /// <param name="isManage">是否有管理权限（团长）</param>
    public void UpdateManageItem(Transform tran, GangRole_Struct gangHelp_Struct, bool isManage)
    {

        // The name label sits under ManageItemBg and the ID label is a direct child of the row.
        // OpenSeeUIClick with seeType 0 therefore finds the ID two parents up, as in the member
        // list.
        Transform personLabel = tran.FindChild("ManageItemBg/ManageItemNameLabel");
        personLabel.GetComponent<UILabel>().text = gangHelp_Struct.roleName;
        UIEventListener.Get(personLabel.gameObject).onClick = OpenSeeUIClick;

        Transform id = tran.FindChild("ID");
        id.GetComponent<UILabel>().text = gangHelp_Struct.roleId.ToString();

        Transform postLabel = tran.FindChild("ManagePostLabel");
        // The post label tests the role id of the row, not the viewer's.
        postLabel.GetComponent<UILabel>().text = Singleton<TeamManager>.Instance.IsFounder(gangHelp_Struct.roleId) ? "团长" : "成员";
        UILabel ManagePostLabel = tran.FindChild("ManagePostLabel").GetComponent<UILabel>();

        Transform hornorLabel = tran.FindChild("ManageHornorLabel");
        hornorLabel.GetComponent<UILabel>().text = gangHelp_Struct.roleContribution.ToString();

        Transform settingTran = tran.FindChild("ManageSettingBtn");
        UISprite btnManage = settingTran.GetComponent<UISprite>();
        GameObject item_Management = settingTran.gameObject;

        // The sprite and label colours are set on every call because rows are reused and may still
        // show the other state from an earlier fill.
        btnManage.spriteName = isManage ? "chadianbao_01" : "chadianbao_05";

        btnManage.GetComponentInChildren<UILabel>().color = isManage ? btnBlue : btnHui;
        btnManage.GetComponentInChildren<UILabel>().effectColor = isManage ? btnShadow : Color.white;

        if (isManage)  //只有团长有权力管理
        {
            //判断是否是自己，如果是自己就无法点击了
            if (Singleton<TeamManager>.Instance.IsFounder(gangHelp_Struct.roleId))           //如果是团长显示禁止
            {
                UISprite sprite = tran.FindChild("ManageSettingBtn").GetComponent<UISprite>();
                sprite.spriteName = "chadianbao_05";
                sprite.GetComponentInChildren<UILabel>().color = btnHui;
                sprite.GetComponentInChildren<UILabel>().effectColor = btnHui;
                return;
            }
            // The click stores the row object in localExpelMemberTran and the member record in
            // localMember. ExpelClick, SetFounderClick and RemoveRole read these fields, so they
            // act on the last row whose manage button was clicked, unless ReturnClick has since
            // cleared localMember.
            UIEventListener.Get(item_Management).onClick = delegate(GameObject go)
                {
                    localExpelMemberTran = tran.gameObject;
                    localMember = gangHelp_Struct;
                    ShowItemManage(gangHelp_Struct.roleId, gangHelp_Struct.roleName);
                   
                };
        }
        else
        {
            // Non-managers get an empty handler, which replaces any handler that a reused row
            // still carries from a founder's view.
            UIEventListener.Get(item_Management).onClick = delegate(GameObject go)
                {
  
                };
        }
    }

    /// <summary>
    /// 关闭管理窗口
    /// </summary>
    /// <param name="go"></param>
    public void CloseManageClick(GameObject go)
    {
        // Returns to the info panel. ReturnClick also closes the profile view and clears
        // localMember.
        TeamInfoUI.SetActive(true);
        FounderManageUI.SetActive(false);
        ReturnClick(go);
    }


    /// <summary>
    /// 退出窗口时间
    /// </summary>
    /// <param name="go"></param>
    public void CloseWndClick(GameObject go)
    {
        // Shows the start window again, matching the hide done in OnOpen.
        Close(true);
        Window<GameStartWnd>.Instance.Show();
    }

    /// <summary>
    /// 创建团队
    /// 底层需要团队的名字，徽章的ID
    /// </summary>
    /// <param name="go"></param>
    public void CreatTeamClick(GameObject go)
    {
        // Both badge ids start at 0, so the preview shows the first badge and cancelling the
        // picker falls back to it.
        localBadgeId = 0;
        localLastBadgeId = 0;

        // The prompt goes into the input's value and is 13 characters long. Submitting it
        // unchanged therefore fails the 10-character limit in CreateClick.
        TeamNameInput.value = "请输入社团名称  0/10";
        BadgeSprite.spriteName = getList().Find(p => p.Id == localBadgeId).Icon;
        // The cost icon and amount come from fixed entries in the item and miscellaneous tables.
        // The amount is only displayed here, not checked.
        ConsumeSprite.spriteName = Singleton<ItemBaseManager>.Instance.GetItem(2).Icon;
        CosnumeCountLabel.text = Singleton<MiscellaneousManager>.Instance.GetItem(36).factor.ToString();

        CreateTeamUI.SetActive(true);
        // The length listener is added after the prompt text is written, and CloseCreateClick
        // removes it again.
        EventDelegate.Add(TeamNameInput.onChange, TeamNameInputChange);
    }
    /// <summary>
    /// 关闭创建团
    /// </summary>
    /// <param name="go"></param>
    public void CloseCreateClick(GameObject go)
    {
        CreateTeamUI.SetActive(false);
        ChoseBadgeUI.SetActive(false);
        EventDelegate.Remove(TeamNameInput.onChange, TeamNameInputChange);
    }
    /// <summary>
    /// 改变徽章
    /// </summary>
    /// <param name="go"></param>
    public void ChangeBadgeClick(GameObject go)
    {
        // localLastBadgeId records the choice in effect when the picker opens; CloseChoseClick
        // restores it on cancel.
        ChoseBadgeUI.SetActive(true);
        localLastBadgeId = localBadgeId;

        List<Transform> grid = CloseGrid.GetChildList();
        // The first child of CloseGrid serves as the clone template, so the grid needs at least
        // one child before this runs.
        Transform cloneBadge = grid[0];

        for (int i = 0; i < getList().Count; i++)
        {
            Transform tran = null;
            if (grid.Count > i)
            {
                tran = grid[i];
            }
            else
            {
                tran = NGUITools.AddChild(CloseGrid.gameObject, cloneBadge.gameObject).transform;
                grid.Add(tran);
            }
            // Each slot is named after its badge id, which lets the click handler find the
            // currently selected slot by name.
            tran.name = getList()[i].Id.ToString();
            tran.GetComponent<UISprite>().spriteName = getList()[i].Icon;

            int id = getList()[i].Id;
            UIEventListener.Get(tran.gameObject).onClick = delegate(GameObject cloneBadgeObj)
            {
                // On a click, the slot whose name contains the current localBadgeId gets the plain
                // frame, then the clicked slot gets the highlight and its id becomes localBadgeId.
                // With names 0 to 6, each Contains test matches a single slot. For example, moving
                // from 0 to 3 resets slot "0" and highlights slot "3".
                Transform tran_Id = CloseGrid.GetChildList().Find(p => p.name.Contains(localBadgeId.ToString()));
                Transform tran_IdBg = tran_Id.FindChild("Sprite");
                tran_IdBg.GetComponent<UISprite>().spriteName = "gongxijinji_03";

                localBadgeId = id;
                Transform tran_Id2 = cloneBadgeObj.transform.FindChild("Sprite");
                tran_Id2.GetComponent<UISprite>().spriteName = "chadianbao_03";
            };
        }
        for (int i = 0; i < getList().Count; i++)
        {
            grid[i].gameObject.SetActive(getList().Count > i);
        }
        CloseGrid.Reposition();
    }
    /// <summary>
    /// OK按钮
    /// </summary>
    /// <param name="go"></param>
    public void ChoseOkClick(GameObject go)
    {
        ChoseBadgeUI.SetActive(false);
        // Confirming copies the chosen badge's icon to the preview and makes that badge the
        // fallback for a later cancel.
        BadgeSprite.spriteName = getList().Find(p => p.Id == localBadgeId).Icon;
        localLastBadgeId = localBadgeId;
    } 

    /// <summary>
    /// 关闭按钮
    /// </summary>
    /// <param name="go"></param>
    public void CloseChoseClick(GameObject go)
    {
        ChoseBadgeUI.SetActive(false);
        // Cancel restores the id saved when the picker opened, discarding any clicks made inside
        // it.
        localBadgeId = localLastBadgeId;
    }
    /// <summary>
    /// 确认创建团
    /// 底层需要团队的名字，徽章的ID
    /// </summary>
    /// <param name="go"></param>
    public void CreateClick(GameObject go)
    {
        // The name must be 1 to 10 characters long. The badge check catches localBadgeId's field
        // default of -1; CreatTeamClick replaces it with 0 before the panel shows.
        if (TeamNameInput.value.Length > 10 || TeamNameInput.value.Length < 1)
        {
            Window<MessageBoxWnd>.Instance.Show("社团名字长度不合法", MessageBoxWnd.StyleExt.Alpha);
            return;
        }
        if (localBadgeId < 0)
        {
            Window<MessageBoxWnd>.Instance.Show("徽章ID不合法", MessageBoxWnd.StyleExt.Alpha);
            return;
        }
        Singleton<TeamManager>.Instance.CreateTeam(TeamNameInput.value, localBadgeId);
    }

    /// <summary>
    /// 问题1长度要求解决方案，添加监听长度事件
    /// 问题2玩家名字解决
    /// </summary>
    /// <param name="go"></param>
    public void ChangeNameClick(GameObject go)
    {
        // Only the founder may rename. The popup opens empty with local2Type set to 1, which
        // TextInputChange, CommitClick and change use to pick TextInput2.
        if (!Singleton<TeamManager>.Instance.IsFounder())
        {
            Window<MessageBoxWnd>.Instance.Show("抱歉，您不是团长", MessageBoxWnd.StyleExt.Alpha);
            return;
        }

        local2Type = 1;
        Popup2WindowUI2.SetActive(true);
        TextInput2.value = string.Empty;
        EventDelegate.Add(TextInput2.onChange, TextInputChange);
    }
    /// <summary>
    /// 修改公告
    /// </summary>
    /// <param name="go"></param>
    public void ChangeNoticeClick(GameObject go)
    {
        // The notice follows the same flow, with local2Type set to 2 and TextInput as the input.
        if (!Singleton<TeamManager>.Instance.IsFounder())
        {
            Window<MessageBoxWnd>.Instance.Show("抱歉，您不是团长", MessageBoxWnd.StyleExt.Alpha);
            return;
        }

        local2Type = 2;
        Popup2WindowUI.SetActive(true);
        TextInput.value = string.Empty;
        EventDelegate.Add(TextInput.onChange, TextInputChange);
    }

    public void ClosePopup2WindowClcik(GameObject go)
    {
        // Both close handlers reset local2Type to -1 and remove the listener before emptying their
        // input.
        local2Type = -1;
        Popup2WindowUI.SetActive(false);
        EventDelegate.Remove(TextInput.onChange, TextInputChange);
        TextInput.value = string.Empty;
    }

    public void ClosePopup2WindowClcik2(GameObject go)
    {
        local2Type = -1;
        Popup2WindowUI2.SetActive(false);
        EventDelegate.Remove(TextInput2.onChange, TextInputChange);
        TextInput2.value = string.Empty;
    }

    /// <summary>
    /// A renamed club name must be 1 to 10 characters here, and a notice 1 to 50. An invalid value
    /// keeps the popup open.
    /// </summary>
    public void CommitClick(GameObject go)
    {
        // With local2Type at -1, neither check runs and change does nothing, so a commit after a
        // popup has closed sends no request.
        if (local2Type == 1)
        {
            if (TextInput2.value.Length > 10 || TextInput2.value.Length < 1)
            {
                Window<MessageBoxWnd>.Instance.ShowType("社团名字长度不合法", MessageBoxWnd.Style.OK, MessageBoxWnd.StyleExt.Solid, false);
                return;
            }
        }
        if (local2Type == 2)
        {
            if (TextInput.value.Length > 50 || TextInput.value.Length < 1)
            {
                Window<MessageBoxWnd>.Instance.ShowType("社团公告长度不合法", MessageBoxWnd.Style.OK, MessageBoxWnd.StyleExt.Solid, false);
                return;
            }
        }
        change(local2Type);
    }

    /// <summary>
    /// change hides the popup and drops the listener but keeps the input text. SetText later copies
    /// TextInput2.value or TextInput.value into the club record and label, so clearing the input
    /// here would make SetText write an empty string.
    /// </summary>
    private void change(int type)
    {
        if (type == 1)
        {
           
            Popup2WindowUI2.SetActive(false);
            EventDelegate.Remove(TextInput2.onChange, TextInputChange);
            Singleton<TeamManager>.Instance.CommitText(local2Type, TextInput2.value);
           
        }
        else if (type == 2)
        {
            Popup2WindowUI.SetActive(false);
            EventDelegate.Remove(TextInput.onChange, TextInputChange);
            Singleton<TeamManager>.Instance.CommitText(local2Type, TextInput.value);        
        }
    }

    /// <summary>
    /// 解散、退出公会
    /// </summary>
    /// <param name="go"></param>
    public void DisSolveTeamClick(GameObject go)
    {
        // The prompt asks the founder whether to dissolve and everyone else whether to leave. The
        // request is sent only when OK is clicked.
        Window<MessageBoxWnd>.Instance.Show("请问是否要" + (Singleton<TeamManager>.Instance.IsFounder() ? "解散社团" : "退出社团"));
        Window<MessageBoxWnd>.Instance.OnClickedOk = delegate(GameObject click)
        {
            Singleton<TeamManager>.Instance.DisSolveTeam();
        };
    }

    /// <summary>
    /// 互助报名
    /// </summary>
    /// <param name="go"></param>
    public void TeamHelpClick(GameObject go)
    {
        // Asks the manager for the mutual-help data; TeamHelp(List<GangRole_Struct>) in this class
        // is what draws such a list.
        Singleton<TeamManager>.Instance.TeamHelp();
    }

    /// <summary>
    /// 关闭窗口
    /// </summary>
    /// <param name="go"></param>
    public void ClosePeopleClick(GameObject go)
    {
        TeamInfoUI.SetActive(true);
        PeopleListUI.SetActive(false);
    }

    /// <summary>
    /// 打开团队管理窗口
    /// </summary>
    /// <param name="go"></param>
    public void TeamManageClick(GameObject go)
    {
        // Uses the manager's cached gangRoleList rather than sending a request, and sets seeType
        // to 0 for name clicks in the manage rows.
        TeamInfoUI.SetActive(false);
        FounderManageUI.SetActive(true);
        TeamManage(Singleton<TeamManager>.Instance.gangRoleList);
        seeType = 0;
    }

    /// <summary>
    /// 社团设置
    /// </summary>
    /// <param name="go"></param>
    public void TeamSettingClick(GameObject go)
    {
        if (!Singleton<TeamManager>.Instance.IsFounder())
        {
            Window<MessageBoxWnd>.Instance.Show("抱歉，您不是团长！", MessageBoxWnd.StyleExt.Alpha);
            return;
        }

        // A join level of 0 or less means anyone may join and is shown as 0. A positive level is
        // copied as the starting value for the plus and minus buttons. Until this runs,
        // localSettingLevel keeps its default of -1.
        TeamSettingUI.SetActive(true);
        if (Singleton<TeamManager>.Instance.GameGang.injoinLevel <= 0)
        {
            SettingTypeLabel.text = "无条件加入";
            localSettingLevel = 0;
        }
        else if (Singleton<TeamManager>.Instance.GameGang.injoinLevel > 0)
        {
            SettingTypeLabel.text = "等级加入";
            localSettingLevel = Singleton<TeamManager>.Instance.GameGang.injoinLevel;
        }
        SettingLevelLabel.text = localSettingLevel.ToString();
    }
    /// <summary>
    /// 减法等级
    /// </summary>
    private void CutLevelBtnClick(GameObject go)
    {
        // 0 is the lower bound; clicking at 0 only shows a warning.
        if (localSettingLevel > 0)
        {
            localSettingLevel--;
            SettingLevelLabel.text = localSettingLevel.ToString();
        }
        else
        {
            Window<MessageBoxWnd>.Instance.Show("当前已经是最小等级", MessageBoxWnd.StyleExt.Alpha);
        }
    }
    /// <summary>
    /// 加法等级
    /// </summary>
    private void AddLevelBtnClick(GameObject go)
    {
        // Only the lower bound is checked, and that check lives in CutLevelBtnClick.
        localSettingLevel++;
        SettingLevelLabel.text = localSettingLevel.ToString();
    }

    /// <summary>
    /// 取消等级设置
    /// </summary>
    private void CancelSettingBtnClick(GameObject go)
    {
        // Cancelling leaves localSettingLevel unsent; the next TeamSettingClick reloads it from
        // the club record.
        TeamSettingUI.SetActive(false);
    }

    /// <summary>
    /// 确定等级设置
    /// </summary>
    private void OKSettingClick(GameObject go)
    {
        // The panel closes first, then the founder check runs again before ChangeSetting sends
        // localSettingLevel.
        TeamSettingUI.SetActive(false);
        if (Singleton<TeamManager>.Instance.IsFounder())
        {
            Singleton<TeamManager>.Instance.ChangeSetting(localSettingLevel);
        }
        else
        {
            Window<MessageBoxWnd>.Instance.Show("抱歉，您不是团长！", MessageBoxWnd.StyleExt.Alpha);
        }
    }

    /// <summary>
    /// 关闭查看面板
    /// </summary>
    /// <param name="go"></param>
    private void ReturnClick(GameObject go)
    {
        // After localMember is cleared, ExpelClick and SetFounderClick pass null until a manage
        // row is clicked again.
        localMember = null;
        SeeUI.SetActive(false);
    }
    /// <summary>
    /// 开除成员
    /// </summary>
    /// <param name="go"></param>
    private void ExpelClick(GameObject go)
    {

        // Acts on localMember, the record stored by the last manage button click. RemoveRole
        // destroys the row stored alongside it.
        SeeUI.SetActive(false);
        Singleton<TeamManager>.Instance.ExpelMember(localMember);
    }

    /// <summary>
    /// 设置为团长
    /// </summary>
    /// <param name="go"></param>
    private void SetFounderClick(GameObject go)
    {
        // Passes the same stored record to SetFounder.
        SeeUI.SetActive(false);
        Singleton<TeamManager>.Instance.SetFounder(localMember);
    }

    /// <summary>
    /// 关闭申请
    /// </summary>
    /// <param name="go"></param>
    private void CloseSQListClick(GameObject go)
    {
        SQListUI.SetActive(false);
        TeamInfoUI.SetActive(true);
    }

    /// <summary>
    /// 社团活动
    /// </summary>
    /// <param name="go"></param>
    public void TeamActivityClick(GameObject go)
    {
        Window<MessageBoxWnd>.Instance.Show("该功能模块暂未开启！", MessageBoxWnd.StyleExt.Alpha);
    }

    /// <summary>
    /// 打开申请帮助列表
    /// </summary>
    /// <param name="go"></param>
    private void OpenHelpClick(GameObject go)
    {
        // seeType 1 makes OpenSeeUIClick read the ID label directly under the clicked name. The
        // paging and close handlers are bound here on every opening, and each binding replaces the
        // previous one. The method then caches the rows, hides them and requests helpPage.
        PeopleListUI.SetActive(false);
        mHelpListUI.SetActive(true);
        seeType = 1;
        UIEventListener.Get(mUpBtn).onClick = UpPageClick;
        UIEventListener.Get(mDownBtn).onClick = DownPageClick;
        UIEventListener.Get(mCloseHelpBtn).onClick = CloseHelpBtn;
        GetListInHelp();
        setFalseHelp();
        GetHelp();

    }
    /// <summary>
    /// 获得list
    /// </summary>
    private void GetListInHelp()
    {
        // Caches the grid's children once per opening. SetHelpData writes into these cached rows
        // and never clones new ones.
        HelpList = mHelpListGrid.GetChildList();
    }
    private void setFalseHelp()
    {
        if (HelpList != null || HelpList.Count != 0)
        {
            for (int i = 0; i < HelpList.Count; i++)
            {
                // Hides each cached row so that an old page is not shown while the next one is
                // requested.
                HelpList[i].gameObject.SetActive(false); 
            }
        }
    }
    
    /// <summary>
    /// 关闭帮助窗口
    /// </summary>
    /// <param name="go"></param>
    private void CloseHelpBtn(GameObject go)
    {
        PeopleListUI.SetActive(true);
        mHelpListUI.SetActive(false);
        // Resetting to page 1 makes the next opening start from the first page.
        helpPage = 1;
        seeType = 0;
    }

    /// <summary>
    /// 获得帮助内容
    /// </summary>
    private void GetHelp()
    {
        // helpPage is sent in the request, and SetHelpData compares the page in the reply against
        // it.
        GetHelpInfoCTOS protocol = new GetHelpInfoCTOS(helpPage);
        LinkWriteOnlyPacket.writePacket(Player.Ip, protocol.getWriteData());
    }

    /// <summary>
    /// 上一页点击事件
    /// </summary>
    /// <param name="go"></param>
    private void UpPageClick(GameObject go)
    {
        // Page 1 is the floor; Up on page 1 only shows a message.
        if (helpPage == 1)
        {
            Window<MessageBoxWnd>.Instance.Show("当前为第一页！", MessageBoxWnd.StyleExt.Alpha);
        }
        else
        {
            helpPage--;
            GetHelp();
        }

    }

    /// <summary>
    /// 下一页点击事件
    /// </summary>
    /// <param name="go"></param>
    private void DownPageClick(GameObject go)
    {
        // The page is raised before any reply arrives; SetHelpData steps it back if the server
        // reports a lower page.
        helpPage++;
        GetHelp();
    }

    /// <summary>
    /// 设置帮助数据
    /// </summary>
    /// <param name="hlepInfoList"></param>
    /// <param name="NowPage"></param>
    public void SetHelpData(List<HelpInfo_Struct> hlepInfoList, sbyte NowPage)
    {
        // Only a reply for the page currently wanted is drawn. A reply for a lower page means the
        // request went past the end, so helpPage steps back, and a reply for a higher page is
        // ignored. For example, on page 3 Down sets helpPage to 4; a reply with NowPage 3 returns
        // it to 3, shows the last-page message and leaves page 3's rows on screen.
        if (NowPage == helpPage)
        {
            if (hlepInfoList.Count != 0)
            {
                // Rows are hidden before filling so a short page leaves no leftovers. Entry i goes
                // into cached row i, so a page needs at least as many rows in the grid as it has
                // entries.
                setFalseHelp();
                for (int i = 0; i < hlepInfoList.Count; i++)
                {
                    GameObject ItemHelpName = HelpList[i].transform.FindChild("ItemHelpName").gameObject;
                    // The ID label is a child of ItemHelpName itself, which is where
                    // OpenSeeUIClick looks when seeType is 1.
                    ItemHelpName.transform.FindChild("ID").GetComponent<UILabel>().text = hlepInfoList[i].RoleId.ToString();
                    ItemHelpName.GetComponent<UILabel>().text = hlepInfoList[i].RoleName;
                    UIEventListener.Get(ItemHelpName).onClick = OpenSeeUIClick;
                    HelpList[i].transform.FindChild("ItemTimeLabel").GetComponent<UILabel>().text = U.ConvertIntDateTime(hlepInfoList[i].HelpTime).ToString();
                    HelpList[i].gameObject.SetActive(true);
                }
            }
            else
            {
                // An empty reply for the wanted page leaves the rows as they are and only shows
                // the no-records message.
                Window<MessageBoxWnd>.Instance.Show("没有记录！", MessageBoxWnd.StyleExt.Alpha);
            }
        }
        else if (NowPage < helpPage)
        {
            helpPage--;
            Window<MessageBoxWnd>.Instance.Show("当前为最后一页！", MessageBoxWnd.StyleExt.Alpha);
            return;
        }


    }

    /// <summary>
    /// 跟随社团
    /// </summary>
    /// <param name="go"></param>
    public void FollowTeamClick(GameObject go)
    {
        Window<MessageBoxWnd>.Instance.Show("该功能模块暂未开启！", MessageBoxWnd.StyleExt.Alpha);
    }

    /// <summary>
    /// 社团技能
    /// </summary>
    /// <param name="go"></param>
    public void TeamSkillClick(GameObject go)
    {
        Window<MessageBoxWnd>.Instance.Show("该功能模块暂未开启！", MessageBoxWnd.StyleExt.Alpha);
    }

    public void TeamNullClick(GameObject go)
    {
        Window<MessageBoxWnd>.Instance.Show("该功能模块暂未开启！", MessageBoxWnd.StyleExt.Alpha);
    }

    /// <summary>
    /// 设置文本
    /// </summary>
    /// <param name="type">1表示改名，2表公告</param>
    public void SetText(int type)
    {
        // Type 1 copies TextInput2 into the name, and any other value copies TextInput into the
        // notice. Both branches update the manager's cached GameGang and the label, relying on the
        // text that change left in the inputs.
        if (type == 1)
        {
            Singleton<TeamManager>.Instance.GameGang.gangName = TextInput2.value;
            TeamNameLabel.text = TextInput2.value;
        }
        else
        {
            Singleton<TeamManager>.Instance.GameGang.notice = TextInput.value;
            TeamNoticeLabel.text = TextInput.value;
        }
    }

    /// <summary>
    /// 更新团长
    /// </summary>
    public void UpdateFounder()
    {

        // Refreshes the founder name and the dissolve wording. TeamManageClick then redraws the
        // manage panel so the buttons follow the new founder's rights.
        FounderIdLabel.text = Singleton<TeamManager>.Instance.GameGang.presidentName;
        DisSolveTeamLabel.text = Singleton<TeamManager>.Instance.IsFounder() ? "解散社团" : "退出社团";
        TeamManageClick(TeamManageBtn);

    }

    /// <summary>
    /// 查看申请
    /// </summary>
    public void SQList(List<ApplyRole_Struct> sqRoleList)
    {
        SQListUI.SetActive(true);
        TeamInfoUI.SetActive(false);

        // Rows are reused or cloned from ItemSQInfo as in the other lists, and the loop below
        // hides rows past the end of sqRoleList.
        List<Transform> grid = SQGrid.GetChildList();
        for (int i = 0; i < sqRoleList.Count; i++)
        {
            Transform tran = null;
            if (grid.Count > i)
            {
                tran = grid[i];
            }
            else
            {
                tran = NGUITools.AddChild(SQGrid.gameObject, ItemSQInfo).transform;
                grid.Add(tran);
            }
            long roleId = sqRoleList[i].roleId;
            string name = sqRoleList[i].name;
            // level is cast to sbyte, the type that AgreeApply receives here.
            sbyte level = (sbyte)sqRoleList[i].level;

            tran.FindChild("NameLabel").GetComponent<UILabel>().text = name;
            tran.FindChild("LevelLabel").GetComponent<UILabel>().text = level.ToString();
            // applyTime is multiplied by 1000 as a long before conversion. The result is printed
            // with a two-digit year, month and day.
            tran.FindChild("TimeLabel").GetComponent<UILabel>().text = U.ConvertIntDateTime(sqRoleList[i].applyTime * 1000L).ToString("yy-MM-dd");

            GameObject yes = tran.FindChild("YesBtn").gameObject;
            // roleId, name, level and tran are locals of this iteration, so Yes and No act on
            // their own applicant and destroy their own row. A destroyed row no longer appears in
            // a later GetChildList, so a later refill reuses only the remaining rows.
            UIEventListener.Get(yes).onClick = delegate(GameObject go)
            {
                Singleton<TeamManager>.Instance.AgreeApply(roleId, name, level, true);
                Object.Destroy(tran.gameObject);
                SQGrid.enabled = true;
            };
            GameObject no = tran.FindChild("NoBtn").gameObject;
            UIEventListener.Get(no).onClick = delegate(GameObject go)
            {
                Singleton<TeamManager>.Instance.AgreeApply(roleId, name, level, false);
                Object.Destroy(tran.gameObject);
                SQGrid.enabled = true;
            };
        }

        for (int i = 0; i < grid.Count; i++)
        {
            grid[i].gameObject.SetActive(sqRoleList.Count > i);
        }
        SQGrid.Reposition();
    }

    /// <summary>
    /// 更新升级
    /// </summary>
    /// <param name="level"></param>
    /// <param name="exp"></param>
    public void Upgrade(int level, long exp)
    {
        // Updates level and exp after an upgrade notice, using the same ratio as OpenTeamWnd.
        TeamLevelLabel.text = "Lv." + level;
        // Exp 300 at a level that needs 1200 shows "300/1200" and sets the slider to 0.25. The
        // ratio is taken against the new level's requirement from the table.
        TeamExpLabel.text = exp + "/" + Singleton<SLevelTableManager>.Instance.GetItem(level).Exp;
        TeamExpSlider.value = (float)exp / (float)Singleton<SLevelTableManager>.Instance.GetItem(level).Exp;
    }

    /// <summary>
    /// 移除成员
    /// </summary>
    public void RemoveRole()
    {
        // The panel is looked up from the row stored by the last manage button click, before that
        // row is destroyed.
        UIPanel panel = localExpelMemberTran.GetComponentInParent<UIPanel>();
        if (localExpelMemberTran != null)
        {
            Object.Destroy(localExpelMemberTran.gameObject);
        }
        if (panel != null)
        {
            panel.Refresh();
        }
        // The grid is repositioned only when OK is next clicked on the message box, and this
        // handler replaces any OnClickedOk set earlier.
        Window<MessageBoxWnd>.Instance.OnClickedOk = delegate(GameObject go)
        {
            ManageGrid.Reposition();
        };
    }

    /// <summary>
    /// Pairs a badge id with its sprite name. OpenTeamWnd, CreatTeamClick, ChangeBadgeClick and
    /// ChoseOkClick all look badges up by Id.
    /// </summary>
    public class BadgeStruct
    {
        public int Id;
        public string Icon;
    }
    /// <summary>
    /// Built on the first call and reused afterwards. It holds seven badges whose ids 0 to 6 match
    /// their list positions, so getList()[i].Id equals i.
    /// </summary>
    public List<BadgeStruct> getList()
    {
        if (BadgeList == null)
        {
            BadgeList = new List<BadgeStruct>()
            {
                new BadgeStruct(){Id = 0 , Icon = "shetuan_02"} ,
                new BadgeStruct(){Id = 1 , Icon = "shetuan_03"} ,
                new BadgeStruct(){Id = 2 , Icon = "shetuan_04"},
                new BadgeStruct(){Id = 3 , Icon = "shetuan_05"},
                new BadgeStruct(){Id = 4 , Icon = "shetuan_06"},
                new BadgeStruct(){Id = 5 , Icon = "shetuan_07"},
                new BadgeStruct(){Id = 6 , Icon = "shetuan_08"},
            };
        }
        return BadgeList;
    }
    #region 片段

    public void showIcon(sbyte headerId, byte[] voiceArray)
    {
        // A null or empty array takes the U.getDefaultIcon branch. Otherwise the bytes go through
        // Texture2D.LoadImage into a new RGB24 texture without mipmaps, and LoadImage resizes the
        // texture to the decoded image. headerId also picks the sex sprite: 1 selects one sprite
        // and any other value the other.
        if (voiceArray == null || voiceArray.Length < 1)
        {
            FollowBtn.mainTexture = U.getDefaultIcon(headerId);
        }
        else
        {
            Texture2D texture = new Texture2D(120, 128, TextureFormat.RGB24, false);
            texture.LoadImage(voiceArray);
            FollowBtn.mainTexture = texture;
        }

        SexSprite.spriteName = headerId == 1 ? "qinmidu_03" : "qinmidu_02";
    }

    /// <summary>
    /// Opens the profile panel. For the player's own id, the icon and sex come from local Player
    /// data; for anyone else a head request is sent, and showIcon is the method that fills those
    /// two fields. The name is set directly, and an autograph request is sent whose text
    /// ShowManageQian writes into autographLabel.
    /// </summary>
    private void ShowItemManage(long roleId, string name)
    {
        SeeUI.SetActive(true);
        if (roleId == Player.RoleID)
        {
            FollowBtn.mainTexture = U.getPlayerIcon();
            SexSprite.spriteName = Player.Sex == 1 ? "qinmidu_03" : "qinmidu_02";
        }
        else
        {
            GetMatchPlayerHeadCTOS protocol = new GetMatchPlayerHeadCTOS(roleId);
            LinkWriteOnlyPacket.writePacket(Player.Ip, protocol.getWriteData());
        }

        ORSprite.SetActive(U.getFollow(roleId, 0));
        SeeNameLabel.text = name;

        GetOpenAutographCTOS getOpenAuto = new GetOpenAutographCTOS(4, roleId);
        LinkWriteOnlyPacket.writePacket(Player.Ip, getOpenAuto.getWriteData());
    }

    public void ShowManageQian(string autograph)
    {
        autographLabel.text = autograph;
    }

    private void OpenSeeUIClick(GameObject go)
    {
        // The ID label is found differently per list. With seeType 1 (help history) it sits under
        // the clicked object; with seeType 0 (member and manage rows) it sits two parents up.
        // long.Parse needs numeric text, which the fill methods supply by writing role ids there.
        // The player's own id only triggers a message; any other id is sent in a
        // GetPlayerInfoByIdCTOS request.
        Global.SeeOpenType = 7;
        long roleId = 0;
        Log4NetUitl.unityLogError("seeType" + seeType, null);
        if (seeType == 1)
        {
            roleId = long.Parse(go.transform.FindChild("ID").GetComponent<UILabel>().text);
        }
        else
        {
            roleId = long.Parse(go.transform.parent.parent.FindChild("ID").GetComponent<UILabel>().text);
        }
        if (roleId == Player.RoleID)
        {
            Window<MessageBoxWnd>.Instance.Show("您不能查看自己", MessageBoxWnd.StyleExt.Alpha);
        }
        else
        {
            GetPlayerInfoByIdCTOS protocol = new GetPlayerInfoByIdCTOS(roleId);
            LinkWriteOnlyPacket.writePacket(Player.Ip, protocol.getWriteData());
        }

    }
    #endregion

    /// <summary>
    /// 0 while the member or manage lists are in use and 1 while the help history is open;
    /// OpenSeeUIClick reads it.
    /// </summary>
    private int seeType;
    #region 项目声明
    /// <summary>
    /// Roots of the sub-panels, switched with SetActive. Several methods turn TeamInfoUI off while
    /// another panel is shown and back on when that panel closes.
    /// </summary>
    public GameObject TeamListUI;
    public GameObject CreateTeamUI;
    public GameObject ChoseBadgeUI;
    public GameObject TeamInfoUI;
    public GameObject PeopleListUI;
    public GameObject Popup2WindowUI;
    public GameObject Popup2WindowUI2;
    public GameObject FounderManageUI;
    public GameObject TeamSettingUI;
    public GameObject SQListUI;
    // ======================================管理窗口声明========================================

    /// <summary>
    /// CloseWndBtn关闭按钮
    /// </summary>
    public GameObject CloseWndBtn;
    /// <summary>
    /// TeamListGrid社团列表
    /// </summary>
    public UIGrid TeamListGrid;
    /// <summary>
    /// CreatTeamBtn创建社团按钮
    /// </summary>
    public GameObject CreatTeamBtn;
    /// <summary>
    /// FollowTeamBtn跟随社团
    /// </summary>
    public GameObject FollowTeamBtn;
    /// <summary>
    /// 单个社团信息物体
    /// </summary>
    public GameObject ItemTeamInfo;
    // ======================================创建社团========================================
    /// <summary>
    /// CloseCreateBtn关闭创建社团按钮
    /// </summary>
    public GameObject CloseCreateBtn;
    /// <summary>
    /// TeamNameInput社团名字输入框
    /// </summary>
    public UIInput TeamNameInput;
    /// <summary>
    /// BadgeSprite徽章
    /// </summary>
    public UISprite BadgeSprite;
    /// <summary>
    /// ChangeBadgeBtn徽章选择
    /// </summary>
    public GameObject ChangeBadgeBtn;
    /// <summary>
    /// ConsumeSprite消耗物品的标识
    /// </summary>
    public UISprite ConsumeSprite;
    /// <summary>
    /// CosnumeCountLabel消耗物品的数量
    /// </summary>
    public UILabel CosnumeCountLabel;
    /// <summary>
    /// CreateBtn创建社团按钮
    /// </summary>
    public GameObject CreateBtn;
    // ======================================徽章选择========================================
    /// <summary>
    /// CloseChoseBtn关闭徽章选择
    /// </summary>
    public GameObject CloseChoseBtn;
    /// <summary>
    /// Badge1徽章1
    /// </summary>
    public UISprite Badge1;
    /// <summary>
    /// CloseGrid徽章组
    /// </summary>
    public UIGrid CloseGrid;
    /// <summary>
    /// ChoseOkBtn确认选择
    /// </summary>
    public GameObject ChoseOkBtn;
    // ======================================社团信息========================================
    /// <summary>
    /// 团长名称
    /// </summary>
    public UILabel FounderIdLabel;
    /// <summary>
    /// 社团的总人数
    /// </summary>
    public UILabel PeopleCountLabel;
    /// <summary>
    /// 社团的等级
    /// </summary>
    public UILabel TeamLevelLabel;
    /// <summary>
    /// 社团经验
    /// </summary>
    public UILabel TeamExpLabel;
    /// <summary>
    /// 社团经验滑块
    /// </summary>
    public UISlider TeamExpSlider;
    /// <summary>
    /// 修改社团名称的按钮
    /// </summary>
    public GameObject ChangeNameBtn;
    /// <summary>
    /// 社团名称
    /// </summary>
    public UILabel TeamNameLabel;
    /// <summary>
    /// 社团徽章
    /// </summary>
    public UISprite InfoBadgeSprite;
    /// <summary>
    /// 社团公告标签
    /// </summary>
    public UILabel TeamNoticeLabel;
    /// <summary>
    /// 修改公告按钮
    /// </summary>
    public GameObject ChangeNoticeBtn;
    /// <summary>
    /// 解散社团文字标签
    /// </summary>
    public UILabel DisSolveTeamLabel;
    /// <summary>
    /// 解散社团按钮
    /// </summary>
    public GameObject DisSolveTeamBtn;
    /// <summary>
    /// 关闭社团信息界面按钮
    /// </summary>
    public GameObject CloseTeamInfoBtn;
    // ======================================成员清单========================================
    /// <summary>
    /// 关闭成员清单按钮
    /// </summary>
    public GameObject ClosePeopleBtn;
    /// <summary>
    /// 成员清单的列表
    /// </summary>
    public UIGrid PeopleListGrid;
    /// <summary>
    /// 单个成员清单信息
    /// </summary>
    public GameObject ItemPeopleInfo;
    // ======================================修改名称========================================
    /// <summary>
    /// 社团公告输入框
    /// </summary>
    public UIInput TextInput;
    /// <summary>
    /// 社团名称输入框
    /// </summary>
    public UIInput TextInput2;
    
    /// <summary>
    /// 公告提交按钮
    /// </summary>
    public GameObject CommitBtn;
    /// <summary>
    /// 名称提交按钮
    /// </summary>
    public GameObject CommitBtn2;
   
    /// <summary>
    /// 关闭公告弹出框按钮
    /// </summary>
    public GameObject ClosePopup2WindowBtn;
    /// <summary>
    /// 关闭名称弹出框按钮
    /// </summary>
    public GameObject ClosePopup2WindowBtn2;

    /// <summary>
    /// 关闭管理窗口按钮
    /// </summary>
    public GameObject CloseManageBtn;
    /// <summary>
    /// 单个管理成员信息
    /// </summary>
    public GameObject ManageItemInfo;
    /// <summary>
    /// Grid for the manage list; TeamManage fills it with rows cloned from ManageItemInfo.
    /// </summary>
    public UIGrid ManageGrid;
    // ===========================右边按钮（左边已经）======================
    public GameObject TeamActivityBtn;
    public GameObject TeamHelpBtn;

    public GameObject TeamSkillBtn;
    public GameObject TeamSettingBtn;
    public GameObject TeamManageBtn;
    public GameObject TeamNullBtn;
    // ===========================社团设置UI======================
    public UILabel SettingTypeLabel;
    /// <summary>
    /// Shows localSettingLevel as the plus and minus buttons change it.
    /// </summary>
    public UILabel SettingLevelLabel;
    public GameObject CutLevelBtn;
    public GameObject AddLevelBtn;
    public GameObject CancelSettingBtn;
    public GameObject OKSettingBtn;
    
    // ===========================申请列表UI======================
    /// <summary>
    /// SQBtn申请列表按钮
    /// </summary>
    public GameObject SQBtn;
    /// <summary>
    /// Grid for the application list; SQList fills it with rows cloned from ItemSQInfo.
    /// </summary>
    public UIGrid SQGrid;
    public GameObject ItemSQInfo;
    public GameObject CloseSQListBtn;
    /// <summary>
    /// Although grouped with the application list, this label is written by TeamHelp with the
    /// player's help count.
    /// </summary>
    public UILabel NumLabel;
    // ===========================查看私人资料UI======================
    public GameObject SeeUI;
    public GameObject CloseSeeUIBtn;
    /// <summary>
    /// UITexture that shows the viewed player's head icon; showIcon and ShowItemManage set it.
    /// </summary>
    public UITexture FollowBtn;
    public GameObject ORSprite;
    public UILabel SeeNameLabel;
    public UISprite SexSprite;
    public UILabel autographLabel;
    /// <summary>
    /// SeePerBtn runs SetFounderClick and Dynamic runs ExpelClick; both act on localMember.
    /// </summary>
    public GameObject SeePerBtn;
    public GameObject Dynamic;
    // ===============帮助列表UI=====================
    /// <summary>
    /// 查找UIInput
    /// </summary>
    private UIInput mSearch;
    /// <summary>
    /// 查找按钮
    /// </summary>
    private GameObject mSearchBtn;
    /// <summary>
    /// An sbyte that starts at 1, moves with the paging buttons and returns to 1 in CloseHelpBtn.
    /// SetHelpData compares the server's page number against it.
    /// </summary>
    public sbyte helpPage = 1;
    /// <summary>
    /// 帮助列表按钮
    /// </summary>
    private GameObject mHelpListBtn;
    /// <summary>
    /// 帮助列表的窗口
    /// </summary>
    private GameObject mHelpListUI;
    /// <summary>
    /// 上一页按钮
    /// </summary>
    private GameObject mUpBtn;
    /// <summary>
    /// 下一页按钮
    /// </summary>
    private GameObject mDownBtn;
    /// <summary>
    /// 帮助的列表
    /// </summary>
    private UIGrid mHelpListGrid;
    /// <summary>
    /// 关闭帮助列表按钮
    /// </summary>
    private GameObject mCloseHelpBtn;
    /// <summary>
    /// 列表
    /// </summary>
    private List<Transform> HelpList = new List<Transform>();

    //======================添加数据=============================
    /// <summary>
    /// 缓存的徽章
    /// </summary>
    int localLastBadgeId = 0;
    /// <summary>
    /// 本地存储 徽章ID
    /// </summary>
    int localBadgeId = -1;

    /// <summary>
    /// 本地存储的type，类型1是修改名字，2是修改公告
    /// </summary>
    int local2Type = -1;

    /// <summary>
    /// 本地团员结构体 改动
    /// </summary>
    GangRole_Struct localMember;

    /// <summary>
    /// 本地物体 改动
    /// </summary>
    GameObject localExpelMemberTran;

    /// <summary>
    /// 本地等级
    /// </summary>
    int localSettingLevel = -1;

    /// <summary>
    /// 徽章列表
    /// </summary>
    List<BadgeStruct> BadgeList;

    #endregion
}
