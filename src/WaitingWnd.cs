/*
 * Drives the waiting screen shown before a ladder match, in one of two modes: type 1 fills avatar
 * slots for the matched players and shows their download progress, and type 2 highlights the
 * current round on the ladder track. Callers pass a player list to showWaiting for mode 1 or null
 * for mode 2, and the first call after opening records the mode in openType, which OnClose resets
 * to -1. Each showWaiting call also starts preloading atlases and registers progress, completion
 * and error handlers on the download manager, which OnClose removes. otherStartGame ends the wait,
 * either with the slot start animation or by switching to LadderWnd's battle panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 等待界面
/// 天梯积分赛，天梯冠军赛的等待界面
/// </summary>
public class WaitingWnd : Window<WaitingWnd>
{
    GameObject WaitingForOther;//等待对手的界面物体
    GameObject WaitingForLadder;//等待其他天梯玩家的界面物体
    GameObject GOBG;//开始战斗动画背景界面
    UILabel WaitLab;//等待字样的UILabel
    /// <summary>
    /// 当前阶段的特效
    /// </summary>
    Transform NowStage;

    //最后一次的名字
    string lastSpriteName = string.Empty;
    /// <summary>
    /// 打开的类型 1对手 2天梯等待的方式
    /// </summary>
    sbyte openType = -1;//-1为不是普天梯界面打开，之后切换到天梯的时候需要重新打开调用

    /// <summary>
    /// 小动画显示的内容
    /// </summary>
    public List<string> contents = new List<string>();
    GameObject mRollMessage;

    TweenPosition mNowTween;
    /// <summary>
    /// 判断是否显示
    /// </summary>
    public bool isShow = false;

    /// <summary>
    /// 每个阶段头像信息列表
    /// </summary>
    List<singleWaitingUI> ItemList = new List<singleWaitingUI>();
    /// <summary>
    /// One entry per ladder round, taken from the first four children of WaitingForLadder and
    /// indexed by AdvancedNum in ladderUpdate.
    /// </summary>
    List<Transform> WaitBattleList = new List<Transform>();
    
    public override string PrefabName
    {
        get
        {
            return "WaitingWnd";
        }
    }

    protected override bool OnOpen()
    {
        GetCom();
        waitingOtherInit();
        waitingLadderInit();

        UIEventListener.Get(Control("CloseBtn")).onClick = (go) =>
        {
            Close(true);
            SocketMessage.CloseSocket(false);
            if (!LadderPrepositionWnd.Exist)
            {
                LadderPrepositionWnd.Instance.Open();
            }
            Player.getLadderViewManager().stopDown(true);//预下载资源停止下载
        };
        return base.OnOpen();
    }

    /// <summary>
    /// Resetting openType makes the next update pick its mode again, and clearing lastSpriteName
    /// stops ladderUpdate from restoring a sprite saved in an earlier session.
    /// </summary>
    protected override bool OnClose()
    {
        //移除进度条的事件
        Player.getLadderViewManager().GetDownManager().RemoveEvent4Item(updateProgress);
        Player.getLadderViewManager().GetDownManager().RemoveEvent4All(allComplete);
        Player.getLadderViewManager().GetDownManager().RemoveEvent4Error(error);
        openType = -1;
        lastSpriteName = string.Empty;
        return base.OnClose();
    }

    void allComplete()
    {
        updateProgress(Player.RoleID, 100);
    }

    /// <summary>
    /// Matches the download manager's per-item event shape, ignores name and bytes, and passes
    /// downType on as the local player's progress value.
    /// </summary>
    void updateProgress(string name, byte[] byteArray, sbyte downType)
    {
        updateProgress(Player.RoleID, downType);
    }

    void error(string message)
    {
        Log4NetUitl.unityLogError("下载错误:" + message);
        MessageBoxWnd.Instance.Show("等待下载错误：" + message);
    }

    /// <summary>
    /// Only the panel matching type is activated, so any value other than 1 or 2 leaves both panels
    /// hidden.
    /// </summary>
    void showWaiting(sbyte type)
    {
        Open();
        openType = type;
        WaitingForOther.SetActive(type == 1);
        WaitingForLadder.SetActive(type == 2);
    }
    void waitingOtherInit()
    {
        WaitingForOther = Control("WaitingForOther");

        Control("WaitingUIILabel").GetComponent<UILabel>().text = ManagerClass<LadderLogicManager>.Instance.getChangci(false);
        Control("WaitingUIILabel1").GetComponent<UILabel>().text = ManagerClass<LadderLogicManager>.Instance.getChangci(false);

        GOBG = Control("GOBG");
        GOBG.AddComponent<animationComplete>();

        ItemList.Clear();
        // With Limited 4 or more, slots Ladder1 to Ladder4 are used; with exactly 2, Ladder1 and a
        // moved Ladder2 are used and the others are hidden; any other value leaves ItemList empty,
        // so updates and progress calls do nothing.
        if (LadderDataManager.Instance.Dungeon.Limited >= 4)
        {
            for (int i = 0; i < 4; i++)//4个下载，先写死
            {
                ItemList.Add(new singleWaitingUI(Control(string.Format("Ladder{0}",i+1)).transform));
            }
        }
        else if (LadderDataManager.Instance.Dungeon.Limited == 2)
        {
            ItemList.Add(new singleWaitingUI(Control("Ladder1").transform));
            var go = Control("Ladder2").transform;
            ItemList.Add(new singleWaitingUI(go));
            go.transform.localPosition = new Vector3(-208, -157);//这种显示模式因为没有图片所以要自已手动更改位置
            Control("Ladder3").SetActive(false);
            Control("Ladder4").SetActive(false);
        }
    }

    void otherUpdate(List<MatchPlayer_Struct> dataList)
    {
        if (openType == -1)//直接显示
        {
            showWaiting((sbyte)1);
        }
        // While GOBG plays the start animation, slot contents stay frozen.
        if (GOBG.activeSelf)//正在动画中禁止刷新
            return;
        // Swaps the local player into index 0 so the first slot shows them, e.g. [A, B, Self]
        // becomes [Self, B, A].
        for (int i = 0; i < dataList.Count; i++)
        {
            if(dataList[i].RoleId == Player.RoleID)
            {
                MatchPlayer_Struct mps = dataList[0];
                dataList[0] = dataList[i];
                dataList[i] = mps;
            }
        }
        // Players beyond the slot count are dropped, and slots without a player keep their
        // previous content.
        for (int i = 0; i < ItemList.Count; i++)
        {
            if (dataList.Count <= i)//防止数据与显示位置不匹配报错
                break;
            ItemList[i].waiting(dataList[i]);
        }
    }
    //离开了
    public void otherDelete(long roleId)
    {
        var item = ItemList.Find((p) =>
            p.Same(roleId)
            );
        if (item != null)
            item.waitingDrop();
    }

    /// <summary>
    /// Types 1 and 2 follow the two waiting modes; any other value shows an error and returns to
    /// LadderPrepositionWnd.
    /// </summary>
    public void otherStartGame(sbyte ladderType)
    {
        if (openType == -1)//直接显示
        {
            showWaiting(ladderType);
        }
        if (ladderType == 1)
        {
            MainScript.Instance.StartCoroutine(delayStart());
        }
        else if (ladderType == 2)
        {
            Close(true);
            LadderWnd.Instance.Open();
            LadderWnd.Instance.showBattlePanel();
        }
        else
        {
            MessageBoxWnd.Instance.Show("开始比赛类型出错");
            Close(true);
            LadderPrepositionWnd.Instance.Open();
        }

    }

    /// <summary>
    /// Each slot gets its start effect with its own index, and after two seconds the slots are
    /// hidden and GOBG is shown, which also stops otherUpdate from refreshing them.
    /// </summary>
    IEnumerator delayStart()
    {
        for (int i = 0; i < ItemList.Count; i++)
        {
            ItemList[i].waitForStart(i);
        }
        yield return new WaitForSeconds(2);

        if (ItemList == null || ItemList.Count < 1)
            yield break;

        for (int i = 0; i < ItemList.Count; i++)
        {
            ItemList[i].gameObject.SetActive(false);
        }
        GOBG.SetActive(true);

    }


    #region 天梯的代码



    public void waitingLadderInit()
    {
        WaitingForLadder = Control("WaitingForLadder");

        WaitLab = Control("WaitLab").GetComponent<UILabel>();
        NowStage = Control("NowStage").transform;

        WaitBattleList.Clear();
        // Expects WaitingForLadder to have at least four children, one per round.
        for (int i = 0; i < 4; i++)
        {
            WaitBattleList.Add(WaitingForLadder.transform.GetChild(i));
        }
    }

    void ladderUpdate()
    {
        if (openType == -1)//直接显示
        {
            showWaiting((sbyte)2);
        }
        int num = LadderDataManager.Instance.AdvancedNum;//晋级个数，相当于几个轮次

        // num is used as the round index, so values outside 0 to 3 leave the track unchanged.
        if (WaitBattleList == null || num >= WaitBattleList.Count || num < 0)
        {
            return;
        }
        U.startForText(WaitLab, "等待其他玩家");
        NowStage.parent = WaitBattleList[num];
        // Moving from round 0 to round 1 gives slot 0 back its saved sprite, then saves slot 1's
        // sprite before replacing it with the highlight.
        if (lastSpriteName != string.Empty && num>0)
        {
            WaitBattleList[num-1].GetComponent<UISprite>().spriteName = lastSpriteName;
        }

        lastSpriteName = WaitBattleList[num].GetComponent<UISprite>().spriteName;
        WaitBattleList[num].GetComponent<UISprite>().spriteName = "window_tianti_bg_03"; 
    }


    #endregion

    /// <summary>
    /// 显示等下页面
    /// </summary>
    public void showWaiting(List<MatchPlayer_Struct> playerList = null)
    {
        if (playerList == null)
        {
            ladderUpdate();
        }
        else
        {
            otherUpdate(playerList);
        }
        Player.getLadderViewManager().loadBeanList(LadderDataManager.Instance.AtlasList);
        //添加新的事件
        Player.getLadderViewManager().GetDownManager().RemoveEvent4Item(updateProgress);
        Player.getLadderViewManager().GetDownManager().RemoveEvent4All(allComplete);
        Player.getLadderViewManager().GetDownManager().RemoveEvent4Error(error);
        Player.getLadderViewManager().GetDownManager().AddEvent2Item(updateProgress);
        Player.getLadderViewManager().GetDownManager().AddEvent2All(allComplete);
        Player.getLadderViewManager().GetDownManager().AddEvent2Error(error);
    }

    public void updateProgress(long roleId, sbyte progress)
    {
        for (int i = 0; i < ItemList.Count; i++)
        {
            // Stops at the first slot whose changeProgress returns true, so one update changes at
            // most one slot.
            if (ItemList[i].changeProgress(roleId, progress))
                break;
        }
    }


    /// <summary>
    /// Random.Range with int bounds excludes the upper bound, giving an index from 0 to tips.Length
    /// minus 1, or 0 when there are no tips.
    /// </summary>
    int getContent()
    {
        int index = 0;
        if (tips.Length != 0)
        {
            index = Random.Range(0, tips.Length);
        }
        return index;
    }

    //提示的tip滚动
    Tip[] tips;

    void GetCom()
    {
        mRollMessage = Control("RollMessage");
        // Shows one randomly chosen tip when the window opens.
        tips = TipManager.Instance.GetAllItem();
        mRollMessage.GetComponent<UILabel>().text = tips[getContent()].Content;
    }

    public void RollMessage(string content)
    {

    }

    void DesTween()
    {
        Destroy(mNowTween);
        isShow = false;
    }
}
