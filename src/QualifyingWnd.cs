/*
 * Fills in and runs the end-of-match result screen, with one layout for ladder matches and another
 * for other matches. Before it is filled, the prefab controls are bound when the window opens, and
 * ShowWinAnim can show the win or lose banner. clearingTheBattle is the entry point after a match:
 * it sends a reward request, fills one of the two layouts, sets the music, lists the opponents,
 * and only then closes the battle data and the socket. The buttons then lead back to the start
 * window, to a rematch or to the promotion window, and they copy the pending experience values
 * into Player when a rematch is chosen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Control lookups happen in initTransform on every open, so the public fields reassigned there
/// hold the bound prefab objects, not values set in the inspector.
/// </summary>
public class QualifyingWnd : Window<QualifyingWnd> {
    /// <summary>
    /// Root objects of the two result layouts; clearingTheBattle shows exactly one of them based on
    /// IsTianti.
    /// </summary>
    private GameObject CloseForOther;
    private GameObject CloseForLadder;

    public GameObject OKBtnOther;
    public GameObject ReBtnOther;

    public GameObject OKBtnLadder;
    private GameObject ReBtnLadder;

    public GameObject Decoration1;
    public GameObject Decoration2;


    /// <summary>
    /// Parent of the ladder reward slots; its children are collected into awardsList.
    /// </summary>
    public GameObject AwardList;


    /// <summary>
    /// 道馆级别，字体
    /// </summary>
    public UILabel DWlabel;
    /// <summary>
    /// 道馆级别，图片
    /// </summary>
    public UISprite mRankSprite;
    /// <summary>
    /// 经验条进度,字体
    /// </summary>
    public UILabel ProgressBarLabel;
    /// <summary>
    /// 提示
    /// </summary>
    public UILabel TipLabel;
    /// <summary>
    /// 经验条
    /// </summary>
    public UISlider ProgressBar;
    /// <summary>
    /// 道馆级别，图片
    /// </summary>
    public UISprite Integral;

    public GameObject getRewardBg;
    /// <summary>
    /// 恭喜胜利
    /// </summary>
    public UILabel SucceedTou;

    /// <summary>
    /// Second experience bar, animated to the new experience ratio while ProgressBar is animated to
    /// the previous one, so the gap between them shows the gain.
    /// </summary>
    private UISlider ProgressBarTwo;

    /// <summary>
    /// Experience-change label; it stays hidden when UpExp is zero.
    /// </summary>
    private GameObject UP;

    private UILabel PlayerName;

    private UILabel LadderName;

    private UILabel LadderName1;

    private Transform RankList;

    private UILabel mLianShengLabel;

    private UISprite mDecoration1Sprite;

    private GameObject mFXBtn1;

    private GameObject mFXBtn2;

    private GameObject OtherEnemyList;

    private GameObject LadderEnemyList;

    private GameObject mLianShengPanel;

    private GameObject mLianShengShow;


    /// <summary>
    /// Reward slots for the ladder layout, filled by updateAwardsIcon.
    /// </summary>
    private List<Transform> awardsList = new List<Transform>();

    /// <summary>
    /// Reward slots for the other layout, filled by currentWndClose from the children of
    /// RewardList.
    /// </summary>
    private List<Transform> RewardListAttribute = new List<Transform>();

    public override string PrefabName {
        get {
            return "QualifyingWnd";
        }
    }
    /// <summary>
    /// Switching the music type back to 0 on close undoes the victory or defeat type that setMusic
    /// chose.
    /// </summary>
    protected override bool OnClose() {
        AudioSourceManager.isChange = true;
        AudioSourceManager.type = 0;
        return base.OnClose();
    }
    /// <summary>
    /// Controls are bound before the base open logic runs, so every later update method can use the
    /// cached fields.
    /// </summary>
    protected override bool OnOpen() {
        initTransform();
        return base.OnOpen();
    }
    /// <summary>
    /// Runs on every open and rebuilds both slot lists, so stale entries from an earlier open never
    /// remain.
    /// </summary>
    private void initTransform() {
        mLianShengPanel = Control("LianShengPanel");
        mLianShengShow = Control("LianShengShow");

        CloseForOther = Control("CloseForOther");
        CloseForLadder = Control("CloseForLadder");
        ProgressBarTwo = Control("ProgressBarTwo").GetComponent<UISlider>();
        Integral = Control("Integral").GetComponent<UISprite>();
        SucceedTou = Control("SucceedTou").GetComponent<UILabel>();
        DWlabel = Control("DWLabel").GetComponent<UILabel>();
        mRankSprite = Control("RankSprite").GetComponent<UISprite>();
        ProgressBarLabel = Control("ProgressBarLabel").GetComponent<UILabel>();
        TipLabel = Control("TipLabel").GetComponent<UILabel>();
        ProgressBar = Control("ProgressBar").GetComponent<UISlider>();

        Decoration1 = Control("Decoration1");
        Decoration2 = Control("Decoration2");

        AwardList = Control("AwardList");
        getRewardBg = Control("getRewardBg");
        UP = Control("UP");

        // Clearing first keeps awardsList[i] aligned with child i when the window is opened again.
        awardsList.Clear();
        for (int i = 0; i < AwardList.transform.childCount; i++) {
            awardsList.Add(AwardList.transform.GetChild(i));
            awardsList[i].gameObject.SetActive(false);
        }
        AwardList.SetActive(false);

        PlayerName = Control("PlayerName").GetComponent<UILabel>();
        LadderName = Control("LadderName").GetComponent<UILabel>();
        LadderName1 = Control("LadderName1").GetComponent<UILabel>();

        Transform rewardlist = Control("RewardList").transform;
        RewardListAttribute.Clear();
        // Every slot starts hidden; only the slots that receive a reward are shown again later.
        for (int i = 0; i < rewardlist.childCount; i++) {
            RewardListAttribute.Add(rewardlist.GetChild(i));
            RewardListAttribute[i].gameObject.SetActive(false);
        }
        RankList = Control("RankList").transform;
        mDecoration1Sprite = Control("Decoration1Sprite").GetComponent<UISprite>();
        mDecoration1Sprite.spriteName = LocalizationUtil.GetLocalizationIMG(7, mDecoration1Sprite.spriteName);

        OKBtnLadder = Control("OKBtnLadder");
        ReBtnLadder = Control("ReBtnLadder");

        OKBtnOther = Control("OKBtnOther");
        ReBtnOther = Control("ReBtnOther");

        mLianShengLabel = Control("LianShengLabel").GetComponent<UILabel>();
        mFXBtn1 = Control("FXBtn1");
        mFXBtn2 = Control("FXBtn2");


        U.SetShareEvent(mFXBtn1, null);
        U.SetShareEvent(mFXBtn2, null);


        // These default handlers are replaced later in updateUI for the ladder layout, so what the
        // buttons do there depends on whether a promotion happened.
        UIEventListener.Get(OKBtnLadder).onClick = (GameObject go) => {
            Window<GameStartWnd>.Instance.Show();
            if (Window<LadderWnd>.Exist) {
                Window<LadderWnd>.Instance.Close(true);
            }
            ScreenSleepUtil.ScreenSleep();
            Close(true);
        };

        // Both rematch buttons share ReGame, but updateUI gives ReBtnLadder a different handler
        // when the player was promoted.
        UIEventListener.Get(ReBtnLadder).onClick  = ReGame;

        UIEventListener.Get(OKBtnOther).onClick = (GameObject go) => {
            Window<GameStartWnd>.Instance.Show();
            ScreenSleepUtil.ScreenSleep();
            Close(true);
        };

        UIEventListener.Get(ReBtnOther).onClick = ReGame;

        OtherEnemyList = Control("OtherEnemyList");
        LadderEnemyList = Control("LadderEnemyList");

    }

    /// <summary>
    /// When againBattle returns true, nothing else is opened here; when it returns false, the start
    /// window is shown instead. The pending experience is saved and the window closes in both
    /// cases.
    /// </summary>
    private void ReGame(GameObject rebtn) {
        if (Window<LadderWnd>.Exist) {
            Window<LadderWnd>.Instance.Close(true);
        }

        if (Singleton<LadderDataManager>.Instance.againBattle()) {
        } else {
            Window<GameStartWnd>.Instance.Show();
        }
        saveExp();
        Close(true);
    }

    /// <summary>
    /// Copies the experience values held by UpdateNewExpWnd into Player, except when both are lower
    /// than the player's. For example, stored level 3 and exp 50 against the player's 4 and 80 are
    /// skipped, while level 5 and exp 10 against 4 and 80 are copied, because only one of them is
    /// lower.
    /// </summary>
    private void saveExp() {
        if (UpdateNewExpWnd.newLevel < Player.NewLevel && UpdateNewExpWnd.newExp < Player.NewExp) {
            return;
        } 

        Player.NewLevel = UpdateNewExpWnd.newLevel;
        Player.NewExp =UpdateNewExpWnd.newExp;
    }
    /// <summary>
    /// 更新UI
    /// </summary>
    public void updateUI(bool victory) {
        // The promotion flag and the reward list come from GradeManager, which must be filled for
        // this match before this method runs.
        bool upgrade = GradeManager.Instance.IsUpgrade;
        List<RewardBean> victoryGoodsList = GradeManager.Instance.victoryGoodsList;

        Transform OKBtnLabell = Control("OKBtnLabell").transform;
        // On promotion the button reads "确定" (confirm); otherwise it reads "首页" (home). The label
        // and its child shadow label get the same text.
        OKBtnLabell.GetComponent<UILabel>().text = upgrade ? "确定" : "首页";
        OKBtnLabell.FindChild("OKBtnLabell1").GetComponent<UILabel>().text = upgrade ? "确定" : "首页";
        // This hides ReBtnLadder on promotion, but the promotion branch below shows it again, so
        // the visibility set later is the one that holds.
        updateBtnUI(upgrade);

        bool isHaveAward = victoryGoodsList.Count > 0;
        updateAwardsIcon(victoryGoodsList);
        updateFixedUI(victory, upgrade, isHaveAward);

        // On promotion, the rematch button becomes the only exit: OK is hidden, every label on
        // ReBtnLadder reads "首页", and its click opens the promotion window.
        if (upgrade) {
            OKBtnLadder.SetActive(false);
            ReBtnLadder.SetActive(true);
            UILabel[] labs = ReBtnLadder.GetComponentsInChildren<UILabel>();
            for (int i = 0; i < labs.Length; i++) {
                labs[i].text = "首页";
            }
            UIEventListener.VoidDelegate okAction = (GameObject go) => {
                if (Window<LadderWnd>.Exist) {
                    Window<LadderWnd>.Instance.Close(true);
                }
                Window<GameStartWnd>.Instance.Show();
                List<GoodsList_Struct> receiveGoodsList = GradeManager.Instance.upgradeGoodsList;
                // The previous rank is looked up from AllExp - UpExp, the total before this
                // match's gain, and passed together with the new rank.
                Window<PromotionWnd>.Instance.openPromotion(receiveGoodsList, GradeManager.Instance.getRank(GradeManager.Instance.AllExp - GradeManager.Instance.UpExp), GradeManager.Instance.Rank);
                ScreenSleepUtil.ScreenSleep();
                Close(true);
            };
            // This replaces ReGame on ReBtnLadder, so a promoted player cannot start a rematch
            // from this screen.
            UIEventListener.Get(ReBtnLadder).onClick = okAction;
        } else {
            // Without a promotion, only OK gets a new handler, which also closes LadderWnd when it
            // exists; ReBtnLadder keeps ReGame.
            UIEventListener.VoidDelegate okAction = (GameObject go) => {
                if (Window<LadderWnd>.Exist) {
                    Window<LadderWnd>.Instance.Close(true);
                }
                Window<GameStartWnd>.Instance.Show();
                ScreenSleepUtil.ScreenSleep();
                Close(true);
            };
            UIEventListener.Get(OKBtnLadder).onClick = okAction;

        }
    }


    /// <summary>
    /// The victory and defeat decorations are mutually exclusive, and the tip label shows only when
    /// there is no reward list.
    /// </summary>
    private void updateFixedUI(bool victory, bool upgrade, bool isHaveAward) {
        Rank Rank = GradeManager.Instance.Rank;
        Integral.spriteName = Rank.Material;
        TipLabel.gameObject.SetActive(!isHaveAward);
        Decoration1.SetActive(victory);
        Decoration2.SetActive(!victory);
        ShowLs();
        int upexp = GradeManager.Instance.UpExp;
        // UP is hidden only for a zero change, so the red "(-1)" set below is visible only when
        // UpExp is negative.
        UP.SetActive(upexp != 0);
        if (upexp > 0) {
            // start is the new ratio and end is the ratio before the gain. For example, NowExp 60,
            // NeedExp 100 and UpExp 20 give start 0.6 and end 0.4. They are stored in fields
            // because ShowUp runs half a second later through DelayDo.
            start = (float)GradeManager.Instance.NowExp / (float)GradeManager.Instance.NeedExp;
            end = ((float)GradeManager.Instance.NowExp - upexp) / (float)GradeManager.Instance.NeedExp;
            DelayDo.DelayDoWithTime("等待生长", ShowUp, 0.5f);
        } else {
            // When there is no gain, both bars jump straight to the current ratio instead of
            // animating.
            UP.GetComponent<UILabel>().text = "(-1)";
            UP.GetComponent<UILabel>().color = Color.red;
            ProgressBar.value = (float)GradeManager.Instance.NowExp / (float)GradeManager.Instance.NeedExp;
            ProgressBarTwo.value = (float)GradeManager.Instance.NowExp / (float)GradeManager.Instance.NeedExp;
        }
        SucceedTou.text = victory ? "恭喜胜利" : "游戏失败";
        TipLabel.text = victory ? string.Empty : "游戏失败了，不要气馁，继续努力哦！";
        ProgressBarLabel.text = GradeManager.Instance.NowExp + " / " + GradeManager.Instance.NeedExp;
        DWlabel.text = Rank.Name;
        mRankSprite.spriteName = Rank.Material;
        string leveluptext = "\n\n恭喜您段位提升\n当前段位为";
        leveluptext = LocalizationUtil.getString(leveluptext);
    }

    /// <summary>
    /// The label is only turned on here, at three or more ladder wins in a row; below three it is
    /// left in whatever state it already has.
    /// </summary>
    private void ShowLs() {
        if (Player.LadderVictoryCount >= 3) {
            mLianShengLabel.gameObject.SetActive(true);
            string liansheng = "连胜";
            liansheng = LocalizationUtil.getKey(liansheng);
            mLianShengLabel.text = Player.LadderVictoryCount + liansheng;
        }
    }

    /// <summary>
    /// Shows the streak hint for two seconds. Below three wins it shows how many more are needed
    /// (3 minus the count, for example 1 win gives 2); from three up it shows the count. Ladder
    /// matches use LadderVictoryCount and others AllVictoryCount, each at its own height.
    /// </summary>
    private void ShowLsLabel() {
        // The check matters because this can run while the window is being set up or torn down;
        // without it, the panel fields could refer to nothing.
        if (Window<QualifyingWnd>.Exist) {
            string lianshengla = "再胜利";
            lianshengla = LocalizationUtil.getKey(lianshengla);
            string lianshengld = "次就可以拿到连胜奖励，连胜越多奖励越多!";
            lianshengld = LocalizationUtil.getKey(lianshengld);
            string lianshengra = "已达成";
            lianshengra = LocalizationUtil.getKey(lianshengra);
            string lianshengrd = "连胜，连胜越多奖励越多!";
            lianshengrd = LocalizationUtil.getKey(lianshengrd);

            mLianShengPanel.SetActive(true);
            // The panel hides itself two seconds later through cloLiansheng.
            DelayDo.DelayDoWithTime("等待隐藏", cloLiansheng, 2.0f);

            // The two layouts place the streak panel at different heights, -569 for ladder and
            // -677 for the rest, and read different counters.
            if (Singleton<LadderDataManager>.Instance.IsTianti()) {
                mLianShengShow.transform.localPosition = new Vector3(0f, -569f);
                if (Player.LadderVictoryCount >= 3) {
                    mLianShengShow.GetComponentInChildren<UILabel>().text = lianshengra + Player.LadderVictoryCount + lianshengrd;
                } else {
                    mLianShengShow.GetComponentInChildren<UILabel>().text = lianshengla + (3 - Player.LadderVictoryCount) + lianshengld;
                }
            } else {
                mLianShengShow.transform.localPosition = new Vector3(0f, -677f);
                if (Player.AllVictoryCount >= 3) {
                    mLianShengShow.GetComponentInChildren<UILabel>().text = lianshengra + Player.AllVictoryCount + lianshengrd;
                } else {
                    mLianShengShow.GetComponentInChildren<UILabel>().text = lianshengla + (3 - Player.AllVictoryCount) + lianshengld;
                }
            }
        }
    }

    /// <summary>
    /// The null check covers the delayed call firing after the window and its panel have been
    /// destroyed.
    /// </summary>
    private void cloLiansheng() {
        if (mLianShengPanel != null) {
            mLianShengPanel.SetActive(false);
        }
    }

    /// <summary>
    /// Both animations start from 0: ProgressBar goes to end (the ratio before the gain) and
    /// ProgressBarTwo goes to start (the new ratio).
    /// </summary>
    private void ShowUp() {
        CoroutinesManager.Instance.startCorutines(upExp(0, end, 10, ProgressBar));
        CoroutinesManager.Instance.startCorutines(upExp(0, start, 10, ProgressBarTwo));
    }

    /// <summary>
    /// Only ReBtnLadder is toggled here; OKBtnLadder is handled by updateUI.
    /// </summary>
    private void updateBtnUI(bool upgrade) {
        ReBtnLadder.SetActive(!upgrade);
    }

    /// <summary>
    /// Stops the running LadderWnd game before the result layout for non-ladder matches is filled.
    /// </summary>
    private void closeBattle(List<RewardBean> victoryList, bool isVictory) {
        if (Window<LadderWnd>.Exist) {
            Window<LadderWnd>.Instance.stopGame();
        }
        currentWndClose(victoryList, isVictory);
    }

    /// <summary>
    /// 关闭窗体并处理奖励
    /// </summary>
    private void currentWndClose(List<RewardBean> rewardList, bool isVictory) {
        if (Window<LadderWnd>.Exist) {
            Window<LadderWnd>.Instance.Close(true);
        }

        PlayerName.text = Player.Name;
        LadderName1.text = Singleton<LadderDataManager>.Instance.Dungeon.Activity;
        LadderName1.transform.FindChild("LadderName2").GetComponent<UILabel>().text = Singleton<LadderDataManager>.Instance.Dungeon.Activity;

        string str = Singleton<LadderDataManager>.Instance.Dungeon.Activity;
        str = LocalizationUtil.getKey(str);
        string temp = "恭喜您在 ";
        temp = LocalizationUtil.getKey(temp);
        string temp2 = " 中击败了其他对手，";
        temp2 = LocalizationUtil.getKey(temp2);
        string temp3 = "抱歉您在 ";
        temp3 = LocalizationUtil.getKey(temp3);
        string temp4 = " 中不幸惜败，";
        temp4 = LocalizationUtil.getKey(temp4);
        // The round string from getChangci picks which rank sprites are shown on a loss; on a win
        // only the Max sprite is shown.
        getChangCi(LadderLogicManager.Instance.getChangci(true), isVictory);

        Control("lowb").GetComponent<UILabel>().text = isVictory ? temp + str + temp2 : temp3 + str + temp4;
        RankList.gameObject.SetActive(isVictory);
        Control("SLabel").GetComponent<UILabel>().text = isVictory ? "获得：" : "请再接再励重新挑战。 ";
        // Slots are filled in order. Rewards beyond the number of slots are not shown, and slots
        // beyond the number of rewards are hidden. Each shown reward is placed from its index, the
        // reward count and a spacing of 150.
        for (int i = 0; i < RewardListAttribute.Count; i++) {
            if (i < rewardList.Count) {
                RewardBean attribute = rewardList[i];
                RewardListAttribute[i].gameObject.SetActive(true);
                RewardListAttribute[i].localPosition = new Vector3(U.getCenterPosition(i, rewardList.Count, 150), 0);
                RewardListAttribute[i].GetComponent<UISprite>().spriteName = Singleton<ItemBaseManager>.Instance.GetItem(attribute.Itemid).Icon;
                RewardListAttribute[i].FindChild("RewardCount").GetComponent<UILabel>().text = string.Format("X{0}", attribute.ItemNum);
                RewardListAttribute[i].FindChild("RewardName").GetComponent<UILabel>().text = Singleton<ItemBaseManager>.Instance.GetItem(attribute.Itemid).Name;

                Transform typeSpriteTran = RewardListAttribute[i].transform.FindChild("TypeSprite");
                UpdateTypeSprite(attribute, typeSpriteTran);

                // Each shown reward is reported to analytics under the regular-match label;
                // rewards that do not fit a slot are not reported.
                TalkingDataHelper.Instance.OnReward(attribute.Itemid, "常规比赛奖励", attribute.ItemNum);
            } else {
                RewardListAttribute[i].gameObject.SetActive(false);
            }

        }
        UpdateNewExpSTOC.setClick(OKBtnOther);
    }

    /// <summary>
    /// Only a victory shows the streak hint; music type 3 is used for victory and 4 for defeat, and
    /// isChange is set so the new type is picked up.
    /// </summary>
    private void setMusic(bool victory) {
        AudioSourceManager.isChange = true;
        if (victory) {
            ShowLsLabel();
            AudioSourceManager.type = 3;
        } else {
            AudioSourceManager.type = 4;
        }
    }

    /// <summary>
    /// Ladder-layout version of the reward slot fill: it uses a spacing of 130 and reports rewards
    /// under a different analytics label from currentWndClose.
    /// </summary>
    public void updateAwardsIcon(List<RewardBean> list) {
        getRewardBg.SetActive(list.Count > 0);
        AwardList.SetActive(list.Count > 0);
        if (list == null) { return; }
        // Rewards beyond the number of slots are not shown; extra slots are hidden.
        for (int i = 0; i < awardsList.Count; i++) {
            if (i < list.Count) {
                RewardBean goods = list[i];
                awardsList[i].gameObject.SetActive(true);
                awardsList[i].GetComponent<UISprite>().spriteName = Singleton<ItemBaseManager>.Instance.GetItem(goods.Itemid).Icon;
                awardsList[i].transform.FindChild("AwardLabel").GetComponent<UILabel>().text = "X" + goods.ItemNum.ToString();
                awardsList[i].transform.FindChild("RewardName").GetComponent<UILabel>().text = Singleton<ItemBaseManager>.Instance.GetItem(goods.Itemid).Name;
                awardsList[i].transform.localPosition = new Vector2(U.getCenterPosition(i, list.Count, 130), 0f);

                Transform typeSpriteTran = awardsList[i].transform.FindChild("TypeSprite");
                UpdateTypeSprite(goods, typeSpriteTran);

                TalkingDataHelper.Instance.OnReward(goods.Itemid, "比赛奖励", goods.ItemNum);
            } else {
                awardsList[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Moves the slider from start toward end in fixed-timestep steps, and stops early if the
    /// slider is destroyed.
    /// </summary>
    IEnumerator upExp(float start, float end, float time, UISlider slider) {
        float time1 = 0;
        while (slider != null) {
            // time1 counts fixed-step seconds, so the loop runs about `time` seconds; with time 10
            // and a 0.02 step, that is 500 iterations.
            if (time1 >= time) { break; }
            time1 += Time.fixedDeltaTime;
            // Mathf.Lerp clamps its factor to 1, so the bar reaches end once time1 passes 1 second
            // and holds there for the rest of the loop.
            float lerpValue = Mathf.Lerp(start, end, time1);
            slider.value = lerpValue;
            yield return new WaitForFixedUpdate();
        }
    }

    /// <summary>
    /// Shared between updateFixedUI, which sets them, and ShowUp, which reads them after the delay.
    /// </summary>
    private float end;
    private float start;

    /// <summary>
    /// Looked up in ShowWinAnim rather than initTransform.
    /// </summary>
    private GameObject EndAnim;
    private GameObject WinAnim;
    private GameObject LoseAnim;

    /// <summary>
    /// Sets up the rank sprites from the round name. On a loss, the visible sprites are placed left
    /// to right at y 48, with 29 units between them. For every listed round, Rank4 gets a localized
    /// sprite and an extra half-space offset.
    /// </summary>
    private void getChangCi(string changci, bool isVictory) {
        float space = 29f;
        UISprite Max = RankList.FindChild("Max").GetComponent<UISprite>();
        Max.spriteName = LocalizationUtil.GetLocalizationIMG(15, Max.spriteName);
        UISprite Rank1 = RankList.FindChild("Rank1").GetComponent<UISprite>();
        UISprite Rank2 = RankList.FindChild("Rank2").GetComponent<UISprite>();
        UISprite Rank3 = RankList.FindChild("Rank3").GetComponent<UISprite>();
        UISprite Rank4 = RankList.FindChild("Rank4").GetComponent<UISprite>();
        Max.gameObject.SetActive(isVictory);
        Rank1.gameObject.SetActive(!isVictory);
        Rank2.gameObject.SetActive(!isVictory);
        Rank3.gameObject.SetActive(!isVictory);
        Rank4.gameObject.SetActive(!isVictory);
        // A win shows only Max, so the round lookup below applies to losses only.
        if (isVictory) { return; }
        string tianti_top_11 = "window_tianti_top_11";
        tianti_top_11 = LocalizationUtil.GetLocalizationIMG(14, tianti_top_11);
        string championshipRank = "tianti_45";
        championshipRank = LocalizationUtil.GetLocalizationIMG(15, championshipRank);

        // Each case hides the leading sprites it does not need and passes a slot count one higher
        // than the number of sprites it places. An unknown round is logged and leaves all four
        // sprites shown with their previous names and positions.
        switch (changci) {
            case "128强":
                setPos_Tex(Rank1, "tianti_42", new Vector3(U.getCenterPosition(0, 5, space), 48));
                setPos_Tex(Rank2, "tianti_43", new Vector3(U.getCenterPosition(1, 5, space), 48));
                setPos_Tex(Rank3, "tianti_49", new Vector3(U.getCenterPosition(2, 5, space), 48));
                setPos_Tex(Rank4, tianti_top_11, new Vector3(U.getCenterPosition(3, 5, space) + space / 2, 48));
                break;
            case "64强":
                Rank1.gameObject.SetActive(false);
                setPos_Tex(Rank2, "tianti_47", new Vector3(U.getCenterPosition(0, 4, space), 48));
                setPos_Tex(Rank3, "tianti_45", new Vector3(U.getCenterPosition(1, 4, space), 48));
                setPos_Tex(Rank4, tianti_top_11, new Vector3(U.getCenterPosition(2, 4, space) + space / 2, 48));

                break;
            case "32强":
                Rank1.gameObject.SetActive(false);
                setPos_Tex(Rank2, "tianti_44", new Vector3(U.getCenterPosition(0, 4, space), 48));
                setPos_Tex(Rank3, "tianti_43", new Vector3(U.getCenterPosition(1, 4, space), 48));
                setPos_Tex(Rank4, tianti_top_11, new Vector3(U.getCenterPosition(2, 4, space) + space / 2, 48));
                break;
            case "16强":
                Rank1.gameObject.SetActive(false);
                setPos_Tex(Rank2, "tianti_42", new Vector3(U.getCenterPosition(0, 4, space), 48));
                setPos_Tex(Rank3, "tianti_47", new Vector3(U.getCenterPosition(1, 4, space), 48));
                setPos_Tex(Rank4, tianti_top_11, new Vector3(U.getCenterPosition(2, 4, space) + space / 2, 48));
                break;
            case "8强":
                Rank1.gameObject.SetActive(false);
                Rank2.gameObject.SetActive(false);
                setPos_Tex(Rank3, "tianti_49", new Vector3(U.getCenterPosition(0, 3, space), 48));
                setPos_Tex(Rank4, tianti_top_11, new Vector3(U.getCenterPosition(1, 3, space) + space / 2, 48));
                break;
            case "冠军赛":
                Rank1.gameObject.SetActive(false);
                Rank2.gameObject.SetActive(false);
                setPos_Tex(Rank3, championshipRank, new Vector3(U.getCenterPosition(0, 3, space), 48));
                setPos_Tex(Rank4, tianti_top_11, new Vector3(U.getCenterPosition(1, 3, space) + space / 2, 48));
                break;
            default:
                Log4NetUitl.unityLog("进度出错", null);
                break;
        }
    }

    /// <summary>
    /// Sets the name first and then the position, both in the sprite's local space.
    /// </summary>
    private void setPos_Tex(UISprite sprite, string spriteName, Vector3 pos) {
        sprite.spriteName = spriteName;
        sprite.transform.localPosition = pos;
    }
    /// <summary>
    /// 清算战局
    /// </summary>
    public void clearingTheBattle(bool isVictory) {
        // 获取成就
        GetAch();

        // This flag picks the layout, the reward fill path and which enemy list is used.
        bool isTianti = Singleton<LadderDataManager>.Instance.IsTianti();

        CloseForLadder.SetActive(isTianti);
        CloseForOther.SetActive(!isTianti);

        // Both branches read LadderDataManager data, such as LadderHigh_struct_List and Dungeon,
        // before its closeBattle call below, so the order of these steps must stay as it is.
        if (isTianti) {
            updateUI(isVictory);

            setMusic(isVictory);
            
            showEnemyList(Singleton<LadderDataManager>.Instance.LadderHigh_struct_List, LadderEnemyList.transform);
        } else {
            List<RewardBean> victoryList = GradeManager.Instance.victoryGoodsList;
            closeBattle(victoryList, isVictory);

            setMusic(isVictory);
            
            showEnemyList(Singleton<LadderDataManager>.Instance.LadderHigh_struct_List, OtherEnemyList.transform);
        }

        // Closing the battle and the socket comes last, after the reward request in GetAch has
        // already been written.
        Singleton<LadderDataManager>.Instance.closeBattle();
        SocketMessage.CloseSocket(false);
    }



    /// <summary>
    /// Sends the reward request packet to the player's server address; no reply is handled here.
    /// </summary>
    private void GetAch() {
        GiveRewardCTOS ctos = new GiveRewardCTOS();
        LinkWriteOnlyPacket.writePacket(Player.Ip, ctos.getWriteData());
    }

    /// <summary>
    /// Only types 1 and 2 get a localized marker sprite name; any other type leaves the name empty.
    /// </summary>
    private string GetTypeSpriteName(int type) {
        string name = string.Empty;
        switch (type) {
            case 1:
                name = "JieSuan_01";
                name = LocalizationUtil.GetLocalizationIMG(40, name);
                break;
            case 2:
                name = "JieSuan_02";
                name = LocalizationUtil.GetLocalizationIMG(41, name);
                break;
        }
        return name;
    }

    /// <summary>
    /// The DEFAULT reward type hides the marker; every other type shows it and gets its sprite from
    /// GetTypeSpriteName. A slot without a TypeSprite child is skipped.
    /// </summary>
    private void UpdateTypeSprite(RewardBean rewardBean, Transform typeSpriteTran) {
        if (typeSpriteTran != null) {
            int type = rewardBean.Type;
            bool bl = type == (int)EnumStructData.RewardTiantiDynType.DEFAULT;
            typeSpriteTran.gameObject.SetActive(!bl);

            if (bl) return;

            UISprite typeSprite = typeSpriteTran.GetComponent<UISprite>();
            if (typeSprite != null) {
                typeSprite.spriteName = GetTypeSpriteName(type);
            }
        }
    }

    /// <summary>
    /// The window is opened first, and then the banner objects are looked up. Each banner sprite
    /// name is passed through localization, and only the one for the match result stays active.
    /// </summary>
    internal void ShowWinAnim(bool isVictory) {
        Open();
        EndAnim = Control("EndAnim");
        WinAnim = Control("WinAnim");
        LoseAnim = Control("LoseAnim");
        EndAnim.SetActive(true);
        UISprite winAnim = WinAnim.GetComponent<UISprite>();
        winAnim.spriteName = LocalizationUtil.GetLocalizationIMG(7, winAnim.spriteName);
        UISprite loseAnim = LoseAnim.GetComponent<UISprite>();
        loseAnim.spriteName = LocalizationUtil.GetLocalizationIMG(8, loseAnim.spriteName);
        WinAnim.SetActive(isVictory);
        LoseAnim.SetActive(!isVictory); 
    }

    /// <summary>
    /// Entry 0 of the list is skipped, so N entries fill N-1 child slots. For example, 4 entries
    /// show children 0–2 with data 1–3, and the remaining children are hidden.
    /// </summary>
    private void showEnemyList(List<LadderHigh_Struct> dataList, Transform enemyListTran) {
        // An empty list makes this -1, which hides every child.
        int dataCount = dataList.Count - 1;
        int enemyCount = enemyListTran.transform.childCount;
        for( int i = 0; i < enemyCount; i++) {
            Transform enemyTran = enemyListTran.GetChild(i);
            if (enemyTran == null) continue;

            bool bl = i < dataCount;
            enemyTran.gameObject.SetActive(bl);
            // The position is set even for hidden children, using the enemy count and a spacing of
            // 100.
            enemyTran.localPosition = new Vector3(U.getCenterPosition(i, dataCount, 100), enemyTran.localPosition.y);
            if (!bl) continue;

            // i+1 skips entry 0; a null entry leaves the slot shown but unfilled.
            LadderHigh_Struct ladderStruct = dataList[i+1];//去除自己
            if (ladderStruct == null) continue;
            showEnemy(ladderStruct, enemyTran);
        }
    }

    /// <summary>
    /// Fills one opponent slot with head icon, name and id, and makes the head clickable.
    /// </summary>
    private void showEnemy(LadderHigh_Struct ladderStruct, Transform enemyTran) {
        UITexture head = enemyTran.FindChild("HeadPanel/Head").GetComponent<UITexture>();
        Texture2D t = Player.getLadderViewManager().GetPlayerIcon(ladderStruct.ContestantId, ladderStruct.HeaderId);
        // When no player icon is available, the default icon for the header id is used instead.
        if (t == null) {
            t = U.getDefaultIcon(ladderStruct.HeaderId);
        }
        head.mainTexture = t;

        enemyTran.FindChild("EnemyName").GetComponent<UILabel>().text = ladderStruct.Name;
        enemyTran.FindChild("EnemyID").GetComponent<UILabel>().text = ladderStruct.ContestantId.ToString();

        // The click stores the chosen opponent in User's fields, which SeePersonalWnd reads. It
        // then hides this window and LadderWnd while that window is shown.
        UIEventListener.Get(head.gameObject).onClick = (GameObject go) => {
            User.Select_reiend_id = ladderStruct.ContestantId;
            User.Handle = (sbyte)ladderStruct.HeaderId;
            User.Friend_name = ladderStruct.Name;
            PublicMethod.Instance.type_active = (int)EnumStructData.Personal_Type.LADDER;
            Log4NetUitl.unityLog(User.Select_reiend_id + "选择ID", null);

            // A second click while SeePersonalWnd is open updates the selection fields but does
            // not open another one.
            if (!Window<SeePersonalWnd>.Exist) {
                if (Window<LadderWnd>.Exist) {
                    Window<LadderWnd>.Instance.Hide();
                }
                this.Hide();
                Window<SeePersonalWnd>.Instance.Open();
            }
        };
    }
}
