/*
 * Drives a table-driven tutorial overlay. ChangeStep sets a starting step and opens the window;
 * OnOpen then calls chooseGuide, which loads that step's NewL row, restores objects the previous
 * step highlighted, shows the row's text and voice, runs step-specific setup and sets step to the
 * row's Steps. nextBtnClick arms a one-shot click that runs the optional del action, then either
 * closes the window when isOver is set or calls chooseGuide for the next step. Other windows'
 * controls are highlighted by moving them under TopPanel, and the Continue buttons skip to the
 * current guide's last step.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using LitJson;
using System.Drawing;

public class YinDaoWnd : Window<YinDaoWnd>
{
    /**** new guide *****/
    string delayDoFunctionName = "checkAnim";
    /// <summary>
    /// Handle returned by DelayDo for the pending replay of the hint animation; steps 83, 85 and 87
    /// pass it to DeleteDelayDo, and clearAnim resets it.
    /// </summary>
    string delayDoCallName = string.Empty;

    //顶层Object;
    public GameObject TopPanel;
    //新手指引下一步按钮;
    public GameObject NextBtn;
    //指引文本标签;
    public UILabel TitleLab;
    //指引内容文本;
    public UILabel ContentLab;
    //方向背景;
    public UISprite BackGround;
    //方向指引背景;
    public GameObject BG;
    //指引背景
    public GameObject YinDaoBG;
    //点击提示的Item图标;
    public GameObject DianJiList;
    //所有指引音乐
    public AudioSource source;
    public AudioClip clip;
    //动画
    public GameObject AddDisAnim;
    public GameObject DeleteDisAnim;
    public TweenPosition AddAnim;
    public TweenPosition DelAnim;

    public GameObject PointArea;

    /// <summary>
    /// Maps each object lifted by showObject2Top to the parent it returns to; Dictionary.Add throws
    /// if the same object is lifted twice before hideObject2Top clears the map.
    /// </summary>
    private Dictionary<Transform, Transform> TopObjectDic = new Dictionary<Transform, Transform>();
    /// <summary>
    /// Each lifted object's original onClick, saved because showObject2Top clears it and
    /// nextBtnClick may overwrite it.
    /// </summary>
    private Dictionary<Transform, UIEventListener.VoidDelegate> TopClickEvent = new Dictionary<Transform, UIEventListener.VoidDelegate>();
    private UISprite mShengliSprite;
    #region 新手指引 new guide
    /// <summary>
    /// Current step id; once chooseGuide finishes it already holds the next row's id (n.Steps),
    /// which is what the click handler tests.
    /// </summary>
    private int step;                                       //指引步骤;
    /// <summary>
    /// Row of the step being shown; showTitle, nextBtnClick and isStep all read it, so chooseGuide
    /// must load it before calling them.
    /// </summary>
    private NewL n;                                         //传入的指引步骤的数据;
    private GameObject nextBtnObj;                          //NextBtn
    /// <summary>
    /// Shared final action, set by ChangeStep or individual steps, run by ContinueClickEvent and
    /// cleared in OnClose; nextBtnClick receives its current value, so reassigning it later does
    /// not change an already armed handler.
    /// </summary>
    private Action del;
    /// <summary>
    /// When true, the next guide click closes the window instead of advancing.
    /// </summary>
    private bool isOver = false;

    /// <summary>
    /// tweener and animParent hold the looping hint animation; clearAnim nulling them is what stops
    /// checkAnim from starting it again.
    /// </summary>
    TweenPosition tweener;
    GameObject animParent;

    #region 关卡2变量
    private GameObject mYinDaoList;
    private GameObject mTwoLabelList;
    private GameObject mTwoSprite3;
    private GameObject mTwoSprite1;
    private GameObject mTwoSprite2;
    private GameObject mVictorySprite;
    #endregion
    #region 关卡3变量
    private GameObject mFourLabelList;
    private GameObject mOrdinaryList;
    private GameObject mFourSprite3;
    private GameObject mFourSprite1;
    #endregion
    #region 关卡4变量
    private GameObject mHeartList;
    #endregion


    #region 新角色指引
    private GameObject ContinueBtn;
    private GameObject NewRoleYD;
    private GameObject NewRoleContentBg;
    private UILabel NewContent;
    private UILabel NewRoleContent;
    private GameObject NewRoleNextBtn;
    private GameObject ContinueBtn2;
    private UILabel NewRoleNextLabel;
    private UISprite Sprite_Content_16;
    private UISprite Sprite_Content_17;
    private UISprite Sprite_Content_18;
    #endregion

    #region 茬点包指引 Four
    GameObject mFourChaDianLsit;
    GameObject mTwoChaDianList;
    List<UISprite> FourChaDians = new List<UISprite>();
    List<UISprite> TwoChaDians = new List<UISprite>();
    #endregion

    public override string PrefabName
    {
        get
        {
            return "YinDaoWnd";
        }
    }
    /// <summary>
    /// Instantiated gift-bag prefab for new-role step 18; GetBlessObj creates it only while this
    /// compares equal to null.
    /// </summary>
    GameObject giftBagWnd = null;

    /// <summary>
    /// Controls must be found and sprites localized before chooseGuide uses them, so the setup
    /// calls come first.
    /// </summary>
    protected override bool OnOpen()
    {
        initTransform();
        getTransform();
        initClick();
        chooseGuide();
        return base.OnOpen();
    }
    /// <summary>
    /// 初始化物体;
    /// </summary>
    private void initTransform()
    {
        TopPanel = Control("TopPanel");
        NextBtn = Control("NextBtn");
        TitleLab = Control("TitleLab").GetComponent<UILabel>();
        ContentLab = Control("ContentLab").GetComponent<UILabel>();
        nextBtnObj = NextBtn;
        BackGround = Control("BackGround").GetComponent<UISprite>();
        BG = Control("BG");
        YinDaoBG = Control("YinDaoBG");
        DianJiList = Control("DianJiList");
        source = BackGround.gameObject.AddComponent<AudioSource>();
        //动画;
        AddDisAnim = Control("AddDisAnim");
        DeleteDisAnim = Control("DeleteDisAnim");
        AddAnim = Control("AddAnim").GetComponent<TweenPosition>();
        DelAnim = Control("DelAnim").GetComponent<TweenPosition>();

        PointArea = Control("PointArea");
        #region 新手指引

        ContinueBtn = Control("ContinueBtn");
        NewRoleYD = Control("NewRoleYD");
        NewRoleContentBg = Control("NewRoleContentBg");
        NewContent = Control("NewContent").GetComponent<UILabel>();
        NewRoleContent = Control("NewRoleContent").GetComponent<UILabel>();
        NewRoleNextBtn = Control("NewRoleNextBtn");
        ContinueBtn2 = Control("ContinueBtn2");
        NewRoleNextLabel = Control("NewRoleNextLabel").GetComponent<UILabel>();
        Sprite_Content_16 = Control("Sprite_Content_16").GetComponent<UISprite>();
        Sprite_Content_17 = Control("Sprite_Content_17").GetComponent<UISprite>();
        Sprite_Content_18 = Control("Sprite_Content_18").GetComponent<UISprite>();
        #endregion


    }
    /// <summary>
    /// 选择指引;
    /// </summary>
    public void chooseGuide()
    {
        // Loads the row for the current step; the switch below works on step, and n.Steps then
        // becomes the next step.
        n = Singleton<NewLManager>.Instance.GetItem(step);
        // Puts back objects highlighted by the previous step before this step lifts its own.
        if (TopObjectDic.Count > 0)
        {
            hideObject2Top();
        }

        showTitle(n.Desc, n.Local);
        switch (step)
        {
            // Steps 15 to 20 form the new-role guide; NewRoleYinDao hides the BG title panel that
            // showTitle just showed.
            case 15:
                NewRoleYinDao(step);
                break;
            case 16:
                NewRoleYinDao(step);
                break;
            case 17:
                NewRoleYinDao(step);
                break;
            case 18:
                NewRoleYinDao(step);
                break;
            case 19:
                NewRoleYinDao(step);
                break;
            case 20:
                NewRoleYinDao(step);
                break;
            //第二关;
            case 30:
                BackGround.spriteName = "NewYinDao_02";
                mYinDaoList.SetActive(true);
                mTwoLabelList.SetActive(true);
                mTwoSprite3.SetActive(true);
                nextBtnClick(NextBtn, null);
                break;
            case 31:
                mTwoSprite3.SetActive(false);
                mTwoSprite1.SetActive(true);
                nextBtnClick(NextBtn, null);
                break;
            case 32:
                mTwoSprite1.SetActive(false);
                mTwoSprite2.SetActive(true);
                nextBtnClick(NextBtn, null);
                break;
            case 33:
                mTwoSprite2.SetActive(false);
                mVictorySprite.SetActive(true);
                mShengliSprite = Control("ShengliSprite").GetComponent<UISprite>();
                mShengliSprite.spriteName = LocalizationUtil.GetLocalizationIMG(7, mShengliSprite.spriteName);
                // Steps 33, 40, 51, 63 and 76 pass the del normally set by ChangeStep; at 33, for
                // example, the click runs it, it sets isOver, and the handler then closes the
                // window.
                nextBtnClick(NextBtn, del);
                break;
            //第三关;
            case 40:
                BackGround.spriteName = "NewYinDao_03";
                mFourLabelList.SetActive(true);
                mYinDaoList.SetActive(true);
                mFourSprite3.SetActive(true);
                nextBtnClick(NextBtn, del);
                break;
            case 50:
                BackGround.spriteName = "NewYinDao_03";
                mFourLabelList.SetActive(true);
                mYinDaoList.SetActive(true);
                mFourSprite3.SetActive(true);
                nextBtnClick(NextBtn, null);
                break;
            case 51:
                mFourSprite3.SetActive(false);
                mFourSprite1.SetActive(true);
                nextBtnClick(NextBtn, del);
                break;
            //第四关;
            case 60:
                BackGround.spriteName = "NewYinDao_03";
                mFourLabelList.SetActive(true);
                mHeartList.SetActive(true);
                mYinDaoList.SetActive(true);
                nextBtnClick(NextBtn, null);
                break;
            case 61:
                nextBtnClick(NextBtn, null);
                break;
            case 62:
                nextBtnClick(NextBtn, null);
                break;
            case 63:
                mOrdinaryList.SetActive(true);
                nextBtnClick(NextBtn, del);
                break;
            case 70:
                nextBtnClick(NextBtn, null);
                break;
            case 71:
                nextBtnClick(NextBtn, null);
                break;
            case 72:
                nextBtnClick(NextBtn, null);
                break;
            case 73:
                nextBtnClick(NextBtn, null);
                break;
            case 74:
                nextBtnClick(NextBtn, null);
                break;
            // 起名
            case 75:
                nextBtnClick(NextBtn, null);
                break;
            // 点击图片
            case 76:
                nextBtnClick(NextBtn, del);
                break;
            case 80:
                nextBtnClick(NextBtn, null);
                {
                    if (Window<UploadWnd>.Exist)
                    {
                        GameObject PartentOfBnt = Window<UploadWnd>.Instance.Control("grid");//获取茬点包按钮的父级
                        if (PartentOfBnt == null)
                        {
                            Log4NetUitl.Logs(LevelLog.ERROR, "查找茬点包按钮的父级grid时出错。Line 245");
                            return;
                        }
                        int countChildContainer = PartentOfBnt.transform.childCount;
                        Dictionary<long, Texture2D> tteountoutr = new Dictionary<long, Texture2D>();
                        // Loads textures "zizhiyindao (1)" to "zizhiyindao (24)" keyed 1 to 24 for
                        // UploadWnd.AddMyPoint; a texture Resources.Load cannot find is stored as
                        // null.
                        for (int i = 1; i < 25; i++)
                        {
                            string rootOfPic = "zizhiyindao/zizhiyindao (" + i.ToString() + ")";
                            Texture2D t2d = Resources.Load<Texture2D>(rootOfPic);
                            tteountoutr.Add(i, t2d);
                        }
                        Window<UploadWnd>.Instance.AddMyPoint(tteountoutr);
                    }
                }
                break;
            //点击+
            case 81:
                PointArea.SetActive(true);
                nextBtnClick(NextBtn, null);
                break;
            //告诉玩家姐点这个
            case 82:
                // Hides the tap area, starts the looping add animation and lifts the first child
                // of PointPanel above the overlay.
                PointArea.SetActive(false);
                startAnim(AddAnim, AddDisAnim);
                {
                    GameObject pointw = Window<UploadWnd>.Instance.Control("PointPanel");
                  Transform de= pointw.transform.GetChild(0);//界面上所有的茬点
                    if (de != null)
                    {
                        showObject2Top(de.gameObject, null);
                    }
                }
                break;
            //让玩家知道加第二个
            case 83:
                nextBtnClick(NextBtn, null);
                // Cancels the pending replay and stops the loop before resetting the first upload
                // box and the two input frames to their local origin.
                DelayDo.DeleteDelayDo(delayDoCallName);
                clearAnim();
                {
                    Transform mysbox = Window<UploadWnd>.Instance._disParent_text.transform.GetChild(0);
                    Transform idl=Window<UploadWnd>.Instance.Control("SpriteInputdi").transform;//获取编辑框和茬点包的父级
                    Transform jai = Window<UploadWnd>.Instance.Control("SpriteInputdijia").transform;//打的加框架

                    if (mysbox!=null)
                    {
                        mysbox.localPosition =Vector3.zero;
                        idl.localPosition = Vector3.zero;
                        jai.localPosition =Vector3.zero;
                    }
                    mysbox = null;
                    idl = null;
                    jai = null;
                }
                break;
            //触发删除+
            case 84:
                // Loops the delete animation and lifts the first box under _disParent_text so it
                // stays visible above the overlay.
                startAnim(DelAnim, DeleteDisAnim);
                {
                    Transform mysbox = Window<UploadWnd>.Instance._disParent_text.transform.GetChild(0);
                    if (mysbox != null)
                    {
                        showObject2Top(mysbox.gameObject, null);
                    }
                    mysbox = null;
                }
                break;
            //输入框放大；
            case 85:
                DelayDo.DeleteDelayDo(delayDoCallName);
                clearAnim();
                if (Window<UploadWnd>.Exist)
                {
                    GameObject equipinbox = Window<UploadWnd>.Instance.Control("Inputsuofang");
                    if (equipinbox != null)
                    {
                        // Drag and press handlers are cleared here and lifting clears the click;
                        // only the click is put back later by hideObject2Top.
                        UIEventListener.Get(equipinbox).onDrag = null;
                        UIEventListener.Get(equipinbox).onPress = null;
                        showObject2Top(equipinbox, null);
                    }
                }
                nextBtnClick(NextBtn, null);
                break;
            case 87:
                DelayDo.DeleteDelayDo(delayDoCallName);
                clearAnim();
                nextBtnClick(NextBtn, null);
                break;
            //查看上传;
            case 88:
                    // The button's own onClick must be read before showObject2Top clears it;
                    // wrapping it in del lets the guide click still run that action once.
                    GameObject pointsShow = Window<UploadWnd>.Instance.Control("PointsShow");
                    UIEventListener.VoidDelegate voidDel = UIEventListener.Get(pointsShow).onClick;
                    del = () => { voidDel(pointsShow); };
                    showObject2Top(pointsShow, null);
                    nextBtnClick(pointsShow, del);
                break;
            case 89:
                // Final upload step: the click runs del, which clears the shangchuan flag, closes
                // the shop, upload and gift windows and opens or shows the upload record, and
                // isOver then makes it close the guide.
                del = () =>
                {
                    Singleton<GuideManager>.Instance.setGuide("shangchuan", false);
                    if (Window<PointShopWnd>.Exist)
                        Window<PointShopWnd>.Instance.Close(true);
                    if (Window<UploadWnd>.Exist)
                        Window<UploadWnd>.Instance.Close(true);
                    if (!Window<UploadRecordWnd>.Exist)
                    {
                        Window<UploadRecordWnd>.Instance.Open();
                    }
                    else
                    {
                        Window<UploadRecordWnd>.Instance.Show();
                    }
                    if (Window<GiftBagWnd>.Exist)
                        Window<GiftBagWnd>.Instance.close();
                };
                isOver = true;
                nextBtnClick(NextBtn, del);
                break;
            default:
                break;
        }
        // Set after the switch, so any click handler armed above sees the next step id by the time
        // it fires.
        step = n.Steps;
    }
    /// <summary>
    /// 新角色引导;
    /// </summary>
    /// <param name="step"></param>
    private void NewRoleYinDao(int step)
    {
        // The new-role steps show their text in NewRoleContent and NewContent instead of the title
        // panel.
        BG.SetActive(false);
        NewRoleContent.text = n.Desc;
        switch (step)
        {
            case 15:
                NewRoleContentBg.SetActive(false);
                NewRoleYD.SetActive(true);
                NewContent.text = n.Desc;
                NewRoleNextLabel.text = "下一步";
                nextBtnClick(NewRoleNextBtn, null);
                break;
            case 16:
                NewRoleYD.SetActive(false);
                Sprite_Content_16.spriteName = LocalizationUtil.GetLocalizationIMG(49, Sprite_Content_16.spriteName);
                Sprite_Content_16.gameObject.SetActive(true);
                // Steps 16 and 17 wait for a tap on a named point in UploadGameRunWnd; the second
                // argument is the time passed on to U.createAAnim.
                ClickPointContinue("Sprite_01", 1.01f);
                break;
            case 17:
                Sprite_Content_16.gameObject.SetActive(false);
                Sprite_Content_17.spriteName = LocalizationUtil.GetLocalizationIMG(50, Sprite_Content_17.spriteName);
                Sprite_Content_17.gameObject.SetActive(true);
                ClickPointContinue("Sprite_02", 2f);
                break;
            case 18:
                Sprite_Content_17.gameObject.SetActive(false);
                DianJiList.SetActive(false);
                // GetBlessObj returns a button only when it creates the gift bag, so this step
                // relies on no bag existing yet.
                GameObject defaultBnt = GetBlessObj();
                // On the click, del shows an award popup with item 2's icon and "X 100", lifts it,
                // places it relative to the ladder or run window and destroys it after 2 seconds;
                // any exception is logged rather than thrown.
                del = () =>
                {
                    Sprite_Content_18.gameObject.SetActive(false);
                    try
                    {
                        GameObject obj = GameObject.Instantiate(Resources.Load<GameObject>("AwardShoW")) as GameObject;
                        showObject2Top(obj, null);
                        obj.transform.FindChild("AwardLabel").GetComponent<UILabel>().text = LocalizationUtil.getKey("恭喜你获得");
                        obj.transform.FindChild("AwardNumLabel").GetComponent<UILabel>().text = "X " + 100.ToString();
                        obj.GetComponent<UISprite>().spriteName = Singleton<ItemBaseManager>.Instance.GetItem(2).Icon;
                        if (Window<LadderWnd>.Exist)
                            U.setInitPostion(obj.transform, Window<LadderWnd>.Instance.WndObject.transform);
                        else if (Window<UploadGameRunWnd>.Exist)
                            U.setInitPostion(obj.transform, Window<UploadGameRunWnd>.Instance.WndObject.transform);
                        GameObject.Destroy(obj, 2);
                    }
                    catch (Exception E)
                    {
                        Log4NetUitl.unityLogError("====宝箱格式错误===Error=" + E.Message);
                    }
                };
                Sprite_Content_18.spriteName = LocalizationUtil.GetLocalizationIMG(51, Sprite_Content_18.spriteName);
                Sprite_Content_18.gameObject.SetActive(true);
                nextBtnClick(defaultBnt, del);
                break;
            case 19:
                // chooseGuide has already returned the lifted giftBag button to its bag, so
                // DestroyBless finds it there and removes the whole bag.
                DestroyBless();
                ClickPointContinue("Sprite_03", 2f);
                break;
            case 20:
                NewRoleNextLabel.text = "确定";
                NewRoleYD.SetActive(true);
                NewContent.text = n.Desc;
                // The final click runs endNewRole, which closes this window itself.
                del = () =>
                {
                    endNewRole();
                };
                ContinueBtn2.SetActive(false);
                nextBtnClick(NewRoleNextBtn, del);
                break;
            default:
                break;
        }

    }
    /// <summary>
    /// 防止没点的指引;
    /// </summary>
    /// <param name="pointName"></param>
    /// <param name="time"></param>
    private void ClickPointContinue(string pointName, float time)
    {
        // Shows the tap marker at a named point of UploadGameRunWnd, lifts that point and makes it
        // the click target; the marker is moved under TopPanel directly, so hideObject2Top does
        // not put it back.
        DianJiList.SetActive(true);
        nextBtnObj = Window<UploadGameRunWnd>.Instance.Control(pointName);
        showObject2Top(nextBtnObj, null);
        U.setInitPostion(DianJiList.transform, nextBtnObj.transform);
        del = () =>
        {
            U.createAAnim(nextBtnObj, Vector3.zero, true, time);
        };
        DianJiList.transform.parent = TopPanel.transform;
        nextBtnClick(nextBtnObj, del);
    }
    /// <summary>
    /// 发起关闭新手指引;
    /// </summary>
    private void endNewRole()
    {
        // Clears the zhuce flag even when this window is already gone, then closes this and the
        // run window and opens GameStartWnd, closing an existing one first.
        Singleton<GuideManager>.Instance.setGuide("zhuce", false);
        if (!Window<YinDaoWnd>.Exist)
        {
            return;
        }
        Window<YinDaoWnd>.Instance.Close(true);
        Window<UploadGameRunWnd>.Instance.Close(true);
        isOver = true;
        if (Window<GameStartWnd>.Exist)
        {
            Window<GameStartWnd>.Instance.Close(true);
        }
        Window<GameStartWnd>.Instance.Open();
    }
    /// <summary>
    /// Hides the current animation and drops tweener and animParent, so a pending checkAnim finds
    /// them null and does not restart it.
    /// </summary>
    private void clearAnim()
    {
        if (animParent != null)
        {
            animParent.SetActive(false);
        }
        tweener = null;
        delayDoFunctionName = null;
        delayDoCallName = string.Empty;
        animParent = null;
    }

    /// <summary>
    /// Records the tween and its parent for replays, shows the parent and hands callBack to
    /// U.startPlayTweener as its EventDelegate callback.
    /// </summary>
    private void startAnim(TweenPosition needAnim, GameObject animParent)
    {
        this.animParent = animParent;
        this.animParent.SetActive(true);
        this.tweener = needAnim;
        U.startPlayTweener(needAnim, 2, false, new EventDelegate.Callback(callBack));
    }
    /// <summary>
    /// Hides the animation and schedules checkAnim through DelayDo with a delay argument of 5,
    /// keeping the returned handle for DeleteDelayDo.
    /// </summary>
    private void callBack()
    {
        animParent.SetActive(false);
        delayDoCallName = DelayDo.DelayDoWithTime(delayDoFunctionName, checkAnim, 5);
    }

    /// <summary>
    /// Replays only while clearAnim has not run, giving a play, pause, replay loop.
    /// </summary>
    private void checkAnim()
    {
        if (tweener != null && animParent != null)
        {
            startAnim(tweener, animParent);
        }
    }

    private static Action km;
    /// <summary>
    /// 下一步;
    /// </summary>
    public void ChangeStep(int type)
    {
        // Resets isOver and sets the starting step before opening. Type 15 starts the new-role
        // guide through UploadGameRunWnd.testUpload and leaves del as it is; any other type sets
        // del to mark the guide over, clear the ladder or dungeon guide flag and show
        // LadderPrepositionWnd.
        isOver = false;
        step = type;
        if (type == 15)
        {
            UploadGameRunWnd.testUpload();
        }
        else
            del = () =>
        {
            isOver = true;
            if (Singleton<LadderDataManager>.Instance.IsTianti())
            {
                Singleton<GuideManager>.Instance.setGuide("Id:3", false);
            }
            else
            {
                Singleton<GuideManager>.Instance.setGuide("Id:" + Singleton<LadderDataManager>.Instance.Dungeon.ID, false);
            }
            Window<LadderPrepositionWnd>.Instance.Show();
        };
        AudioSourceManager.isChange = true;
        AudioSourceManager.type = 0;
        Open();
    }
    /// <summary>
    /// 显示文本;
    /// </summary>
    /// <param name="content"></param>
    /// <param name="posType"></param>
    public void showTitle(string content, int posType)
    {
        // The table uses the text "null" for no title, which hides the panel; its position is
        // still set from posType.
        if (content != "null")
        {
            BG.SetActive(true);
        }
        else
        {
            BG.SetActive(false);
        }
        BG.transform.localPosition = getTitlePos(posType);
        ContentLab.text = content;
        // n must already be loaded here; when Global.isGap() is true the voice prompt is skipped.
        string clickPath = LocalizationUtil.getKey(n.VoicePrompt);
        if (Global.isGap())
        {
            return;
        }
        clip = Resources.Load<AudioClip>(clickPath);
        if (clip != null)
        {
            source.clip = clip;
            // Toggling enabled off and on restarts playback with the new clip, since an
            // AudioSource added by AddComponent plays on awake by default.
            source.enabled = false;
            source.enabled = true;
        }
    }

    //type 引导动画的时间,是否使用;
    private void nextBtnClick(GameObject nextBtn, Action del)
    {
        // Animation "1" arms the click at once; any other value waits n.Time seconds and shows
        // NextBtn first.
        int type = n.Animation == "1" ? 1 : 2;
        CoroutinesManager.Instance.StartCoroutine(coroutine(nextBtn, del, n.Time, type));
    }

    IEnumerator coroutine(GameObject nextBtn, Action del, int time, int guideType)
    {
        if (guideType == 1)
        {
        }
        else if (guideType == 2)
        {
            yield return new WaitForSeconds(time);
            // Stops if the window closed during the wait, so no handler is armed for a window that
            // is gone.
            if (!Window<YinDaoWnd>.Exist)
            {
                yield break;
            }
            NextBtn.SetActive(true);
        }


        // One-shot handler: it runs del once, hides NextBtn and removes itself, replacing any
        // onClick the button had, which is why lifted objects keep theirs in TopClickEvent.
        UIEventListener.Get(nextBtn).onClick = (go) =>
        {
            if (del != null)
            {
                del();
                del = null;
            }
            NextBtn.SetActive(false);
            UIEventListener.Get(nextBtn).onClick = null;

            // del may have set isOver just above, so a closing action and the close happen in the
            // same click.
            if (isOver)
            {
                Close(true);
                return;
            }
            else if (step == 4 || step == 17)
            {
                // When the next step id is 4 or 17, the next step is deferred through DelayDo with
                // a delay argument of 1 instead of running at once.
                DelayDo.DelayDoWithTime("chooseGuide", chooseGuide, 1);
            }
            else
            {
                chooseGuide();
            }
        };
    }
    /// <summary>
    /// 显示物体到顶层,p1;
    /// </summary>
    /// <param name="topObj"></param>
    public void showObject2Top(GameObject topObj, GameObject parentObj)
    {
        // Lifts an object under TopPanel, remembering its current parent (or parentObj if given)
        // and its onClick, which is cleared so tapping it does not trigger its normal action.
        Transform t = topObj.transform;
        TopPanel.SetActive(false);
        Transform tParent = null;
        if (parentObj == null)
        {
            tParent = t.parent;
        }
        else
        {
            tParent = parentObj.transform;
        }

        TopObjectDic.Add(t, tParent);
        t.parent = TopPanel.transform;
        TopClickEvent.Add(t, UIEventListener.Get(t.gameObject).onClick);
        UIEventListener.Get(t.gameObject).onClick = null;
        TopPanel.SetActive(true);
    }
    /// <summary>
    /// 物体归位,p1;
    /// </summary>
    private void hideObject2Top()
    {
        if (TopObjectDic.Keys.Count > 0)
        {
            foreach (Transform t in TopObjectDic.Keys)
            {
                // Objects destroyed since lifting, or lifted with no parent such as the step 18
                // award popup, are skipped and left where they are.
                if (t != null && TopObjectDic[t] != null)
                {
                    UIEventListener.VoidDelegate go;
                    TopClickEvent.TryGetValue(t, out go);
                    UIEventListener.Get(t.gameObject).onClick = go;
                    t.parent = TopObjectDic[t];
                    // Toggling the parent off and on leaves it active even if it was inactive
                    // before the lift.
                    TopObjectDic[t].gameObject.SetActive(false);
                    TopObjectDic[t].gameObject.SetActive(true);
                }
            }
            TopObjectDic.Clear();
            TopClickEvent.Clear();
        }
        TopPanel.SetActive(false);
    }
    /// <summary>
    ///选择最佳坐标;
    /// </summary>
    /// <param name="posIndex"></param>
    /// <returns></returns>
    private Vector2 getTitlePos(int posIndex)
    {

        // Position 1 puts the title panel at y 400, 2 at y -400, and anything else at the centre.
        switch (posIndex)
        {
            case 1:
                return new Vector2(0, 400);
            case 2:
                return new Vector2(0, -400);
            default:
                return new Vector2(0, 0);
        }
    }
    /// <summary>
    /// Drops del so a finished guide's action cannot run again, resets the audio flags and unmutes
    /// the music player.
    /// </summary>
    protected override bool OnClose()
    {
        del = null;
        AudioSourceManager.isChange = true;
        AudioSourceManager.type = 0;
        AudioSourceManager.Instance.musicPlayer.mute = false;
        return base.OnClose();
    }
    #endregion

    #region 茬点包指引four
    /// <summary>
    /// 获取界面物体;
    /// </summary>
    void getTransform()
    {
        mFourChaDianLsit = Control("FourChaDianLsit");
        mTwoChaDianList = Control("TwoChaDianList");
        // Passing true includes inactive children, so hidden hint sprites are localized too.
        FourChaDians = mFourChaDianLsit.GetComponentsInChildren<UISprite>(true).ToList<UISprite>();
        TwoChaDians = mTwoChaDianList.GetComponentsInChildren<UISprite>(true).ToList<UISprite>();
        mYinDaoList = Control("YinDaoList");
        mTwoLabelList = Control("TwoLabelList");
        mTwoSprite3 = Control("TwoSprite3");
        mTwoSprite1 = Control("TwoSprite1");
        mTwoSprite2 = Control("TwoSprite2");
        mVictorySprite = Control("VictorySprite");
        mFourLabelList = Control("FourLabelList");
        mOrdinaryList = Control("OrdinaryList");
        mFourSprite3 = Control("FourSprite3");
        mFourSprite1 = Control("FourSprite1");
        mHeartList = Control("HeartList");
        SetSpriteLanuage();
    }

    private void SetSpriteLanuage()
    {
        for (int i = 0; i < FourChaDians.Count; i++)
        {
            FourChaDians[i].spriteName = LocalizationUtil.GetLocalizationIMG(  13, FourChaDians[i].spriteName);
        }
        for (int i = 0; i < TwoChaDians.Count; i++)
        {
            TwoChaDians[i].spriteName = LocalizationUtil.GetLocalizationIMG(13, TwoChaDians[i].spriteName);
        }
    }

    private GameObject GetBlessObj()
    {
        GameObject defaultBnt = null;
        // Creates the bag under the object named Anchor and hides its root, but lifts its giftBag
        // child under TopPanel 300 units above centre so only that button shows; once the bag
        // exists it returns null.
        if (giftBagWnd == null)
        {
            var s = Resources.Load<GameObject>("GiftBagWnd");
            giftBagWnd = NGUITools.AddChild(GameObject.Find("Anchor"), s);
            giftBagWnd.SetActive(false);
            defaultBnt = giftBagWnd.transform.FindChild("giftBag").gameObject;
            defaultBnt.SetActive(true);
            defaultBnt.transform.localPosition = new Vector3(0, 300);
            showObject2Top(defaultBnt, null);
        }
        return defaultBnt;
    }

    private void DestroyBless()
    {
        if (giftBagWnd != null)
        {
            // Destroys the whole bag only while its giftBag child is back under it.
            Transform tran = giftBagWnd.transform.FindChild("giftBag");
            if (tran != null)
            {
                UnityEngine.Object.Destroy(giftBagWnd);
            }
        }
    }

    #region 通用事件;
    #region 初始化按钮点击事件
    /// <summary>
    /// 初始化按钮的功能事件
    /// </summary>
    void initClick()
    {
        UIEventListener.Get(ContinueBtn).onClick = ContinueClickEvent;
        UIEventListener.Get(ContinueBtn2).onClick = ContinueClickEvent;
    }
    #endregion
    /// <summary>
    /// 挑过按钮的额外动作处理方法;
    /// </summary>
    void ContinueClickEvent(GameObject go)
    {
        // Skip: getYindaoType moves step to the last step of the current guide, chooseGuide runs
        // that step's setup, which may set del, then del runs and the window closes; from row 16,
        // for example, step becomes 20, del becomes endNewRole, and it runs.
        getYindaoType();
        chooseGuide();
        if (del!=null)
        {
            del();
        }
        Close(true);
    }
    string getYindaoType()
    {
        // Ranges are checked in order and do not overlap; a row from 0 to 13 jumps to step 10, not
        // 13, because this line overwrites what isStep set.
        if (isStep(0, 13))
        {
            step = 10;
            return "zhuce";
        }
        if (isStep(15, 20))
        {
            return "zhuce";
        }
        if (isStep(80, 89))
        {
            return "shangchuan";
        }
        if (isStep(30, 34))
        {
            return "Id:3";
        }
        if (isStep(40, 41))
        {
            return "Id:5";
        }
        if (isStep(50, 51))
        {
            return "Id:6";
        }
        if (isStep(60, 64))
        {
            return "Id:7";
        }
        if (isStep(70, 76))
        {
            return "Id:8";
        }
        // No match leaves step unchanged.
        return string.Empty;
    }
    bool isStep(int start, int end)
    {
        // Tests the shown row's ID, not the step field, which already holds the next id; a match
        // sets the field to end.
        int step = n.ID;
        if (step >= start && step <= end)
        {
            this.step = end;
            return true;
        }
        else
        {
            return false;
        }
    }
    #endregion
    #endregion
}
