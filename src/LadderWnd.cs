/*
 * Runs a multi-player spot-the-difference round. Once the window opens, OnOpen caches every
 * control. showBattlePanel then fills the prop buttons, loads the first picture pair and lays out
 * one row per contestant. A click on the bottom picture is tested against the known points and
 * sent to LadderLogicManager. Server results come back through addPoint, showPropCd, updateItemHp,
 * lostConnect and setVoice, which update rows looked up in mRoleBindObjectDic. Prop buttons share
 * local counts in propDic. Each new picture pair goes into one of two panel sets in turn, and the
 * window Animator swaps which set is shown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Uses the Window singleton base, so other code reaches the open instance through
/// Window&lt;LadderWnd&gt;.Instance, and checkTime tests Window&lt;LadderWnd&gt;.Exist to stop its
/// loop.
/// </summary>
public class LadderWnd : Window<LadderWnd>
{
    private Animator animator;
    /// <summary>
    /// Starts at 0, so the first picture pair sets no animator parameter. After that it goes 1, 2,
    /// 1, …: the second load sends 1, the third sends 2, and so on.
    /// </summary>
    private short animIndex;
    /// <summary>
    /// True when panel set 1 receives the next picture pair. It flips after each load, so !isOne
    /// names the set now on screen, which is the set createAchadian draws into.
    /// </summary>
    private bool isOne = true;
    private UISprite mFighting1;
    private GameObject mDifferentParent1;
    private UITexture mFighting_Top1;
    private UITexture mFighting_Bottom1;
    private UISprite mFighting2;
    private GameObject mDifferentParent2;
    private UITexture mFighting_Top2;
    private UITexture mFighting_Bottom2;
    /// <summary>
    /// Runs from 1 (full time) down to 0; checkTime stops once it reaches 0.
    /// </summary>
    public UISlider mTimeSlider;
    private Transform mPlayerParent;
    private Transform mPropParent;
    private UILabel mGuanQia;
    private UILabel mDis;
    private UISprite chickenHeadSpr;
    /// <summary>
    /// One ItemCd per contestant row, added in setItemIcon; showPropIcon uses it to show or remove
    /// a prop effect on that row.
    /// </summary>
    public Dictionary<LadderHigh_Struct, ItemCd> mIconCds = new Dictionary<LadderHigh_Struct, ItemCd>();
    /// <summary>
    /// Filled only when the dungeon ID is 8, one PlayerBomb per contestant row; CutBombTime walks
    /// it.
    /// </summary>
    private List<PlayerBomb> playerBombList = new List<PlayerBomb>();
    private GameObject mRollMessage;
    /// <summary>
    /// Pending bottom-bar messages. RollMessage removes entry 0 on every call, so the list must
    /// hold at least one entry when it runs.
    /// </summary>
    public List<string> contents = new List<string>();
    private TweenPosition mNowTween;
    /// <summary>
    /// True while a roll message is sliding; DesTween clears it when the tween finishes.
    /// </summary>
    public bool isShow;
    private GameObject lifeLadderClose;
    public GameObject mShowIcon;
    private GameObject mExitBtn;
    private GameObject mNextLadder;
    private UISprite mPointSizeDes;
    private GameObject mReduceHP;
    private GameObject mLianShengBtn;
    private UILabel mLianShengLabel;
    private GameObject mLianShengUI;
    private GameObject mFirst;
    private GameObject mLianShengCloseBtn;
    private UIGrid mLianShengGrid;
    private UILabel mNowLianSheng;
    /// <summary>
    /// Set only by a nonzero GetLianSheng call, so it stays 0 until the local player has a streak.
    /// </summary>
    private int nowLianSheng;
    private Winning[] allWinning;
    /// <summary>
    /// Tint for mFighting1 when less than 20% of the time is left; greenColor is the normal white
    /// tint.
    /// </summary>
    private Color redColor = new Color(1f, 0.5568628f, 0.5568628f, 1f);
    private Color greenColor = Color.white;
    /// <summary>
    /// Contestant to on-screen row. lostConnect removes entries, so a disconnected player gets no
    /// further point, heart or colour updates.
    /// </summary>
    private Dictionary<LadderHigh_Struct, Transform> mRoleBindObjectDic = new Dictionary<LadderHigh_Struct, Transform>();
    /// <summary>
    /// Bubble sprite per seat, built as "window_tianti_top_4" plus seat number plus 1, e.g. seat 0
    /// gives "window_tianti_top_41".
    /// </summary>
    private Dictionary<LadderHigh_Struct, string> mDisColor = new Dictionary<LadderHigh_Struct, string>();
    public Dictionary<int, GameObject> mPropIdBindObject = new Dictionary<int, GameObject>();
    /// <summary>
    /// Button to local prop count. A count is stored only the first time setClick sees a button,
    /// and later changes come only from showPropCd decrementing it.
    /// </summary>
    private Dictionary<GameObject, int> propDic = new Dictionary<GameObject, int>();
    private GameObject ComBo;
    /// <summary>
    /// Key of the pending delayed combo hide, so a new combo can cancel it.
    /// </summary>
    private string comboHideKey = string.Empty;
    /// <summary>
    /// Makes the streak reward list get built once per window; later clicks only show it again.
    /// </summary>
    private bool isOneOpen = true;
    private AudioSource seeAudio;
    /// <summary>
    /// Raw 16-bit sample bytes per contestant id. Entries are added with Dictionary.Add, so each id
    /// is stored once.
    /// </summary>
    private Dictionary<long, byte[]> voicesDIC = new Dictionary<long, byte[]>();

    public override string PrefabName
    {
        get
        {
            return @"LadderWnd";
        }
    }

    /// <summary>
    /// Looks up every control by name and wires the exit and streak buttons. OnOpen calls it, and
    /// every other method depends on these fields, so it must run before showBattlePanel.
    /// </summary>
    void initTransform()
    {
        this.mShowIcon = this.Control("ShowIcon");
        this.mRollMessage = this.Control("RollMessage");
        this.mFighting1 = this.Control("Fighting1").GetComponent<UISprite>();
        this.mDifferentParent1 = this.Control("DifferentSpriteList1");
        this.mFighting_Top1 = this.Control("Fighting_Top1").GetComponent<UITexture>();
        this.mFighting_Bottom1 = this.Control("Fighting_Bottom1").GetComponent<UITexture>();
        this.mFighting2 = this.Control("Fighting2").GetComponent<UISprite>();
        // Set 2's frame sprite starts hidden; only set 1 is visible at the start.
        this.mFighting2.enabled = false;
        this.mDifferentParent2 = this.Control("DifferentSpriteList2");
        this.mFighting_Top2 = this.Control("Fighting_Top2").GetComponent<UITexture>();
        this.mFighting_Bottom2 = this.Control("Fighting_Bottom2").GetComponent<UITexture>();
        this.mTimeSlider = this.Control("ScheduleBackgroud").GetComponent<UISlider>();
        this.mPlayerParent = this.Control("VSPlayer").transform;
        this.mPropParent = this.Control("PropList").transform;
        this.animator = mWndObject.GetComponent<Animator>();
        this.mNextLadder = this.Control("NextLadder");
        this.mGuanQia = this.Control("GuanQia").GetComponent<UILabel>();
        this.mDis = this.Control("Dis").GetComponent<UILabel>();
        this.chickenHeadSpr = this.Control("chickenHead").GetComponent<UISprite>();
        this.lifeLadderClose = this.Control("lifeLadderClose");
        this.mExitBtn = this.Control("exitBtn");
        this.ComBo = this.Control("ComBo");
        this.seeAudio = this.Control("Voice").GetComponent<AudioSource>();
        UIEventListener.Get(mExitBtn).onClick = this.exitBtnClick;
        // mReduceHP is the control that receives the blast sound effect; setMusic toggles it.
        this.mReduceHP = this.Control("ReduceHP");//接收暴破音效的控件
        GetCom();//获取组件
    }

    /// <summary>
    /// Leaves the battle: closes this window and the preposition window if open, drops the socket
    /// without reconnecting, then shows the start window.
    /// </summary>
    void exitBtnClick(GameObject go)
    {
        Close(true);
        if (Window<LadderPrepositionWnd>.Exist)
        {
            Window<LadderPrepositionWnd>.Instance.Close(true);
        }
        SocketMessage.CloseSocket(false);
        Window<GameStartWnd>.Instance.Show();
    }

    /// <summary>
    /// 显示玩家和道具
    /// </summary>
    public void showBattlePanel()
    {
		// Flags a music change for AudioSourceManager with type 6 before the battle UI is built.
		AudioSourceManager.isChange = true;
		AudioSourceManager.type = 6;
        // InitProp must run first, because showPropCd and quickBuyCallBack look buttons up in
        // mPropIdBindObject. changePointAtlas(0) has no yield on the type 0 path, so the first
        // picture pair is fully loaded before InitPlayer runs.
        InitProp();
        InitPropManager();
        //设置背景
        this.changePointAtlas(0);
        //设置玩家
        InitPlayer();
    }

    /// <summary>
    /// 初始化玩家
    /// </summary>
    void InitPlayer()
    {
        // Four row slots are fixed in the prefab; slots past the contestant count are hidden. With
        // 3 contestants, slots 0 to 2 show and slot 3 hides.
        for (int i = 0; i < 4; i++)
        {
            bool Active = Singleton<LadderDataManager>.Instance.LadderHigh_struct_List.Count > i;
            mPlayerParent.GetChild(i).gameObject.SetActive(Active);
            if (Active)
            {
                this.setItemIcon(mPlayerParent.GetChild(i), Singleton<LadderDataManager>.Instance.LadderHigh_struct_List[i], i, Singleton<LadderDataManager>.Instance.LadderHigh_struct_List.Count);
            }
        }
    }

    /// <summary>
    /// 初始化道具管理器
    /// </summary>
    void InitPropManager()
    {
        // Spawns the propTimeManager prefab under the window root, adds a PropTimeManager to it
        // and sets its z to -1.
        PropTimeManager ptm = NGUITools.AddChild(WndObject, Resources.Load<GameObject>("propTimeManager")).AddComponent<PropTimeManager>();
        U.setInitPostion(ptm.transform, WndObject.transform);
        ptm.transform.localPosition = new Vector3(0, 0, -1);
    }

    /// <summary>
    /// 初始化道具
    /// </summary>
    void InitProp()
    {
        // Counts only the buttons used so far, so the nth matching item (type 1, id not 110) goes
        // to the nth child of mPropParent. The prefab needs at least that many children.
        int allCount = 0;
        ItemBase[] allItem = Singleton<ItemBaseManager>.Instance.GetAllItem();
        for (int i = 0; i < allItem.Length; i++)
        {
            if (((int)allItem[i].Type) == 1 && ((int)allItem[i].Id != 110))
            {
                Transform child = this.mPropParent.GetChild(allCount);
                // The button name holds the item id; propClick parses it back with int.Parse.
                child.name = allItem[i].Id.ToString();
                child.GetComponent<UISprite>().spriteName = allItem[i].Icon;
                // Uses Add, so each item id must appear once and InitProp can run only once per
                // window.
                this.mPropIdBindObject.Add((int)allItem[i].Id, child.gameObject);
                allCount++;
            }
        }
        // Seeds each button's display and its propDic count from the player's current inventory.
        foreach (int propId in this.mPropIdBindObject.Keys)
        {
            this.setClick(propId, this.mPropIdBindObject[propId], Player.getCountForPropId(propId));
        }
    }

    /// <summary>
    /// 设置头像icon
    /// </summary>
    void setItemIcon(Transform child, LadderHigh_Struct player, int i, int count)
    {
		// Asks the server for this contestant's voice clip; the answer arrives through setVoice.
		getVoice(player.ContestantId);
        // With fewer than four players the rows are re-centred with a 168 spacing. With four, the
        // prefab positions are kept.
        if (count < 4)
        {
            child.transform.localPosition = new Vector2(U.getCenterPosition(i, count, 168), -6); 
        }
        child.FindChild("LostConnection").gameObject.SetActive(false);
        UILabel playerNameLabel = child.FindChild("Name").GetComponent<UILabel>();
        playerNameLabel.text = player.Name;
        playerNameLabel.transform.FindChild("NameBG").GetComponent<UILabel>().text = player.Name;      
        playerNameLabel.alignment = NGUIText.Alignment.Center;
        // mPointSizeDes is reassigned for every row, so after InitPlayer it refers to the last
        // row's sprite.
        this.mPointSizeDes = child.FindChild("PointSizeDes").GetComponent<UISprite>();
        this.mPointSizeDes.spriteName = LocalizationUtil.GetLocalizationIMG(13, mPointSizeDes.spriteName);
        if (Singleton<LadderDataManager>.Instance.IsTianti())
        {
            child.FindChild("Sprite/RankLabel").GetComponent<UILabel>().text = GradeManager.Instance.getRank(GradeManager.Instance.getExp2Roleid(player.ContestantId)).Name;
        }
        else
        {
            child.FindChild("Sprite/RankLabel").GetComponent<UILabel>().text = "Lv." + player.Level;
        }
        // HeaderId 1 picks "haoyou_10"; any other value picks "haoyou_09".
        child.FindChild("Sex").GetComponent<UISprite>().spriteName = player.HeaderId == 1 ? "haoyou_10" : "haoyou_09";
        updateIcon(child, player);
        updateFollow(child, player);
        updateBomb(child, player);
        setPorintCount(child, player.PorintSize);
        // Only the local player's row supplies the win-streak count for the streak panel.
        if (player.ContestantId == Player.RoleID)
        {
            GetLianSheng(player.LianSheng);
        }
        // All three maps are filled with Add, so the same contestant object cannot be laid out
        // twice.
        mRoleBindObjectDic.Add(player, child);
        mDisColor.Add(player, "window_tianti_top_4" + (i + 1));
        mIconCds.Add(player, child.FindChild("ItemCd").gameObject.AddComponent<ItemCd>());
        // A contestant already offline at build time (OffState -1) gets the disconnected mark and
        // is removed from mRoleBindObjectDic straight away.
        if (player.OffState == -1)
        {
            lostConnect(player);
        }
        GameObject soundsBtn = child.FindChild("SoundsBtn").gameObject;
        if (soundsBtn != null)
        {
            // Plays the stored clip on click. The button is shown only after setVoice stores data,
            // and the handler looks the bytes up in voicesDIC at click time.
            UIEventListener.Get(soundsBtn).onClick = delegate(GameObject go)
            {
                foreach (var item in this.voicesDIC)
                {
                    if (item.Key == player.ContestantId && item.Value.Length > 0)
                    {
                        float[] _clip = ToFloatArray(item.Value);
                        // Builds a mono, non-streamed clip at 10000 samples per second from the
                        // converted samples, then plays it once.
                        this.seeAudio.clip = AudioClip.Create("Voice" + item.Key, _clip.Length, 1, 10000, false, false);
                        this.seeAudio.clip.SetData(_clip, 0);
                        this.seeAudio.mute = false;
                        this.seeAudio.loop = false;
                        this.seeAudio.Play();
                        break;
                    }
                }
            };
        } 
    }
    /// <summary>
    /// Shows the row's PlayerNowTime panel only when the dungeon ID is 8, and then attaches a
    /// PlayerBomb started from this contestant's data.
    /// </summary>
    private void updateBomb(Transform child, LadderHigh_Struct player)
    {
        bool _state = Singleton<LadderDataManager>.Instance.Dungeon.ID == 8;
        GameObject timePanel = child.FindChild("PlayerNowTime").gameObject;
        timePanel.SetActive(_state);
        if (_state)
        {
            PlayerBomb pb = timePanel.AddComponent<PlayerBomb>();
            pb.InitTime(player);
            playerBombList.Add(pb);
        }
    }

    /// <summary>
    /// Uses a cached icon when the view manager has one. Otherwise it shows the default icon for
    /// the HeaderId and requests the real one. The callback ignores other role ids, caches whatever
    /// arrives (even null) and falls back to the default on null.
    /// </summary>
    static void updateIcon(Transform child, LadderHigh_Struct player)
    {
        UITexture icon = child.FindChild("Icon").GetComponent<UITexture>();
        Texture2D t2 = Player.getLadderViewManager().GetPlayerIcon(player.ContestantId, player.HeaderId);
        if (t2 != null)
        {
            icon.mainTexture = t2;
            return;
        }
        Log4NetUitl.unityLog("===ContestantId==" + player.ContestantId + "==Name===" + player.Name);
        icon.mainTexture = U.getDefaultIcon(player.HeaderId);
        updateIconDel icondel = delegate(long roleId, Texture2D Icon)
        {
            if (player != null)
            {
                if (roleId == player.ContestantId)
                {
                    Player.getLadderViewManager().AddPlayerIcon(roleId, Icon);
                    if (Icon == null)
                    {
                        icon.mainTexture = U.getDefaultIcon(player.HeaderId);
                        return true;
                    }
                    icon.mainTexture = Icon;
                    return true;
                }
                return false;
            }
            return false;
        }; U.getRoleIcon(player.ContestantId, icondel);
    }
    /// <summary>
    /// 更新关注信息
    /// </summary>
    void updateFollow(Transform child, LadderHigh_Struct player)
    {
        // Contestant ids below 9999 are always shown as not followed and skip the lookup. After a
        // follow request is sent, the method runs again, and the label changes only once
        // U.getFollow reports the follow.
        Transform addbtn = child.FindChild("AddFollowBtn");
        Transform orlabel = child.FindChild("AddFollowBtn/ORLabel");
        if (addbtn != null && orlabel != null && player != null)
        {
            bool isFollow = false;
            if (player.ContestantId < 9999L)
            {
                isFollow = false;
            }
            else
            {
                isFollow = U.getFollow(player.ContestantId);
            }
            orlabel.gameObject.SetActive(isFollow);
            if (isFollow)
            { // 已经关注
                UIEventListener.Get(addbtn.gameObject).onClick = delegate(GameObject go)
                {
                    Window<MessageBoxWnd>.Instance.Show("已经关注过该玩家！", MessageBoxWnd.StyleExt.Alpha);
                };
            }
            else
            {
                UIEventListener.Get(addbtn.gameObject).onClick = delegate(GameObject go)
                {
                    AddFollowCTOS ct = new AddFollowCTOS(player.ContestantId);
                    LinkWriteOnlyPacket.writePacket(Player.Ip, (ct.getWriteData()));
                    updateFollow(child, player);
                };
            }
        }
    }

    /// <summary>
    /// Refreshes one prop button. The Back child shows only in dungeon 6. With count 0 and quick
    /// buy off, the price replaces the count and turns red if diamonds are short, and the click
    /// opens quick buy. With no shop entry the old handler is kept. With count 1 or more, the click
    /// uses the prop.
    /// </summary>
    public void setClick(int propId, GameObject click, int count)
    {
        if (!propDic.ContainsKey(click))
        {
            propDic.Add(click, count);
        }
        click.transform.FindChild("Back").gameObject.SetActive(Singleton<LadderDataManager>.Instance.Dungeon.ID == 6);
        // Example: count 0 with Global.quickBuyState false gives isBuy true, so BuyIcon shows and
        // PropCountLabel hides. With quick buy on, the label shows "0" instead.
        bool isBuy = count < 1 && !Global.quickBuyState;
        click.transform.FindChild("BuyIcon").gameObject.SetActive(isBuy);
        click.transform.FindChild("PropCountLabel").gameObject.SetActive(!isBuy);
        click.transform.FindChild("PropCountLabel").GetComponent<UILabel>().text = count < 1 ? "0" : count + "";
        if (count < 1)
        {
            Shopping shopping = U.GetShoppingItem(Singleton<ShoppingManager>.Instance.GetAllItem(), propId, 0);
            if (shopping != null)
            {
                UILabel buyCount = click.transform.FindChild("BuyIcon/BuyCountLabel").GetComponent<UILabel>();
                buyCount.text = shopping.diamonds.ToString();
                if (Player.Diamond < shopping.diamonds)
                {
                    buyCount.color = Color.red;
                }
                else
                {
                    buyCount.color = Color.white;
                }
                UIEventListener.Get(click).onClick = delegate(GameObject go)
                {
                    QuickBuyWnd.BuyProp(propId, quickBuyCallBack);
                };
            }
        }
        else
        {
            UIEventListener.Get(click).onClick = propClick;
        }
    }

    /// <summary>
    /// After a successful purchase every button is redrawn from its stored propDic count and the
    /// bought prop is used at once. That use passes propClick's check only through
    /// QuickBuyWnd.isQuickBuy, because the stored count is still 0.
    /// </summary>
    private void quickBuyCallBack(bool isSuccess, int buyPropId, int count)
    {
        if (isSuccess)
        {
            if (!mPropIdBindObject.ContainsKey(buyPropId))
            {
                return;
            }
            GameObject buyObj = mPropIdBindObject[buyPropId];
            foreach (int propId in mPropIdBindObject.Keys)
            {
                GameObject temp = mPropIdBindObject[propId];
                setClick(propId, temp, propDic[temp]);
            }
            propClick(buyObj);
        }
    }

    /// <summary>
    /// Removes its own handler first so repeat taps send nothing. setClick puts a handler back
    /// after showPropCd, and the failure branch puts propClick back itself.
    /// </summary>
    private void propClick(GameObject click)
    {
        UIEventListener.Get(click).onClick = null;
        if (propDic[click] > 0 || QuickBuyWnd.isQuickBuy)
        {
            int i = int.Parse(click.name);
            ManagerClass<LadderLogicManager>.Instance.usePropC2S(i, false);
        }
        else
        {
            click.GetComponent<UIPlaySound>().enabled = false;
            Window<MessageBoxWnd>.Instance.Show("道具数量不足", MessageBoxWnd.StyleExt.Alpha);
            UIEventListener.Get(click).onClick = propClick;
        }
    }

    /// <summary>
    /// 改变底图
    /// </summary>
    public void changePointAtlas(sbyte type)
    {
        // Hosts the coroutine on CoroutinesManager rather than on this window.
        CoroutinesManager.Instance.StartCoroutine(changeAtlas(type));
    }

    /// <summary>
    /// Type 0 is the first load and runs straight through. Type 1 (time ran out) and type 2 (all
    /// found) show a notice and wait one second before and one second after loading the next pair,
    /// with the next-stage cover shown meanwhile.
    /// </summary>
    IEnumerator changeAtlas(sbyte type)
    {
        this.lifeLadderClose.SetActive(true);
        this.mNextLadder.SetActive(true);
        //提示时间走尽
        if (type == 1)
        {
            Window<MessageBoxWnd>.Instance.Show("时间走尽", 49, Color.red, MessageBoxWnd.StyleExt.Alpha, 0f, 200f);
        }
        else if (type == 2)
        {
            Window<MessageBoxWnd>.Instance.Show("全部找出", 49, Color.red, MessageBoxWnd.StyleExt.Alpha, 0f, 200f);
        }

        if (type != 0)
        {
            yield return new WaitForSeconds(1f);
        }
        // When createLadder fails, the panels and the swap state stay as they were, but the
        // counter, stage label and timer below are still reset.
        if (Player.getLadderViewManager().createLadder(Singleton<LadderDataManager>.Instance.LadderId))
        {
            if (isOne)
            {
                this.createLadderAll(mFighting_Top1, mFighting_Bottom1, mDifferentParent1);
            }
            else
            {
                this.createLadderAll(mFighting_Top2, mFighting_Bottom2, mDifferentParent2);
            }
            if (animIndex == 1 || animIndex == 2)
            {
                animator.SetInteger("animIndex", animIndex);
            }
            animIndex = (short)(animIndex == 1 ? 2 : 1);
            isOne = !isOne;
        }
        this.mDis.text = "0/" + Player.getLadderViewManager().GetDisBeanRectDic().Count;
        // Example: AtlasMaxCount 5 and SingleMaxCount 3 give "3/5".
        this.mGuanQia.text = (Singleton<LadderDataManager>.Instance.AtlasMaxCount - Singleton<LadderDataManager>.Instance.SingleMaxCount + 1) +
            "/" + Singleton<LadderDataManager>.Instance.AtlasMaxCount;
        if (type != 0)
        {
            yield return new WaitForSeconds(1f);
        }
        //更新倒计时
        this.updateTimeSlider(Singleton<LadderDataManager>.Instance.Dungeon.Atime);
        // Starts a new checkTime loop for each picture pair.
        CoroutinesManager.Instance.startCorutines(this.checkTime());
        // The close area follows the exit button, which updateItemHp shows once the local player
        // is eliminated.
        this.lifeLadderClose.SetActive(mExitBtn.activeSelf);
        this.mNextLadder.SetActive(false);
        // The gift control is scheduled only on the first load (type 0) and only when IsBlessing
        // is set.
        if (type == 0 && Singleton<LadderDataManager>.Instance.IsBlessing)
        {
            Window<GiftBagWnd>.Instance.ShowGiftControl(GiftBagWnd.getRandomTime(Singleton<LadderDataManager>.Instance.SingleMaxCount, 30f, 15f, 15f));
        }
    }

    /// <summary>
    /// 创造图谱
    /// </summary>
    void createLadderAll(UITexture top, UITexture bottom, GameObject differentParent)
    {
        // The top picture has no handler; only the bottom texture reacts to clicks, through
        // newClick.
        top.mainTexture = Player.getLadderViewManager().GetTexture(false);
        bottom.mainTexture = Player.getLadderViewManager().GetTexture(true);
        UIEventListener.Get(bottom.gameObject).onClick = newClick;
        //创建开始前删除之前的动画节点
        foreach (Transform item in differentParent.transform)
        {
            UnityEngine.Object.Destroy(item.gameObject);
        }
    }

    /// <summary>
    /// Ignored while any object tagged "anim" exists. On a hit it sends the point's table
    /// coordinates rather than the touch position. On a miss it plays ClickFalse, which also
    /// destroys this texture's UIEventListener, so the texture stops taking clicks until
    /// createLadderAll sets newClick again.
    /// </summary>
    void newClick(GameObject go)
    {
        if (animObj() != null)
        {
            return;//当动画节点存在时 玩家 不能点击
        }
        Vector3 touchPosition = Input.mousePosition;
        DisIdBean bean = Player.getLadderViewManager().isExistPoint(touchPosition);
        if (bean != null)
        {
            DisIdItem model = Singleton<DisIDManager>.Instance.GetItem(bean.DisID);
            ManagerClass<LadderLogicManager>.Instance.addPointC2S(model.X, model.Y);
        }
        else
        {
            //发送点击失败的消息
            createAanim("ClickFalse", "NotClickFalse", true, 2, false, go.transform, go.transform, Vector3.zero);
            // In Lei 3 or dungeon ID 8 a miss is still reported to the server, with the raw screen
            // position.
            if (Singleton<LadderDataManager>.Instance.Dungeon.Lei == 3 || Singleton<LadderDataManager>.Instance.Dungeon.ID == 8)
            {
                ManagerClass<LadderLogicManager>.Instance.addPointC2S(touchPosition.x, touchPosition.y);
            }
            if (Singleton<LadderDataManager>.Instance.Dungeon.Lei == 3)
            {
                setMusic();
            }
        }
    }

    /// <summary>
    /// 更新倒计时
    /// </summary>
    /// <param name="time"></param>
    void updateTimeSlider(float time)
    {
        if (mTimeSlider == null)
        {
            return;
        }
        mTimeSlider.value = 1;
        UploadGameTime progress = mTimeSlider.gameObject.GetComponent<UploadGameTime>();
        if (progress == null)
        {
            progress = mTimeSlider.gameObject.AddComponent<UploadGameTime>();
        }
        progress.Init(mTimeSlider, time, true, true);
    }

    /// <summary>
    /// 增加茬点数
    /// </summary>
    /// <param name="player"></param>
    /// <param name="disid"></param>
    public void addPoint(LadderHigh_Struct player, int disid)
    {
        if (mRoleBindObjectDic.ContainsKey(player))
        {
            this.setPorintCount(mRoleBindObjectDic[player], player.PorintSize);
        }
        Dungeon dungeon = Singleton<LadderDataManager>.Instance.Dungeon;
        //更新所有人血量
        if (dungeon != null)
        {
            if (dungeon.Lei == 3)
            {
                updateAllHp();
            }
            Dictionary<DisIdBean, Rect> disIdBeanDic = Player.getLadderViewManager().GetDisBeanRectDic();
            foreach (DisIdBean bean in disIdBeanDic.Keys)
            {
                if (bean.DisID == disid)
                {
                    //给挑战者 创建抠点动画 和火花
                    if (dungeon.Lei == 1 || dungeon.Lei == 3)
                    {
                        //挑战者
                        bean.IsClick = true;
                        this.createAchadian(disid, player, true);
                    }
                    else if (dungeon.Lei == 2 && player.ContestantId == Player.RoleID)
                    {
                        //防守者自己发送的
                        bean.IsClick = true;
                        this.createAchadian(disid, player, false);
                    }
                    break;
                }

            }
        }
    }

    /// <summary>
    /// 设置玩家茬点数
    /// </summary>
    /// <param name="transform"></param>
    /// <param name="porintCount"></param>
    private void setPorintCount(Transform transform, short porintCount)
    {
        UISprite p1 = transform.FindChild("PointSizeBG/PointSize1").GetComponent<UISprite>();
        UISprite p2 = transform.FindChild("PointSizeBG/PointSize2").GetComponent<UISprite>();
        p1.gameObject.SetActive(true);
        p2.gameObject.SetActive(porintCount > 9);
        if (porintCount > 9)
        {
            p1.transform.localPosition = new Vector3(U.getCenterPosition(0, 2, 14.3f), -6, 0);
            p2.transform.localPosition = new Vector3(U.getCenterPosition(1, 2, 14.3f), -6, 0);
            p1.spriteName = getSpriteName(porintCount / 10);
            p2.spriteName = getSpriteName(porintCount % 10);
        }
        else
        {
            p1.transform.localPosition = new Vector3(U.getCenterPosition(0, 1, 14.3f), -6, 0);
            p1.spriteName = getSpriteName(porintCount);
        }
    }

    /// <summary>
    /// 找到点(播放动画)
    /// </summary>
    void createAchadian(int disId, LadderHigh_Struct player, bool isRob)
    {
        int achCount = Player.getLadderViewManager().GetDisCount();
        int allCount = Player.getLadderViewManager().GetDisBeanRectDic().Count;
        this.mDis.text = achCount + "/" + allCount;
        if (isRob && player.ContestantId != Player.RoleID)
        {
            //找到1处茬点，还剩下 
            string content = "找到1处茬点，还剩下 ";
            content = LocalizationUtil.getKey(content);
            //处茬点
            string content2 = "处茬点";
            content2 = LocalizationUtil.getKey(content2);
            Window<MessageBoxWnd>.Instance.Show(player.Name + content + (allCount - achCount) + content2, MessageBoxWnd.StyleExt.Alpha);
        }
        //按照 角色的 位置 来 修改 气泡的颜色  
        string disColor = string.Empty;
        // TryGetValue leaves disColor null when the player has no seat, and createAanim then skips
        // the sprite change.
        mDisColor.TryGetValue(player, out disColor);
        Transform differentParentTransform = isOne ? this.mDifferentParent2.transform : mDifferentParent1.transform;
        Transform animParentTransform = isOne ? this.mFighting_Bottom2.transform : mFighting_Bottom1.transform;
        Dictionary<DisIdBean, Rect> disBeanRectDic = Player.getLadderViewManager().GetDisBeanRectDic();
        foreach (DisIdBean bean in disBeanRectDic.Keys)
        {
            if (bean.DisID.Equals(disId))
            {
                int desTime = 1;
                DisIdItem item = Singleton<DisIDManager>.Instance.GetItem(disId);
                createAanim("ClickTrue", "BGSprite", false, desTime, true, differentParentTransform, animParentTransform, new Vector3(item.X, item.Y), disColor, !(player.ContestantId == Player.RoleID));
                break;
            }
        }
    }

    /// <summary>
    /// Spawns prefabName under clickParent at localPos. animName is either a separate prefab
    /// (isDes) or a named child of the spawned object, and it is moved under animParent. The object
    /// can be given a sprite, and the clickParent's listener can be removed. Each piece is
    /// destroyed after desTime seconds, or the animation at once if isDesAnim.
    /// </summary>
    void createAanim(string prefabName, string animName,
        bool isDes, int desTime, bool isDesListener,
        Transform clickParent, Transform animParent,
        Vector3 localPos, string spriteName = "", bool isDesAnim = false)
    {
        GameObject clickObj = (UnityEngine.Object.Instantiate(Resources.Load(prefabName)) as GameObject);
        if (clickObj != null)
        {
            U.setInitPostion(clickObj.transform, clickParent, localPos, Vector3.one, new Quaternion());
        }
        GameObject animObj = isDes ? (UnityEngine.Object.Instantiate(Resources.Load(animName)) as GameObject) : clickObj.transform.FindChild(animName).gameObject;
        if (animObj != null)
        {
            U.setInitPostion(animObj.transform, animParent);
        }
        if (spriteName != string.Empty && clickObj.GetComponentInChildren<UISprite>() != null)
        {
            clickObj.GetComponentInChildren<UISprite>().spriteName = spriteName;
        }
        if (isDesListener)
        {
            UnityEngine.Object.Destroy(clickParent.GetComponent<UIEventListener>());
        }
        if (isDes)
        {
            UnityEngine.Object.Destroy(clickObj, desTime);
        }
        if (isDesAnim)
        {
            UnityEngine.Object.Destroy(animObj.gameObject);//扩大镜 删除时间由 它自己控制
        }
        else
        {
            UnityEngine.Object.Destroy(animObj, desTime);//删除节点
        }
        //动画节点冲突处理
        if (this.animObj() != null)//动画节点同一时间存在 重新刷新(NGUIpanel)
        {
            //还存在并不等于动画节点相同 删除动画节点  否则重刷NGUIpanel
            if (this.animObj() != animObj)
            {
                UnityEngine.Object.Destroy(animObj);
            }
            else
            {
                clickObj.GetComponentInParent<UIPanel>().Refresh();
            }
        }
    }

    /// <summary>
    /// 更新全身血量
    /// </summary>
    public void updateAllHp()
    {
        foreach (LadderHigh_Struct player in mRoleBindObjectDic.Keys)
        {
            updateItemHp(player);
        }
    }

    /// <summary>
    /// 更新人血量
    /// </summary>
    /// <param name="player"></param>
    public void updateItemHp(LadderHigh_Struct player)
    {
        if (mRoleBindObjectDic.ContainsKey(player))
        {
            Transform sprite = mRoleBindObjectDic[player].FindChild("HeartList");
            sprite.gameObject.SetActive(true);

            for (int i = sprite.childCount; i > 0; i--)
            {
                sprite.FindChild(string.Format("Heart{0}", sprite.childCount - i + 1)).GetComponent<UISprite>().spriteName = player.HpValue >= i ? "shengmibngzhan_06" : "shengmibngzhan_05";
            }
        }
        if (player.HpValue < 1)//血量小于1 表示 淘汰了
        {
            mRoleBindObjectDic[player].FindChild("HeartList").GetComponent<UISprite>().spriteName = "shengmibngzhan_07";
            mRoleBindObjectDic[player].FindChild("EliminateSprite").gameObject.SetActive(true);
            UISprite eliSprite = mRoleBindObjectDic[player].FindChild("EliminateSprite").GetComponentInChildren<UISprite>();
            eliSprite.spriteName = LocalizationUtil.GetLocalizationIMG(22, eliSprite.spriteName);
            mRoleBindObjectDic[player].GetComponent<UISprite>().spriteName = "tianti_34";
            mRoleBindObjectDic[player].FindChild("Name").GetComponent<UILabel>().color = new Color(0.5019608f, 0.5019608f, 0.5019608f, 1f);
        }
        // When the local player is eliminated, the exit controls appear and the stage and
        // found-counter panels hide.
        if (player.ContestantId == Player.RoleID && player.HpValue < 1)//自己淘汰了 显示出退出按钮 和 设置连胜hide
        {
            this.lifeLadderClose.SetActive(true);
            mExitBtn.SetActive(true);
            mGuanQia.transform.parent.gameObject.SetActive(false);
            mDis.transform.parent.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 点击成功，播放爆破音效
    /// </summary>
    public void setMusic()
    {
        if (!mReduceHP.activeSelf)
        {
            mReduceHP.SetActive(true);
        }
        else
        {
            mReduceHP.SetActive(false);
            mReduceHP.SetActive(true);
        }
    }

    /// <summary>
    /// Adds the item's effect to the contestant's row icon, or removes it when showNot is true.
    /// Contestants without a row are skipped.
    /// </summary>
    public void showPropIcon(int itemId, LadderHigh_Struct player, bool showNot = false)
    {
        if (mIconCds.ContainsKey(player))
        {
            if (!showNot)
            {
                mIconCds[player].updateIconEffect(player, itemId);
            }
            else
            {
                mIconCds[player].deleteIconEffect(player, itemId);
            }
        }
    }

    /// <summary>
    /// 增加道具Cd
    /// </summary>
    /// <param name="itemId"></param>
    public void showPropCd(int itemId, bool isVicel)
    {
        if (itemId == 110)
        {
            return;
        }
        GameObject itemClick = this.mPropIdBindObject[itemId];
        ItemCd cd = itemClick.GetComponentInChildren<ItemCd>();
        Transform cdTransform = itemClick.transform.FindChild("ItemCd");
        cdTransform.gameObject.SetActive(true);
        if (cd == null)
        {
            cd = cdTransform.gameObject.AddComponent<ItemCd>();
        }
        cd.updatePropCd(itemId, (int)Singleton<ItemBaseManager>.Instance.GetItem(itemId).Cd);
        itemClick.transform.FindChild("PropCountLabel").GetComponent<UILabel>().text = propDic[itemClick].ToString();
        if (!isVicel)
        {
            if (Player.getCountForPropId(itemId) > 0)
            {
                Player.CutPropCount(itemId, 1);
            }
            setClick(itemId, itemClick, propDic[itemClick] -= 1);
        }
    }

    /// <summary>
    /// 模拟效果
    /// </summary>
    public void simulationEffect()
    {
        Dictionary<DisIdBean, Rect> disIDBean = Player.getLadderViewManager().GetDisBeanRectDic();
        foreach (DisIdBean bean in disIDBean.Keys)
        {
            if (!bean.IsClick)
            {
                Log4NetUitl.unityLog("使用道具放大镜:" + bean.DisID);
                DisIdItem model = Singleton<DisIDManager>.Instance.GetItem(bean.DisID);
                ManagerClass<LadderLogicManager>.Instance.addPointC2S(model.X, model.Y);
                break;
            }
        }
    }

    /// <summary>
    /// Shows or hides a fully filled cooldown cover on every prop button at once.
    /// </summary>
    public void banProp(bool isShow)
    {
        foreach (GameObject ban in propDic.Keys)
        {
            ban.transform.FindChild("ItemCd").GetComponent<UISprite>().fillAmount = 1f;
            ban.transform.FindChild("ItemCd").gameObject.SetActive(isShow);
        }
    }

    /// <summary>
    /// 玩家离开
    /// </summary>
    /// <param name="player"></param>
    public void lostConnect(LadderHigh_Struct player)
    {
        foreach (LadderHigh_Struct _player in mRoleBindObjectDic.Keys)
        {
            if (_player == player)
            {
                mRoleBindObjectDic[_player].FindChild("LostConnection").gameObject.SetActive(true);
                mRoleBindObjectDic.Remove(_player);
                break;
            }
        }
    }

    /// <summary>
    /// 如果所有人都走了 
    /// </summary>
    public void stopGame()
    {
        UploadGameTime upload = mTimeSlider.GetComponent<UploadGameTime>();
        if (upload != null)
        {
            upload.Start = false;
        }

        GameObject stopGameGO = Control("CloseBattleCollider");
        if (stopGameGO != null)
        {
            stopGameGO.SetActive(true);
        }
    }

    /// <summary>
    /// Controls are cached before the base open logic runs.
    /// </summary>
    protected override bool OnOpen()
    {
        this.initTransform();
        return base.OnOpen();
    }

    /// <summary>
    /// Restores the background music at volume 0.8, asks CoroutinesManager to stop "checkTime" and
    /// closes the gift window if it is open.
    /// </summary>
    protected override bool OnClose()
    {

        AudioSourceManager.Instance.UpdateMusicSetting("BackMusic2", true, 0.8f);

        CoroutinesManager.Instance.StopCoroutine("checkTime");
        if (Window<GiftBagWnd>.Exist)
        {
            Window<GiftBagWnd>.Instance.Close(true);
        }
        return base.OnClose();
    }

    /// <summary>
    /// Returns the first object tagged "anim". Unity throws when the tag is not defined, and that
    /// is logged and returned as null.
    /// </summary>
    public GameObject animObj()
    {
        try
        {
            GameObject obj = GameObject.FindGameObjectWithTag("anim");
            return obj;
        }
        catch (Exception ex)
        {
            Log4NetUitl.unityLogError(ex.Message);
            return null;
        }
    }

    /// <summary>
    /// Every 0.1 seconds copies the remaining time fraction into the bar. Below 0.2 (e.g. 0.15) it
    /// switches to the red head sprite and tint. The loop ends when the window is gone or the bar
    /// reaches 0.
    /// </summary>
    IEnumerator checkTime()
    {
        while (Window<LadderWnd>.Exist && mTimeSlider.value > 0)
        {
            this.mTimeSlider.value = Singleton<LadderDataManager>.Instance.checkTime();
            bool isRed = mTimeSlider.value < 0.2f;
            string spriteName = isRed ? "window_zanting_icon_03" : "window_tianti_top_49";
            if (chickenHeadSpr.spriteName != spriteName)
            {
                chickenHeadSpr.spriteName = spriteName;
            }
            if (!this.mFighting1.color.Equals(isRed ? redColor : greenColor))
            {
                this.mFighting1.color = isRed ? redColor : greenColor;
            }
            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// Digit 0 to 9 to number sprite; any other value gives an empty name.
    /// </summary>
    string getSpriteName(int index)
    {
        switch (index)
        {
            case 1:
                return "tianti_42";
            case 2:
                return "tianti_43";
            case 3:
                return "tianti_44";
            case 4:
                return "tianti_45";
            case 5:
                return "tianti_46";
            case 6:
                return "tianti_47";
            case 7:
                return "tianti_48";
            case 8:
                return "tianti_49";
            case 9:
                return "tianti_50";
            case 0:
                return "tianti_41";
            default:
                return string.Empty;
        }
    }
    /// <summary>
    /// Returns the colour of the contestant's name label, or Color.blue if the id has no row,
    /// including disconnected players.
    /// </summary>
    public Color getRoleColor(long roleId)
    {
        foreach (LadderHigh_Struct player in this.mRoleBindObjectDic.Keys)
        {
            if (roleId == player.ContestantId)
            {
                return mRoleBindObjectDic[player].FindChild("Name").GetComponent<UILabel>().color;
            }
        }
        return Color.blue;
    }
    /// <summary>
    /// 减少暴破时间
    /// </summary>
    public void CutBombTime(int time, LadderHigh_Struct player)
    {
        for (int i = 0; i < playerBombList.Count; i++)
        {
			if (playerBombList[i].CutTime(time, player))
			{
                    return;

			}
        }
    }

    /// <summary>
    /// 显示底部的消息
    /// </summary>
    /// <param name="content"></param>
    public void RollMessage(string content)
    {
        isShow = true;
        this.mRollMessage.GetComponent<UILabel>().text = content;
        TweenPosition tween = this.mRollMessage.GetComponent<TweenPosition>();
        TweenPosition newTween = this.mRollMessage.AddComponent<TweenPosition>();
        newTween.from = new Vector3(512, 0, 0);
        newTween.to = new Vector3(-1540, 0, 0);
        newTween.duration = 5f;
        newTween.callWhenFinished = "DesTween";
        newTween.onFinished.Add(new EventDelegate(DesTween));
        newTween.animationCurve = tween.animationCurve;
        newTween.Play(true);
        mNowTween = newTween;
        contents.RemoveAt(0);
    }

    /// <summary>
    /// Destroys only the latest tween, the one mNowTween holds.
    /// </summary>
    private void DesTween()
    {
        UnityEngine.Object.Destroy(mNowTween);
        isShow = false;
    }

    #region ==============控件==============
    //连胜计数器
    private void GetCom()
    {
        mLianShengBtn = Control("LianShengBtn");
        mLianShengLabel = Control("LianShengLabel").GetComponent<UILabel>();
        mLianShengUI = Control("LianShengUI");
        mFirst = Control("First");
        mLianShengCloseBtn = Control("LianShengCloseBtn");
        mLianShengGrid = Control("LianShengGrid").GetComponent<UIGrid>();
        mNowLianSheng = Control("NowLianSheng").GetComponent<UILabel>();
        allWinning = Singleton<WinningManager>.Instance.GetAllItem();
        LianshengBInt();
    }

    //初始化
    private void LianshengBInt()
    {
        UIEventListener.Get(mLianShengBtn).onClick = LianShengClick;
        UIEventListener.Get(mLianShengCloseBtn).onClick = mLianShengCloseClick;
    }    
    #endregion


    #region ============连胜界面==============
    /// <summary>
    /// 获取连胜次数
    /// </summary>
    /// <param name="num"></param>
    public void GetLianSheng(int num)
    {
        if (num == 0)
        {
            mLianShengLabel.text = "暂无连胜，继续努力！";
        }
        else
        {
            nowLianSheng = num;
            string lianshengStr = "连胜";
            lianshengStr = LocalizationUtil.getKey(lianshengStr);
            mLianShengLabel.text = num + lianshengStr;
        }
    }
    /// <summary>
    /// 显示连胜
    /// </summary>
    /// <param name="go"></param>
    private void LianShengClick(GameObject go)
    {
        if (this.isOneOpen)
        {
            OpenWinning();
            this.isOneOpen = false;
        }
        mLianShengUI.SetActive(true);
    }

    /// <summary>
    /// 关闭连胜
    /// </summary>
    /// <param name="go"></param>
    private void mLianShengCloseClick(GameObject go)
    {
        mLianShengUI.SetActive(false);
    }
    /// <summary>
    /// 打开连胜界面
    /// </summary>
    private void OpenWinning()
    {
        string lianshengStr = "连胜";
        lianshengStr = LocalizationUtil.getKey(lianshengStr);
        //现有连胜
        if (nowLianSheng == 0)
        {
            mNowLianSheng.text = "暂无连胜，继续努力！";
        }
        else
        {
            mNowLianSheng.text = nowLianSheng + lianshengStr;
        }

        //设置连胜页面
        for (int i = 0; i < allWinning.Length; i++)
        {
            GameObject go = UnityEngine.Object.Instantiate(mFirst) as GameObject;
            SetObjectPos(go, mLianShengGrid.gameObject);
            UILabel num = go.transform.FindChild("RankLabel").GetComponent<UILabel>();
            UISprite itemImg = go.transform.FindChild("Show").GetComponent<UISprite>();
            UILabel label = itemImg.transform.FindChild("ShowLabel").GetComponent<UILabel>();
            num.text = allWinning[i].ID + lianshengStr;
            string[] strs = allWinning[i].Item.Split('#');
            //得到item表的字段
            int itemIndex = int.Parse(strs[0]);
            string itemNum = strs[1];
            itemImg.spriteName = Singleton<ItemBaseManager>.Instance.GetItem(itemIndex).Icon;
            label.text = "X " + itemNum;
        }

        mLianShengGrid.enabled = true;
    }

    /// <summary>
    /// 设置物体坐标
    /// </summary>
    /// <param name="child"></param>
    /// <param name="parent"></param>
    private void SetObjectPos(GameObject child, GameObject parent)
    {
        child.transform.parent = parent.transform;
        child.transform.localScale = Vector3.one;
        child.transform.localPosition = Vector3.zero;
    }
    

    


    #endregion

    /// <summary>
    /// Only for the local player and counts above 1. Any pending hide is cancelled first, so the
    /// combo stays visible for 1 second after the latest combo.
    /// </summary>
    internal void showCombo(long roleId, int comboCount)
    {
        if (roleId == Player.RoleID && comboCount > 1)
        {
            DelayDo.DeleteDelayDo(comboHideKey);
            ComBo.SetActive(true);
            ComBo.GetComponentInChildren<UILabel>().text = comboCount.ToString();
            comboHideKey = DelayDo.DelayDoWithTime("yanshiHide", yanshiHide, 1);
        }
    }

    /// <summary>
    /// 1s后 烟花效果消失
    /// </summary>
    public void yanshiHide()
    {
        ComBo.SetActive(false);
    }

    /// <summary>
    /// 爆破结束
    /// </summary>
    /// <param name="roleId"></param>
    internal void showBaopoEnd(long roleId)
    {
        if (mRoleBindObjectDic == null || mRoleBindObjectDic.Count < 1)
        {
            return;
        }
        foreach (LadderHigh_Struct temp in mRoleBindObjectDic.Keys)
        {
            if (temp == null)
            {
                continue;
            }
            if (temp.ContestantId != roleId)
            {
                Transform child = mRoleBindObjectDic[temp];
                Transform playerNow = child.FindChild("PlayerNowTime");
                Transform _temp = playerNow.FindChild("YanHua6");
                _temp.gameObject.SetActive(true);
                _temp.parent = child;
                playerNow.gameObject.SetActive(false);
            }
        }
    }
	/// <summary>
	/// The local player's own voice is never requested; the request carries type 2 and the
	/// contestant id.
	/// </summary>
	private void getVoice(long id)
	{
        if (Player.RoleID == id)
        {
            return;
        }
		GetOpenVoiceCTOS svCTO = new GetOpenVoiceCTOS(2, id);
		LinkWriteOnlyPacket.writePacket(Player.Ip, svCTO.getWriteData(),true);
	}
	/// <summary>
	/// Stores only type 2, non-empty data for contestants that still have a row, and reveals that
	/// row's sound button.
	/// </summary>
	public void setVoice(long id,short type,byte[] voiceRedis)
	{
		if(type == 2 && voiceRedis.Length > 0)
		{
			foreach(var item in this.mRoleBindObjectDic)
			{
				if(item.Key.ContestantId == id)
				{
					item.Value.FindChild("SoundsBtn").gameObject.SetActive(true);
					this.voicesDIC.Add(id, voiceRedis);
					break;
				}
			}
		}
	}
	/// <summary>
	/// Reads each byte pair as a signed 16-bit value in the machine's byte order and scales by
	/// 1/32768 into [-1, 1). On a little-endian machine, 0x00 0x40 gives 16384, which becomes 0.5.
	/// An odd trailing byte is ignored.
	/// </summary>
	private float[] ToFloatArray(byte[] array)
	{
		float[] output = new float[array.Length / 2];

		for (int i = 0; i < output.Length; i++)
			output[i] = (float)System.BitConverter.ToInt16(array, i * 2) / 32768;
		return output;
	}
}
