/*
 * Runs the match-selection window. The player picks a match from a scroll list, then sees a detail
 * panel with the entry fee, the rules and a reward table, and can sign up from there. OnOpen
 * caches the controls, wires the click handlers, fills the list and asks the server for bag
 * contents. singleClick reads the current dungeon from LadderDataManager, checks whether its level
 * is open, and parses its fee into itemBaseId and itemBaseCount. StartGameClick later compares
 * those two fields with what the player holds. Most handlers branch on IsTianti: the ladder shows
 * rank and progress, while other matches show player limit, mode and the OrLabel flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
public class LadderPrepositionWnd : Window<LadderPrepositionWnd>
{
    /// <summary>
    /// Prefab name reported to the Window base class.
    /// </summary>
    public override string PrefabName
    {
        get
        {
            return "LadderPrepositionWnd";
        }
    }
    private UITexture mHeadPortrait;
    private GameObject SelectPanel;                       //选择比赛面板
    private GameObject CloseSelectPanel;                  //关闭选择面板按钮
    private GameObject RewardPanel;                       //奖励面板
    private UILabel ApplyCost;                            //报名费用
    private GameObject mApplyCostSprite;                  //报名费用图标
    private UILabel ApplyCondition;                       //报名条件
    private UILabel TypeLabel;                            //比赛方式
    private UILabel FangShiLabel;                         //比赛类型
    private UILabel OrLabel;                              //是否排雷
    private UILabel RewardTypeLabel1;                        //Tip中所显示的奖励来源
    private UILabel RewardTypeLabel2;                        //排行榜按钮显示的来源
    private GameObject ActivityBtn;
    private GameObject DetailBtn;
    private UILabel ActivityBtnLabel;
    private UILabel DetailBtnLabel;
    private GameObject StartGameBtn;						//开始游戏按钮
    private GameObject CloseRewardPanel;                  //关闭奖励面板按钮
    private GameObject LadderBtnLabel;                          //天梯赛比赛简介
    private GameObject SpeedBtnLabel;                         //生命赛比赛简介
    private GameObject NoPropBtnLabel;                          //无道具比赛简介
    private GameObject LabelList;
    private GameObject BaoPoBtnLabel;
    private UIGrid AwardGrid;                             //奖励列表
    public UISprite RankSprite;                          //比赛段位图片
    private UILabel mRankLabel;                           //比赛段位名称
    public UILabel ProgressBarLabel;                     //比赛段位进度
    public UISlider ProgressBar;                          //比赛段位进度条
    public UISprite SexSprite;                               //性别图标
    public UILabel PlayerNames;                          //玩家姓名
    public GameObject MyRankBtn;                          //我的积分排行按钮

    private UILabel mLadderBtnLabel;                //天梯赛比赛简介
    private UILabel mSpeedBtnLabel;                     //生命赛比赛简介
    private UILabel mNoPropBtnLabel;                      //无道具赛比赛简介
    private UILabel mBaoPoBtnLabel;

    /// <summary>
    /// Filled by showActivity with the SingleMatch components it configures, in scroll order;
    /// nothing in this class clears it.
    /// </summary>
    private List<SingleMatch> singleList = new List<SingleMatch>();
    /// <summary>
    /// Text colour for whichever tab is not selected in ShowNow.
    /// </summary>
    private Color btnBlue = new Color(0.0627451f, 0.3254902f, 0.6627451f, 1);

    private GameObject QuestionMarkBtn;                      //问号按钮
    /////////////////////////////自定义数据/////////////////////////
    int itemBaseId = -1;
    int itemBaseCount = -1;

    protected override bool OnOpen()
    {
        // initTransform must run first, because initBtnClick and showActivity use the fields it
        // fills.
        initTransform();
        initBtnClick();
        showActivity();
        // When the guide manager reports the ladderAnim guide, OpenLevelWnd is opened on top and
        // switched to its ladder mode.
        if (Singleton<GuideManager>.Instance.getGuide("ladderAnim"))
        {
            Window<OpenLevelWnd>.Instance.Open();
            Window<OpenLevelWnd>.Instance.OpenLadder();
        }
        //申请背包道具数量  
        GetBagGoodsCTOS cs = new GetBagGoodsCTOS();
        // The reply is not handled here. The fee check in StartGameClick reads counts through
        // Player.getCountForPropId.
        LinkWriteOnlyPacket.writePacket(global::Player.Ip, cs.getWriteData());
        return base.OnOpen();
    }

    private void initTransform()
    {
        // Controls are looked up by name. LadderBtnLabel and the other rule labels are kept twice:
        // as GameObjects for toggling and as UILabels for text.
        RewardPanel = Control("RewardPanel");
        SelectPanel = Control("SelectPanel");
        CloseSelectPanel = Control("CloseSelectPanel");
        CloseRewardPanel = Control("CloseRewardPanel");

        MyRankBtn = Control("MyRankBtn");
        PlayerNames = Control("PlayerNames").GetComponent<UILabel>();
        RankSprite = Control("RankSprite").GetComponent<UISprite>();
        mRankLabel = Control("RankLabel").GetComponent<UILabel>();
        ProgressBarLabel = Control("ProgressBarLabel").GetComponent<UILabel>();
        ProgressBar = Control("ProgressBar").GetComponent<UISlider>();
        SexSprite = Control("SexSprite").GetComponent<UISprite>();
        RewardTypeLabel1 = Control("RewardTypeLabel1").GetComponent<UILabel>();
        RewardTypeLabel2 = Control("RewardTypeLabel2").GetComponent<UILabel>();
        ApplyCost = Control("ApplyCost").GetComponent<UILabel>();
        mApplyCostSprite = Control("ApplyCostSprite");
        ApplyCondition = Control("ApplyCondition").GetComponent<UILabel>();
        TypeLabel = Control("TypeLabel").GetComponent<UILabel>();
        FangShiLabel = Control("FangShiLabel").GetComponent<UILabel>();
        OrLabel = Control("OrLabel").GetComponent<UILabel>();
        ActivityBtn = Control("ActivityBtn");
        DetailBtn = Control("DetailBtn");
        // Each tab button carries its caption in a child named Label1, which ShowNow recolours.
        ActivityBtnLabel = ActivityBtn.transform.FindChild("Label1").GetComponent<UILabel>();
        DetailBtnLabel = DetailBtn.transform.FindChild("Label1").GetComponent<UILabel>();
        StartGameBtn = Control("StartGameBtn");
        mHeadPortrait = Control("HeadPortrait").GetComponent<UITexture>();

        LadderBtnLabel = Control("LadderBtnLabel");
        SpeedBtnLabel = Control("SpeedBtnLabel");
        NoPropBtnLabel = Control("NoPropBtnLabel");
        BaoPoBtnLabel = Control("BaoPoBtnLabel");
        AwardGrid = Control("AwardGrid").GetComponent<UIGrid>();
        LabelList = Control("LabelList");
        mLadderBtnLabel = Control("LadderBtnLabel").GetComponent<UILabel>();
        mSpeedBtnLabel = Control("SpeedBtnLabel").GetComponent<UILabel>();
        mNoPropBtnLabel = Control("NoPropBtnLabel").GetComponent<UILabel>();
        mBaoPoBtnLabel = Control("BaoPoBtnLabel").GetComponent<UILabel>();

        QuestionMarkBtn = Control("QuestionMarkBtn");
        // Must stay after the mLadderBtnLabel group of lookups, since SetBtnLabl writes into those
        // labels.
        SetBtnLabl();
    }


    /// <summary>
    /// 按钮文本赋值
    /// </summary>
    private void SetBtnLabl()
    {
        string mLadderStr = "天梯赛规则：\n1.玩家每局会匹配实力相近的对手进行对战。\n2.比赛获胜会获得积分，白银以上失败会减少积分。\n3.积分累积到一定数量可以提升自身阶级，等级分青铜、白银、黄金、钻石和最强王者。\n4.3个月为1个赛季，赛季结束后所有玩家积分清零。\n5.每次进阶都会获得奖励礼包，每个阶级礼包只能领取一次。\n6.需要保持网络通畅才能进行比赛。\n"; //天梯赛规则描述
        // Each rule text passes through LocalizationUtil.getString before it is assigned to its
        // label.
        mLadderStr = LocalizationUtil.getString(mLadderStr);
        mLadderBtnLabel.text = mLadderStr;
        string mSpeedStr = "生命赛规则：\n满四人及时开赛，一局定胜负。比赛中点击错一次损失一条生命，任一人连续找到3次，所有人损失一点生命。损失全部生命，则比赛淘汰。比赛结束时若有多名玩家生存。先比较生命值，在比较所找的茬点数。\n";  //生命赛规则描述
        mSpeedStr = LocalizationUtil.getString(mSpeedStr);
        mSpeedBtnLabel.text = mSpeedStr;
        string mNoPropStr = "无道具赛规则：\n禁止使用任何道具，全凭眼疾手快。";        //无道具赛规则描述
        mNoPropStr = LocalizationUtil.getString(mNoPropStr);
        mNoPropBtnLabel.text = mNoPropStr;
        string mBaoPoStr = "爆破赛规则：\n1.1V1单挑。\n2.双方的炸弹拥有60秒的倒计时。\n3.找对茬点对方时间减少5秒。\n4.找错茬点对方时间增加5秒。\n5.炸弹后爆炸的一方赢得比赛。";                                     //爆破赛规则描述
        mBaoPoStr = LocalizationUtil.getString(mBaoPoStr);
        mBaoPoBtnLabel.text = mBaoPoStr;

    }

    private void initBtnClick()
    {
        // Registration happens once per open. StartGameClick clears its own handler after a
        // sign-up.
        UIEventListener.Get(CloseSelectPanel).onClick = closeWnd;
        UIEventListener.Get(ActivityBtn).onClick = showDetails;
        UIEventListener.Get(DetailBtn).onClick = showIntroduction;
        UIEventListener.Get(StartGameBtn).onClick = StartGameClick;
        UIEventListener.Get(CloseRewardPanel).onClick = CloseRewardPanelEvent;
        UIEventListener.Get(MyRankBtn).onClick = MyRankClick;

        UIEventListener.Get(QuestionMarkBtn).onClick = QuestionMarkClick;
    }

    private void StartGameClick(GameObject go)
    {
        // Worked case: Goods "2#50" gives itemBaseId 2 and itemBaseCount 50. If the player holds
        // 30, then 50 > 30 and the shortage box appears. With itemBaseId -1 the check is skipped
        // and the sign-up goes ahead.
        if (itemBaseId != -1 && itemBaseCount > global::Player.getCountForPropId(itemBaseId))
        {
            //弹出不足对话框
            Window<MessageBoxWnd>.Instance.Show((itemBaseId == 1 ? "金币" :
                    itemBaseId == 2 ? "钻石" :
                    itemBaseId == 3 ? "叶子" :
                    itemBaseId == 4 ? "体力" : "金币") + "不足");
            // OK closes this window and brings up ExchangeWnd over GameStartWnd, unless
            // ExchangeWnd already exists.
            Window<MessageBoxWnd>.Instance.OnClickedOk = p =>
            {
                Close(true);
                if (!Window<ExchangeWnd>.Exist)
                {
                    Window<GameStartWnd>.Instance.Show();
                    Window<ExchangeWnd>.Instance.Open();
                }
            };
        }
        else
        {
            //发送报名
            LadderLogicManager.Instance.signUpLadderC2S();
            // Runs right after the sign-up request is sent.
            Singleton<LadderDataManager>.Instance.cutGode();
            //报名后移除报名监听事件，不然可能会报名两次
            UIEventListener.Get(StartGameBtn).onClick = null;
        }
    }

    /// <summary>
    /// 显示活动信息
    /// </summary>
    private void showActivity()
    {
        // Every open starts on the selection panel with the reward panel hidden.
        RewardPanel.SetActive(false);
        SelectPanel.SetActive(true);
        Dungeon[] list = Singleton<DungeonManager>.Instance.GetAllItem();
        Transform container = Control("Scroll View").transform;
        // Child 0 is the ladder slot and child i≥1 takes list[i-1]. With 5 children and 3
        // dungeons: child 0 is the ladder, children 1–3 get dungeons 0–2, and child 4 gets null.
        for (int i = 0; i < container.childCount; i++)
        {
            GameObject go = container.GetChild(i).gameObject;
            SingleMatch match = go.GetComponent<SingleMatch>();
            if (match == null)
            {
                // Prefab children without a SingleMatch get one, so the same objects are reused on
                // later opens.
                match = go.AddComponent<SingleMatch>();
            }
            if (i == 0)
            {

                int dungenID = getDungeonId();
                // A rank outside the mapped range leaves the ladder slot unconfigured and out of
                // singleList, with only a logged error.
                if (dungenID == -1)
                {
                    Log4NetUitl.unityLogError("天梯赛ID超出索引", null);
                }
                else
                {
                    // The ladder slot carries its dungeon id in the GameObject name and receives
                    // null show data.
                    match.name = dungenID.ToString();
                    match.SetShowData(null);
                    singleList.Add(match);
                }
            }
            else
            {

                int index = i - 1;
                if (index < list.Length)
                {
                    match.SetShowData(list[index]);
                }
                else
                {
                    match.SetShowData(null);
                }

                singleList.Add(match);
            }
        }

    }

    /// <summary>
    /// Fills the ladder header from GradeManager and the player's name.
    /// </summary>
    private void ShowRankIntegral()       //展示排名积分按钮
    {
        //天梯赛排名积分按钮
        PlayerNames.text = global::Player.Name;
        RankSprite.spriteName = AbsBehaviour<GradeManager>.Instance.Rank.Material;
        mRankLabel.text = AbsBehaviour<GradeManager>.Instance.Rank.Name;
        ProgressBarLabel.text = AbsBehaviour<GradeManager>.Instance.NowExp + "/" +
            AbsBehaviour<GradeManager>.Instance.NeedExp;
        // Both operands are cast to float so the ratio is not truncated. NowExp 30 and NeedExp 120
        // give 0.25, next to the label "30/120".
        ProgressBar.value = (float)AbsBehaviour<GradeManager>.Instance.NowExp / (float)AbsBehaviour<GradeManager>.Instance.NeedExp;
        // A Header of 1 selects one sex sprite; any other value selects the other.
        SexSprite.spriteName = global::Player.Header == 1 ? "haoyou_10" : "haoyou_09";
    }

    /// <summary>
    /// Delayed target scheduled by singleClick; it shows the reward grid again 0.5 seconds after
    /// hiding it.
    /// </summary>
    private void showFirst()
    {
        AwardGrid.gameObject.SetActive(true);
    }


    private void ShowNow(int type)
    {
        // Type 1 marks the reward tab as selected and type 2 the introduction tab. The sprite swap
        // treats any value other than 1 like 2, but the label colours change only for 1 or 2.
        ActivityBtn.GetComponent<UISprite>().spriteName = type == 1 ? "haoyou_03" : "haoyou_04";
        DetailBtn.GetComponent<UISprite>().spriteName = type == 1 ? "haoyou_04" : "haoyou_03";
        switch (type)
        {
            case 1:
                ActivityBtnLabel.color = Color.white;
                ActivityBtnLabel.effectStyle = UILabel.Effect.Shadow;
                DetailBtnLabel.color = btnBlue;
                DetailBtnLabel.effectStyle = UILabel.Effect.None;
                break;
            case 2:
                ActivityBtnLabel.color = btnBlue;
                ActivityBtnLabel.effectStyle = UILabel.Effect.None;
                DetailBtnLabel.color = Color.white;
                DetailBtnLabel.effectStyle = UILabel.Effect.Shadow;
                break;
            default:
                break;
        }
    }

    public void singleClick()
    {
        // Reads the match chosen in the list from LadderDataManager. Everything below describes
        // that dungeon.
        Dungeon d = Singleton<LadderDataManager>.Instance.Dungeon;
        if (Window<OpenLevelWnd>.Exist)
        {
            Window<OpenLevelWnd>.Instance.Close(true);
        }
        // If the level is locked, a message is shown and the method returns. Panels, fee fields
        // and labels stay as they were.
        if (!OpenLevelManager.Instance.OpenLevel(d.ID))
        {
            string message = null;
            if (Singleton<LadderDataManager>.Instance.IsTianti())
            {
                message = string.Format("天梯赛将于Lv.1开放");
            }
            else
            {
                // Non-ladder message example: activity name plus the level from GetOpenLevel, such
                // as level 5 formatted into "Lv.5".
                message = string.Format("{0}将于Lv.{1}开放", d.Activity, OpenLevelManager.Instance.GetOpenLevel(d.ID));
            }
            message = LocalizationUtil.getKey(message);
            Window<MessageBoxWnd>.Instance.Show(message, MessageBoxWnd.StyleExt.Alpha);
            return;
        }
        // An empty Goods or the literal text "null" means free. itemBaseId becomes -1 so
        // StartGameClick skips the check.
        if (d.Goods == string.Empty || d.Goods == "null")
        {
            //免费
            itemBaseId = -1;
            ApplyCost.text = "免费";
            ApplyCost.transform.localPosition = new Vector3(-174, -257);
            mApplyCostSprite.SetActive(false);
            ApplyCondition.text = "无";
        }
        else
        {
            // Goods has the form "id#count", for example "2#50". With fewer than two parts it is
            // treated as free for StartGameClick.
            string[] container = d.Goods.Split(new char[] { '#' });
            if (container != null && container.Length > 1)
            {
                // A non-numeric id falls back to -1.
                if (!int.TryParse(container[0], out itemBaseId))
                {
                    itemBaseId = -1;
                }
                // A failed parse leaves itemBaseCount at 0, since int.TryParse zeroes its out
                // value on failure.
                int.TryParse(container[1], out itemBaseCount);
                int haveCount = global::Player.getCountForPropId(itemBaseId);
                // A count of -1 shows the free text, moves the label to the free position and
                // hides the icon. Otherwise "X 50" is shown beside the icon of the fee item.
                if (itemBaseCount == -1)
                {
                    //免费
                    ApplyCost.text = "免费";
                    ApplyCost.transform.localPosition = new Vector3(-174, -257);
                    mApplyCostSprite.SetActive(false);
                }
                else
                {
                    ApplyCost.text = ("X " + container[1]);
                    ApplyCost.transform.localPosition = new Vector3(-124, -257);
                    mApplyCostSprite.GetComponent<UISprite>().spriteName = Singleton<ItemBaseManager>.Instance.GetItem(itemBaseId).Icon;
                    mApplyCostSprite.SetActive(true);
                }
                // Condition text comes from ids 1 to 4; any other id shows the "none" text.
                ApplyCondition.text = itemBaseId == 1 ? "金币" :
                    itemBaseId == 2 ? "钻石" :
                    itemBaseId == 3 ? "叶子" :
                    itemBaseId == 4 ? "体力" : "无";

            }
            else
            {
                itemBaseId = -1;
            }
        }
        SelectPanel.SetActive(false);
        RewardPanel.SetActive(true);
        if (Singleton<LadderDataManager>.Instance.IsTianti())
        {
            RewardTypeLabel1.text = "天梯赛";
            RewardTypeLabel2.text = "天梯赛";
        }
        else
        {
            RewardTypeLabel1.text = d.Activity;
            RewardTypeLabel2.text = d.Activity;
        }
        // Selects the reward tab and rebuilds the reward grid for this dungeon.
        showDetails(ActivityBtn);
        // LabelList is only for non-ladder matches and SingleStation only for the ladder, so
        // exactly one of them is visible.
        LabelList.SetActive(!Singleton<LadderDataManager>.Instance.IsTianti());
        Control("SingleStation").SetActive(Singleton<LadderDataManager>.Instance.IsTianti());
        string key;
        if (Singleton<LadderDataManager>.Instance.IsTianti())
        {
            mHeadPortrait.mainTexture = U.getPlayerIcon();
            ShowRankIntegral();
        }
        else
        {
            key = "满";
            key = LocalizationUtil.getKey(key);
            // Limited 4 gives the localized prefix followed by "4人".
            Control("StartGameCondition").GetComponent<UILabel>().text = key + d.Limited + "人";
            TypeLabel.text = RewardTypeLabel1.text == "爆破赛" ? "1 V 1" : "四人混战";
            // Limited above 4 shows one mode text, and 4 or less the other; Limited 8 takes the
            // first.
            FangShiLabel.text = ((d.Limited > 4) ? "进阶赛" : "一局定胜负");
            // Lei values 1 and 3 show yes; every other value shows no.
            if (d.Lei == 1 || d.Lei == 3)
            {
                OrLabel.text = "是";
            }
            else
            {
                OrLabel.text = "否";
            }
        }

        // The grid was just activated by showDetails; it is hidden here and shown again by
        // showFirst after 0.5 seconds.
        AwardGrid.gameObject.SetActive(false);
        DelayDo.DelayDoWithTime("展示奖励详情", showFirst, 0.5f);


    }

    /// <summary>
    /// Serves both as the reward-tab click handler and as a direct call from singleClick. It resets
    /// the tab look, hides the rule labels and schedules DetailBtn to reappear after 0.5 seconds. A
    /// non-ladder id other than 3, 6, 7 or 8 hides DetailBtn with no reveal scheduled. A null
    /// button stops after this state reset.
    /// </summary>
    public void showDetails(GameObject showBtn)
    {
        ShowNow(1);
        AwardGrid.gameObject.SetActive(true);
        if (Singleton<LadderDataManager>.Instance.IsTianti())
        {
            DelayDo.DelayDoWithTime("展示比赛介绍恩钮", DetaiBtns, 0.5f);
            LadderBtnLabel.SetActive(false);
        }
        else
        {
            switch (Singleton<LadderDataManager>.Instance.Dungeon.ID)
            {
                case 3:
                    DelayDo.DelayDoWithTime("展示比赛介绍恩钮", DetaiBtns, 0.5f);
                    LadderBtnLabel.SetActive(false);
                    break;
                case 6:
                    DelayDo.DelayDoWithTime("展示比赛介绍恩钮", DetaiBtns, 0.5f);
                    NoPropBtnLabel.SetActive(false);
                    break;
                case 7:
                    DelayDo.DelayDoWithTime("展示比赛介绍恩钮", DetaiBtns, 0.5f);
                    SpeedBtnLabel.SetActive(false);
                    break;
                case 8:
                    DelayDo.DelayDoWithTime("展示比赛介绍恩钮", DetaiBtns, 0.5f);
                    BaoPoBtnLabel.SetActive(false);
                    break;
                default:
                    DetailBtn.SetActive(false);
                    break;
            }
        }
        if (showBtn == null)
        {
            return;
        }
        // Only ActivityBtn triggers the grid rebuild; any other non-null button stops here.
        bool isActivity = showBtn == ActivityBtn;
        if (isActivity)
        {
            List<Transform> childs = AwardGrid.GetChildList();
            //获得奖励信息
            ARewardManager.Instance.Reset(Singleton<LadderDataManager>.Instance.Dungeon.Jli);
            AReward[] rewards = Singleton<ARewardManager>.Instance.GetAllItem();
            int beginRank = 0;
            // Matches the row count to the reward count. With 6 rows and 4 rewards the last 2 are
            // destroyed; with 3 rows and 5 rewards 2 copies of the First template are added.
            if (childs.Count >= rewards.Length)
            {
                List<Transform> newChilds = new List<Transform>();
                for (int i = 0; i < childs.Count; i++)
                {
                    if (rewards.Length >= i + 1)
                    {
                        newChilds.Add(childs[i]);
                    }
                    else
                    {
                        UnityEngine.Object.Destroy(childs[i].gameObject);
                    }
                }
                childs = newChilds;
            }
            else
            {
                for (int i = 0; i < rewards.Length; i++)
                {
                    if (childs.Count < i + 1)
                    {
                        Transform t = NGUITools.AddChild(AwardGrid.gameObject, Control("First")).transform;
                        childs.Add(t);
                    }
                }
            }

            for (int i = 0; i < rewards.Length; i++)
            {
                Transform child = childs[i];
                AReward award = rewards[i];
                if (child.GetComponent<UIDragScrollView>() == null)
                {
                    child.gameObject.AddComponent<UIDragScrollView>();
                }
                // Each reward ID is the last rank of a range that starts after the previous ID.
                // Ascending IDs 1, 2 and 5 give "第 1 名", "第 2 名" and "3-5". An ID not above
                // beginRank leaves the row's rank label unchanged.
                if (beginRank < award.ID)
                {
                    if (award.ID - beginRank > 1)
                    {
                        child.FindChild("RankLabel").GetComponent<UILabel>().text = (beginRank + 1).ToString() + "-" + award.ID.ToString();
                    }
                    else
                    {
                        child.FindChild("RankLabel").GetComponent<UILabel>().text = "第 " + award.ID.ToString() + " 名";
                    }
                    beginRank = award.ID;
                    child.GetComponentInParent<UIScrollView>().panel.Refresh();
                }
                // A reward whose item is "null" has its row destroyed. beginRank has already moved
                // past its ID, so the next range starts after it.
                if (award.item.Equals("null"))
                {
                    UnityEngine.Object.Destroy(child.gameObject);
                    continue;
                }
                // Items use the form "id#count|id#count". Only the first two fill FirstReward1 and
                // FirstReward2, and unused slots are hidden. "2#100|5#3" shows item 2 with "X100"
                // and item 5 with "X3".
                string[] items = award.item.Split(new char[] { '|' });

                for (int j = 0; j < 2; j++)
                {
                    GameObject go = child.FindChild("FirstReward" + (j + 1)).gameObject;

                    if (items.Length > j)
                    {
                        string s = items[j];
                        go.SetActive(true);

                        go.GetComponent<UISprite>().spriteName = Singleton<ItemBaseManager>.Instance.GetItem(int.Parse(s.Split(new char[] { '#' })[0])).Icon;
                        go.GetComponentInChildren<UILabel>().text = "X" + s.Split(new char[] { '#' })[1];
                    }
                    else
                    {
                        go.SetActive(false);
                    }
                }

            }
            // After repositioning, a SpringPanel on the scroll parent is created if needed and
            // pointed at zero, which scrolls the list back to its start.
            AwardGrid.Reposition();

            GameObject panel = AwardGrid.transform.parent.gameObject;
            if (panel.GetComponent<SpringPanel>() != null)
            {
                panel.GetComponent<SpringPanel>().target = Vector3.zero;
                panel.GetComponent<SpringPanel>().enabled = true;
            }
            else
            {
                panel.AddComponent<SpringPanel>();
                panel.GetComponent<SpringPanel>().target = Vector3.zero;
                panel.GetComponent<SpringPanel>().enabled = true;
            }
        }
    }

    /// <summary>
    /// 显示比赛介绍
    /// </summary>
    /// <param name="go"></param>
    private void showIntroduction(GameObject go)
    {
        // Switches to the introduction tab, hides the reward grid and shows the rule label for the
        // ladder or for ids 3, 6, 7 and 8. The ladder and id 3 share LadderBtnLabel, and other ids
        // show no label.
        ShowNow(2);
        AwardGrid.gameObject.SetActive(false);
        if (Singleton<LadderDataManager>.Instance.IsTianti())
        {
            LadderBtnLabel.SetActive(true);
        }
        else
        {
            switch (Singleton<LadderDataManager>.Instance.Dungeon.ID)
            {
                case 3:
                    LadderBtnLabel.SetActive(true);
                    break;
                case 6:
                    NoPropBtnLabel.SetActive(true);
                    break;
                case 7:
                    SpeedBtnLabel.SetActive(true);
                    break;
                case 8:
                    BaoPoBtnLabel.SetActive(true);
                    break;
            }
        }

    }

    private void MyRankClick(GameObject go)
    {
        // Closes this window and opens RankingListWnd if needed, then selects its integral list by
        // passing that tab's button to its click handler.
        Close(true);
        if (!Window<RankingListWnd>.Exist)
        {
            Window<RankingListWnd>.Instance.Open();
        }
        if(Window<GameStartWnd>.Exist)
        {
            Window<GameStartWnd>.Instance.Hide();
        }
        Window<RankingListWnd>.Instance.IntegralListClick(Window<RankingListWnd>.Instance.mBtnIntegralList);
    }
    /// <summary>
    /// 关闭奖励介绍面板事件
    /// </summary>
    /// <param name="go"></param>			
    private void CloseRewardPanelEvent(GameObject go)
    {
        // Returns to the selection panel and repeats the tab and label reset that showDetails
        // performs, including the delayed DetailBtn reveal.
        SelectPanel.SetActive(true);
        RewardPanel.SetActive(false);
        AwardGrid.gameObject.SetActive(true);
        if (Singleton<LadderDataManager>.Instance.IsTianti())
        {
            DelayDo.DelayDoWithTime("展示比赛介绍恩钮", DetaiBtns, 0.5f);
            LadderBtnLabel.SetActive(false);
        }
        else
        {
            switch (Singleton<LadderDataManager>.Instance.Dungeon.ID)
            {
                case 3:
                    DelayDo.DelayDoWithTime("展示比赛介绍恩钮", DetaiBtns, 0.5f);
                    LadderBtnLabel.SetActive(false);
                    break;
                case 6:
                    DelayDo.DelayDoWithTime("展示比赛介绍恩钮", DetaiBtns, 0.5f);
                    NoPropBtnLabel.SetActive(false);
                    break;
                case 7:
                    DelayDo.DelayDoWithTime("展示比赛介绍恩钮", DetaiBtns, 0.5f);
                    SpeedBtnLabel.SetActive(false);
                    break;
                case 8:
                    DelayDo.DelayDoWithTime("展示比赛介绍恩钮", DetaiBtns, 0.5f);
                    BaoPoBtnLabel.SetActive(false);
                    break;
                default:
                    DetailBtn.SetActive(false);
                    break;
            }
        }
    }

    /// <summary>
    /// Delayed target that brings DetailBtn back after it was hidden.
    /// </summary>
    private void DetaiBtns()
    {
        DetailBtn.SetActive(true);
    }

    /// <summary>
    /// 返回事件
    /// </summary>
    /// <param name="go"></param>
    private void closeWnd(GameObject go)
    {
        // Closes the socket on leaving, then shows GameStartWnd if it exists or opens it
        // otherwise.
        Close(true);
        SocketMessage.CloseSocket(false);
        if (Window<GameStartWnd>.Exist)
        {
            Window<GameStartWnd>.Instance.Show();
        }
        else
        {
            Window<GameStartWnd>.Instance.Open();
        }
    }

    //选择指引
    bool ChooseYinDao()
    {
        // Maps the dungeon id to a guide step: 3→30, 5→40, 6→50, 7→60. Ids 1, 2, 4 and 8 return
        // false with no step. Any other id returns true; it sets step 30 only for the ladder.
        switch (Singleton<LadderDataManager>.Instance.Dungeon.ID)
        {
            case 1:

                return false;
            case 2:
                return false;
            case 3:
                Window<YinDaoWnd>.Instance.ChangeStep(30);
                break;
            case 4:
                return false;
            case 5:
                Window<YinDaoWnd>.Instance.ChangeStep(40);
                break;
            case 6:
                Window<YinDaoWnd>.Instance.ChangeStep(50);
                break;
            case 7:
                Window<YinDaoWnd>.Instance.ChangeStep(60);
                break;
            case 8:
                return false;
            default:
                if (Singleton<LadderDataManager>.Instance.IsTianti())
                {
                    Window<YinDaoWnd>.Instance.ChangeStep(30);
                }
                break;

        }
        return true;
    }

    protected override bool OnShow()
    {
        // Refreshes every UIPanel under the window before the base show logic runs.
        UIPanel[] p = mWndObject.GetComponentsInChildren<UIPanel>();
        for (int i = 0; i < p.Length; i++)
        {
            p[i].Refresh();
        }
        return base.OnShow();

    }

    /// <summary>
    /// 获得查看的详细信息id
    /// </summary>
    /// <returns></returns>
    private int getDungeonId()
    {
        // The rank ID is divided by 3 and rounded up, using float division. Rank 8 gives 8/3≈2.67,
        // index 3, dungeon 11. Ranks 1–3 map to 9, 4–6 to 10, 7–9 to 11, and 10–15 to 12. Rank 0
        // or anything above 15 gives -1.
        Rank now = AbsBehaviour<GradeManager>.Instance.Rank;
        float totalLevel = 3;
        int index = Mathf.CeilToInt(now.ID / totalLevel);
        if (index < 1 || index > 5)
        {
            return -1;
        }
        switch (index)
        {
            case 1:
                return 9;
            case 2:
                return 10;
            case 3:
                return 11;
            case 4:
                return 12;
            case 5:
                return 12;
            default:
                return -1;
        }
    }

    protected override bool OnClose()
    {
        // OnClose also closes OpenLevelWnd if it is up, so the ladder overlay does not outlive
        // this window.
        if (Window<OpenLevelWnd>.Exist)
        {
            Window<OpenLevelWnd>.Instance.Close(true);
        }
        return base.OnClose();
    }
    /// <summary>
    /// 指引
    /// </summary>
    /// <param name="go"></param>
    void QuestionMarkClick(GameObject go)
    {
        // The window hides only when ChooseYinDao reports that a guide step was chosen.
        if (ChooseYinDao())
        {
            Hide();
        }
    }
}
