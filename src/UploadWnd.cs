/*
 * Runs a Unity NGUI window where the player places difference points on a captured picture before
 * uploading it. Point textures come in from outside through AddMyPoint and IDSLoadTexture, and
 * CreateBtn adds one tab button and one hidden grid per atlas. Pressing a texture copies it into a
 * free slot under the text point list; dragging moves it, and releasing lets the UploadOnTrigger
 * component decide whether it stays. While a point is selected, a frame and a drag handle let the
 * player scale and rotate it. The number of active points, at most six, drives the counter label
 * and enables the upload button once there is at least one. Fields such as _movingPoint, sel_type,
 * numPoint and isSlide are shared across these input callbacks, so the order of press, drag and
 * release events matters.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class UploadWnd : Window<UploadWnd>
{
    /// <summary>分隔线</summary>
    private GameObject mUPLabel;
    private GameObject _disParent;
    public GameObject _disParent_text;
    //列表标签
    private GameObject _myBtn;
    private UISprite myBtn;
    private Transform mGrid;
    private UIGrid mUIGrid;
    /// <summary>
    /// Picks how the selected point is measured and handled: ORDINARY for points that carry a
    /// UISprite, UPLOAD for texture points. The press handlers set it before the frame and handle
    /// code reads it.
    /// </summary>
    public SELECT sel_type = SELECT.UPLOAD;

    /// <summary>
    /// Holds the "my points" grid and every grid made by CreateGrid. SendClick shows the grid whose
    /// name matches the clicked button and hides all the others. The list is cleared before the
    /// window closes.
    /// </summary>
    private List<GameObject> gridList = new List<GameObject>();
    private UnityEngine.Object mCreateBtn;

    /// <summary>
    /// Refilled by findAllbt from the tab grid's children each time the buttons are recolored.
    /// </summary>
    private List<Transform> mGridBnts = new List<Transform>();

    /// <summary>
    /// Captured once in Init from the text point grid. It is the point list handed to AddSelfCard
    /// on upload.
    /// </summary>
    private List<Transform> pointTransformList = new List<Transform>();

    private GameObject UploadbateBtn;
    private GameObject UploadbateBtnLab;
    private GameObject UploadbateBtnLab1;
    /// <summary>
    /// Next value written to the ID label of a button made by CreateBtn. It is post-incremented, so
    /// the first created button gets 2 and the next gets 3.
    /// </summary>
    int i = 2;             //I的值因该和创茬点数量一样

    public GameObject SpriteInputdi;
    private GameObject SpriteInputdi_text;
    public GameObject SpriteInputdijia;
    public GameObject Inputsuofang;
    /// <summary>
    /// Virtual screen size that MovePos maps the mouse onto, whatever the real Screen size is.
    /// </summary>
    private float gameScreenWidth = 1024;
    private float gameScreenHeight = 1920;
    private GameObject mPointsShow;
    private UILabel mNuLabel;
    /// <summary>
    /// Lets OnPressPoint_UITexture drop a press. When false, the next press only sets it back to
    /// true and returns. The release handlers set it to true again.
    /// </summary>
    private bool isSlide = true;
    /// <summary>
    /// Counter decremented by the two release checks and floored at 0. The label it writes is
    /// overwritten by OnInItPointNum soon after.
    /// </summary>
    private int numPoint = 0;
    /// <summary>
    /// Index of the next free outline in _pixelQuyuGameobjArr while other points are outlined
    /// during a scale drag.
    /// </summary>
    private int _quyuNum = 0;
    /// <summary>
    /// Set true after a scale or rotate gesture. MovePos and a rejected release clear it.
    /// </summary>
    public bool istype;
    private GameObject mflowerSprite;
    private UILabel mflower;
    private int flower;
    private int mgod;
    public UILabel mSelectName;
    public UILabel mSelsctId;
    /// <summary>
    /// Scale limits checked before each 5% step of the scale handle. The check happens before the
    /// step, so the value can pass a limit by one step.
    /// </summary>
    private float _maxScale = 1.5f;
    private float _minScale = 0.5f;
    /// <summary>
    /// Distance in pixels from the frame's center to the pointer at the last handle drag. It starts
    /// at 50, and the next drag compares against it to decide between growing and shrinking.
    /// </summary>
    private double _suofangIn = 50f;
    /// <summary>
    /// Point count seen by the previous UploadNumber call. A change in the count lets the guide
    /// window advance.
    /// </summary>
    private int lastNum;

    #region 新增我的茬点
    ///<summary>
    ///我的茬点图片
    /// </summary>
    private GameObject _movingPoint, mPoint;
    public UnityEngine.Object pixel1_my;
    private UnityEngine.Object mpixelListGrid;
    private GameObject mPointPanel;
    private GameObject pixelListGrid1;
    private GameObject mpixelMyGrid;
    private int _type;
    private int _num;
    private long atlasId;
    private GameObject mFXBtn;
    #endregion

    #region 图集编辑

    /// <summary>
    /// Text color for tab buttons that are not selected. SpriteColor applies it and uses white for
    /// the selected one.
    /// </summary>
    private Color btnBlue = new Color(0.0627451f, 0.3254902f, 0.6627451f, 1f);

    #endregion

    /// <summary>
    /// Ten outline sprites that mark the other placed points while the scale handle is held. Init
    /// creates them hidden.
    /// </summary>
    private List<GameObject> _pixelQuyuGameobjArr;
    public override string PrefabName
    {
        get
        {
            return "UploadWnd";
        }
    }
    /// <summary>
    /// Binds the controls and click handlers first, since every later step uses the fields Init
    /// fills. It then loads the captured picture and refreshes the flower display. When the
    /// "shangchuan" guide is active, the guide window jumps to step 80.
    /// </summary>
    protected override bool OnOpen()
    {
        Init();
        InitClick();
        //window打开显示自建茬点，和位移茬点并且检查是否用引导
        Player.getPlayerSelfPointManager().open(SelfPointEnum.UploadWnd);

        if (Singleton<GuideManager>.Instance.getGuide("shangchuan"))
        {
            Window<YinDaoWnd>.Instance.ChangeStep(80);
        }

        InitTex2d();
        showNowe();
        return base.OnOpen();
    }

    /// <summary>
    /// Opens the self point manager again on every show, not only on the first open.
    /// </summary>
    protected override bool OnShow()
    {
        Player.getPlayerSelfPointManager().open(SelfPointEnum.UploadWnd);
        return base.OnShow();
    }

    /// <summary>
    /// Looks up all controls by name and sets up the empty state. Every child of both point lists
    /// starts hidden. A slot is shown only when a point is placed in it, and OnInItPointNum counts
    /// only active children.
    /// </summary>
    private void Init()
    {
        mUPLabel = Control("UPLabel");
        _disParent = Control("DifferentSpriteList");
        _disParent_text = Control("DifferentSpriteList_text");
        _myBtn = Control("10");
        myBtn = _myBtn.GetComponent<UISprite>();
        // Taken before the children are hidden, so the list holds every slot, active or not.
        pointTransformList = _disParent_text.GetComponent<UIGrid>().GetChildList();
        mGrid = Control("grid").transform;
        mUIGrid = Control("grid").GetComponent<UIGrid>();
        UploadbateBtn = Control("Uploadbate");
        UploadbateBtnLab = Control("NumberLabel");
        UploadbateBtnLab1 = Control("NumberLabel1");

        SpriteInputdi = Control("SpriteInputdi");
        SpriteInputdi_text = Control("SpriteInputdi_text");
        SpriteInputdijia = Control("SpriteInputdijia");
        Inputsuofang = Control("Inputsuofang");

        mPointsShow = Control("PointsShow");
        mNuLabel = Control("NuLabel").GetComponent<UILabel>();
        mNuLabel.text = numPoint.ToString();

        mSelectName = Control("SelectName").GetComponent<UILabel>();

        SpriteInputdijia.SetActive(false);
        SpriteInputdi.SetActive(false);
        SpriteInputdi_text.SetActive(false);

        mflowerSprite = Control("NextZan");
        mflower = Control("ZanLabel").GetComponent<UILabel>();
        mSelsctId = Control("PlayId").GetComponent<UILabel>();

        #region 新增我的茬点
        // Loads the prefabs later cloned for point thumbnails, per-atlas grids and tab buttons.
        pixel1_my = Resources.Load("MyPoint");
        mpixelListGrid = Resources.Load("MyGrid");
        mCreateBtn = Resources.Load("CreateBtn");
        mpixelMyGrid = Control("100");
        mPointPanel = Control("PointPanel");

        // The built-in "my points" grid is the first entry, so SendClick can switch to it like any
        // atlas grid.
        gridList.Add(mpixelMyGrid);
        #endregion

        for (int i = 0; i < _disParent.transform.childCount; i++)
            _disParent.transform.GetChild(i).gameObject.SetActive(false);
        for (int i = 0; i < _disParent_text.transform.childCount; i++)
            _disParent_text.transform.GetChild(i).gameObject.SetActive(false);

        _pixelQuyuGameobjArr = new List<GameObject>() { Control("SpriteInputdi_01"), Control("SpriteInputdi_02"), Control("SpriteInputdi_03"), Control("SpriteInputdi_04"), Control("SpriteInputdi_05")
                ,Control("SpriteInputdi_06"),Control("SpriteInputdi_07"),Control("SpriteInputdi_08"),Control("SpriteInputdi_09"),Control("SpriteInputdi_10")};
        for (int i = 0; i < _pixelQuyuGameobjArr.Count; i++)
        {
            _pixelQuyuGameobjArr[i].SetActive(false);
        }

        mFXBtn = Control("FXBtn");
    }

    /// <summary>
    /// Wires the share, tab, upload, scale handle, shop, flower and close controls to their
    /// handlers. The scale handle needs both a drag and a press handler: the drag resizes and the
    /// press shows and clears outlines.
    /// </summary>
    private void InitClick()
    {
        U.SetShareEvent(mFXBtn, null);
        UIEventListener.Get(_myBtn).onClick = SendClick;
        UIEventListener.Get(UploadbateBtn).onClick = OnclockUpload;
        UIEventListener.Get(Inputsuofang).onDrag = OnclockInputsuofang;
        UIEventListener.Get(Inputsuofang).onPress = OnPressInputsuofang;
        UIEventListener.Get(mPointsShow).onClick = openPoints;
        UIEventListener.Get(mflowerSprite).onClick = OnClikeZan;
        UIEventListener.Get(Control("CloseBtn")).onClick = OnclockClose;

    }

    /// <summary>
    /// Loads the PNG at Player.FilePath into the top preview. Texture2D.LoadImage resizes the
    /// texture to the image's size, so the 400 by 600 given here is only the starting size.
    /// </summary>
    private void InitTex2d()
    {
        Texture2D texture = new Texture2D(400, 600, TextureFormat.RGB24, false);
        byte[] bit = U.ReadPNG(Player.FilePath);
        texture.LoadImage(bit);
        Control("Top").GetComponent<UITexture>().mainTexture = texture;
    }

    /// <summary>
    /// Reads the flower and diamond totals from Player. With no flowers left, it shows the
    /// alternate icon with its background and the diamond price of item 300. Otherwise it shows the
    /// flower count at a larger scale. OnClikeZan passes this method as its callback, so the
    /// display refreshes after a send.
    /// </summary>
    private void showNowe()
    {
        flower = Player.Flowers;
        mgod = Player.Diamond;
        if (flower < 1)
        {
            mflowerSprite.GetComponent<UISprite>().spriteName = "Icon_06";
            mflowerSprite.transform.localScale = new Vector3(0.8f, 0.8f);
            mflowerSprite.transform.FindChild("GiveFlowerBG").gameObject.SetActive(true);
            mflowerSprite.transform.FindChild("GiveFlowerBG").localScale = new Vector3(1.6f, 1.6f);
            mflower.text = "X " + Singleton<ItemBaseManager>.Instance.GetItem(300).Diamonds;
        }
        else
        {
            mflower.text = "X " + flower;
            mflowerSprite.transform.localScale = new Vector3(1.2f, 1.2f);
        }


    }

    /// <summary>
    /// Adds one tab button for an atlas and a matching hidden grid, then asks the manager to open
    /// the upload list for that atlas. Atlases named as a single point get no button. The button's
    /// name is the atlas id, which is the name CreateGrid gives the grid, so SendClick can pair
    /// them.
    /// </summary>
    public void CreateBtn(PointPackageTexture2D pointTexture)
    {
        PointBean pointBean = pointTexture.getPointBean();

        // Local position given to the new grid under the point panel. The button itself goes to
        // zero and is laid out by the tab UIGrid.
        Vector3 pos = new Vector3(-430f, 259f, +0f); //新按钮添加的开始坐标点

        Log4NetUitl.Logs(LevelLog.Debug, "我的茬点 ：" + pointBean.AtlasName);
        if (pointBean.AtlasName == "单个茬点")
        {
            return;
        }

        GameObject go = UnityEngine.Object.Instantiate(mCreateBtn) as GameObject;

        go.name = pointBean.AtlasId + ""; ///新增茬点的名字

        go.transform.FindChild("BtnName").GetComponent<UILabel>().text = pointBean.AtlasName; //图集名
        go.transform.FindChild("PlayerName").GetComponent<UILabel>().text = pointBean.HolderName; //创建者名	
        go.transform.FindChild("PlayerID").GetComponent<UILabel>().text = pointBean.HolderId + ""; //ID号
        go.transform.FindChild("PlayerAtlasId").GetComponent<UILabel>().text = pointBean.AtlasId + ""; //图集号
        go.transform.FindChild("ID").GetComponent<UILabel>().text = i++ + "";

        if (go != null)
        {
            go.transform.parent = mGrid;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            UIEventListener.Get(go).onClick = SendClick; ///显示的添加委托
        }

        // Turning the UIGrid on again makes it reposition its children, including the new button.
        mGrid.gameObject.GetComponent<UIGrid>().enabled = true;

        CreateGrid(pos, pointBean.AtlasId);  ///确定哪个图集的出来
        Player.getPlayerSelfPointManager().OpenUploadListWnd(pointBean.AtlasId);
    }

    /// <summary>
    /// Clones the grid prefab under the point panel, names it after the atlas id and keeps it
    /// hidden until its tab is clicked. IDSLoadTexture finds it by this name, and IsShowPacket does
    /// as well.
    /// </summary>
    private void CreateGrid(Vector3 pos, long sel)
    {
        pixelListGrid1 = UnityEngine.Object.Instantiate(mpixelListGrid) as GameObject;
        pixelListGrid1.name = sel + "";
        SetObjectPos(pixelListGrid1, mPointPanel, pos);
        pixelListGrid1.SetActive(false);

        gridList.Add(pixelListGrid1);
    }

    #region 加载茬点图片
    /// <summary>
    /// Reparents first, then resets scale and position, so the values are local to the new parent.
    /// </summary>
    private void SetObjectPos(GameObject child, GameObject parent, Vector3 pos)
    {
        child.transform.parent = parent.transform;
        child.transform.localScale = Vector3.one;
        child.transform.localPosition = pos;
    }
    /// <summary>
    /// 添加自己的茬点
    /// </summary>
    /// <param name="dataDic"></param>
    public void AddMyPoint(Dictionary<long, Texture2D> dataDic)
    {
        int cont = dataDic.Count;
        int i = 1;
        foreach (long atlasId in dataDic.Keys)
        {
            mPoint = UnityEngine.Object.Instantiate(pixel1_my) as GameObject;
            mPoint.GetComponent<UITexture>().mainTexture = dataDic[atlasId];
            mPoint.name = atlasId + "";
            SetObjectPos(mPoint, mPointPanel.transform.GetChild(0).gameObject, Vector3.zero);
            // The grid is repositioned only when it is visible. A hidden grid lays out its
            // children later, when SendClick enables it.
            if (mPointPanel.transform.GetChild(0).gameObject.activeSelf)//判断是否打开
            {
                mPointPanel.transform.GetChild(0).gameObject.GetComponent<UIGrid>().enabled = true;
            }


            UIEventListener.Get(mPoint).onPress = OnPressPoint_UITexture;
            UIEventListener.Get(mPoint).onDrag = OnDragPoint;
            i++;
        }
    }
    //图集加载图片
    public void IDSLoadTexture(PointPackageTexture2D pointTexture)
    {

        Dictionary<long, Texture2D> dataDic = pointTexture.getPointTextureDic();
        sbyte AtlasNum = pointTexture.getPointBean().AtlasNum;

        long alasid;
        for (int j = 1; j < mPointPanel.transform.childCount; j++)
        {
            int count = dataDic.Count;
            int i = 1;
            foreach (long atlasId in dataDic.Keys)
            {
                alasid = atlasId / 100 * 100;
                if (alasid == long.Parse(mPointPanel.transform.GetChild(j).name))
                {
                    float vTex = 1f - i / count;
                    mPoint = UnityEngine.Object.Instantiate(pixel1_my) as GameObject;
                    mPoint.GetComponent<UITexture>().mainTexture = dataDic[atlasId];
                    mPoint.name = atlasId + "";
                    SetObjectPos(mPoint, mPointPanel.transform.GetChild(j).gameObject, Vector3.zero);
                    if (mPointPanel.transform.GetChild(j).gameObject.activeSelf)//判断是否打开
                    {
                        mPointPanel.transform.GetChild(j).gameObject.GetComponent<UIGrid>().enabled = true;
                    }

                    UIEventListener.Get(mPoint).onPress = OnPressPoint_UITexture;
                    UIEventListener.Get(mPoint).onDrag = OnDragPoint;
                    i++;
                }
            }
        }
    }
    #endregion

    #region 切换图片按钮
    /// <summary>
    /// Handles a click on a tab button, or a forced click from SetBtn2InitBtn. It fills the
    /// provider name and id labels and shows only the grid that shares the button's name. It then
    /// marks the button as selected and shows or hides the flower button. The "my points" button
    /// may start with the name "10" and is renamed "100", which is the name of the "my points" grid
    /// in gridList.
    /// </summary>
    private void SendClick(GameObject go)
    {
        if (go.name == "10")
        {
            go.name = 100 + "";
        }
        if (go.name == "100")
        {
            // The player's own tab shows no provider prefix and uses the player's own role id.
            // Other tabs show the prefix and store the atlas id that OnClikeZan sends with a
            // flower.
            mSelectName.transform.GetChild(0).GetComponent<UILabel>().text = string.Empty;
            go.transform.FindChild("PlayerID").GetComponent<UILabel>().text = Player.RoleID + "";
        }
        else
        {
            mSelectName.transform.GetChild(0).GetComponent<UILabel>().text = "提供者:";
            atlasId = long.Parse(go.transform.FindChild("PlayerAtlasId").GetComponent<UILabel>().text);
        }

        mSelectName.text = go.transform.FindChild("PlayerName").GetComponent<UILabel>().text;
        mSelsctId.text = go.transform.FindChild("PlayerID").GetComponent<UILabel>().text;

        // The id label is parsed here, so it must hold a number by this point.
        long playerid = long.Parse(mSelsctId.text);

        // The lambda captures this call's id, so clicking the name opens the profile of the tab
        // selected last.
        UIEventListener.Get(mSelectName.gameObject).onClick = (clicked) =>
        {
            Player.getPlayerSelfPointManager().getViewManager().OpenSeePanel(playerid, 13);
        };

        if (string.IsNullOrEmpty(mSelsctId.text))
        {
            mSelsctId.text = Player.RoleID + "";
        }

        this.sel_type = SELECT.UPLOAD;
        this._num = 0;
        // The clicked button's ID label becomes _type, which SpriteColor compares against to pick
        // the highlighted button.
        this._type = int.Parse(go.transform.FindChild("ID").GetComponent<UILabel>().text);

        foreach (GameObject item in gridList)
        {
            if (item.name == go.name)
            {
                item.SetActive(true);
                item.GetComponent<UIGrid>().enabled = true;
            }
            else
            {
                item.SetActive(false);
            }
        }

        SpriteColor();
        setFalse();
    }
    #endregion

    #region 改变按钮颜色
    /// <summary>
    /// Gives the selected sprite and a white shadowed title to the button whose renumbered ID
    /// equals _type. All other buttons get the default sprite and blue text.
    /// </summary>
    private void SpriteColor()
    {
        string DefaultColor = "haoyou_04";
        string SelectColor = "haoyou_03";
        findAllbt();
        for (int i = 0; i < mGridBnts.Count; i++)
        {

            if (this._type == int.Parse(mGridBnts[i].FindChild("ID").GetComponent<UILabel>().text))
            {
                mGridBnts[i].GetComponent<UISprite>().spriteName = SelectColor;
                mGridBnts[i].FindChild("BtnName").GetComponent<UILabel>().color = Color.white;
                mGridBnts[i].FindChild("BtnName").GetComponent<UILabel>().effectStyle = UILabel.Effect.Shadow;
            }
            else
            {
                mGridBnts[i].GetComponent<UISprite>().spriteName = DefaultColor;
                mGridBnts[i].FindChild("BtnName").GetComponent<UILabel>().color = btnBlue;
                mGridBnts[i].FindChild("BtnName").GetComponent<UILabel>().effectStyle = UILabel.Effect.None;
            }
        }
    }

    /// <summary>
    /// Rebuilds the button list in grid order and rewrites each ID label as 1, 2, 3 and so on. This
    /// replaces the numbers CreateBtn wrote from its counter.
    /// </summary>
    private void findAllbt()
    {
        mGridBnts.Clear();
        mGridBnts = mUIGrid.GetChildList();
        for (int i = 0; i < mGridBnts.Count; i++)
        {
            mGridBnts[i].FindChild("ID").GetComponent<UILabel>().text = (i + 1).ToString();
        }
    }
    #endregion

    /// <summary>
    /// Hides the send-flower button when the selected id is the player's own role id, and shows it
    /// otherwise.
    /// </summary>
    private void setFalse()
    {
        long bin = long.Parse(mSelsctId.text);

        if (bin == Player.RoleID)
        {
            mflowerSprite.SetActive(false);
        }
        else
        {
            mflowerSprite.SetActive(true);
        }
    }

    #region 上传点击
    //点击上传
    private void OnclockUpload(GameObject go)
    {
        Player.getPlayerSelfCardManager().AddSelfCard(pointTransformList, U.ReadPNG(Player.FilePath));
        Player.getPlayerSelfPointManager().Close(SelfPointEnum.UploadWnd);

        Window<LoadingWnd>.Instance.Open();

    }
    #endregion

    #region 
    //获取茬点数量
    public int OnInItPointNum()
    {
        int PointsNum = 0;
        if (sel_type == SELECT.ORDINARY)
        {
            for (int i = 0; i < _disParent.transform.childCount; i++)
            {
                if (_disParent.transform.GetChild(i).gameObject.activeSelf)
                {
                    PointsNum++;
                }
            }
            for (int i = 0; i < _disParent_text.transform.childCount; i++)
            {
                if (_disParent_text.transform.GetChild(i).gameObject.activeSelf)
                {
                    PointsNum++;
                }
            }
        }
        else
        {
            for (int i = 0; i < _disParent.transform.childCount; i++)
            {
                if (_disParent.transform.GetChild(i).gameObject.activeSelf)
                {
                    PointsNum++;
                }
            }
            for (int i = 0; i < _disParent_text.transform.childCount; i++)
            {
                if (_disParent_text.transform.GetChild(i).gameObject.activeSelf)
                {
                    PointsNum++;
                }
            }
        }
        mNuLabel.text = PointsNum + "";
        return PointsNum;
    }
    #endregion

    #region 中View图片控制

    //所有创建的茬点缩放坐标都相同
    private void OnclockInputsuofang(GameObject go, Vector2 delta)
    {
        if (sel_type == SELECT.ORDINARY)
        {
            //设置缩放区的坐标点
            Vector3 offSet = (Input.mousePosition - Camera.main.WorldToScreenPoint(SpriteInputdi.transform.position));
            offSet.z = 0f;
            double offsetMagnitude = System.Math.Sqrt((double)(offSet.x * offSet.x + offSet.y * offSet.y));
            //设置缩放区域的大小			
            if (offsetMagnitude > _suofangIn)
            {
                if (SpriteInputdi.transform.localScale.x < _maxScale)
                {
                    SpriteInputdi.transform.localScale += SpriteInputdi.transform.localScale * 0.05f;
                    // Keeps the handle just below the frame's bottom edge. For a height of 100 at
                    // scale 1, the handle goes to y = -51.
                    Inputsuofang.transform.localPosition = new Vector3(0, -SpriteInputdi.GetComponent<UISprite>().height * SpriteInputdi.transform.localScale.x / 2 - 1f);
                }

            }
            if (offsetMagnitude < _suofangIn)
            {
                if (SpriteInputdi.transform.localScale.x > _minScale)
                {
                    SpriteInputdi.transform.localScale -= SpriteInputdi.transform.localScale * 0.05f;
                    Inputsuofang.transform.localPosition = new Vector3(0, -SpriteInputdi.GetComponent<UISprite>().height * SpriteInputdi.transform.localScale.x / 2 - 1f);

                }
            }
            _suofangIn = offsetMagnitude;
            offSet = offSet.normalized;
            //设置变化范围提示
            SpriteInputdi.transform.up = -offSet;
            // The trigger is needed again because the release handlers read it on the next
            // release.
            if (!_movingPoint.GetComponent<UploadOnTrigger>())
            {
                _movingPoint.AddComponent<UploadOnTrigger>();
            }

            //同步相应茬点大小和方向
            _movingPoint.transform.localEulerAngles = SpriteInputdi.transform.localEulerAngles;
            _movingPoint.transform.localScale = new Vector3(SpriteInputdi.transform.localScale.x, SpriteInputdi.transform.localScale.y, 1);
            SpriteInputdijia.transform.localEulerAngles = SpriteInputdi.transform.localEulerAngles;
        }
        else
        {
            //设置缩放区的坐标点
            Vector3 offSet = (Input.mousePosition - Camera.main.WorldToScreenPoint(SpriteInputdi.transform.position));
            offSet.z = 0f;
            double offsetMagnitude = System.Math.Sqrt((double)(offSet.x * offSet.x + offSet.y * offSet.y));
            //设置缩放区域的大小			
            if (offsetMagnitude > _suofangIn)
            {
                if (SpriteInputdi.transform.localScale.x < _maxScale)
                {
                    SpriteInputdi.transform.localScale += SpriteInputdi.transform.localScale * 0.05f;
                    Inputsuofang.transform.localPosition = new Vector3(0, -SpriteInputdi.GetComponent<UISprite>().height * SpriteInputdi.transform.localScale.x / 2 - 1f);
                }

            }
            if (offsetMagnitude < _suofangIn)
            {
                if (SpriteInputdi.transform.localScale.x > _minScale)
                {
                    SpriteInputdi.transform.localScale -= SpriteInputdi.transform.localScale * 0.05f;
                    Inputsuofang.transform.localPosition = new Vector3(0, -SpriteInputdi.GetComponent<UISprite>().height * SpriteInputdi.transform.localScale.x / 2 - 1f);

                }
            }
            _suofangIn = offsetMagnitude;
            offSet = offSet.normalized;
            //设置变化范围提示
            SpriteInputdi.transform.up = -offSet;
            if (!_movingPoint.GetComponent<UploadOnTrigger>())
            {
                _movingPoint.AddComponent<UploadOnTrigger>();
            }

            //同步相应茬点大小和方向
            _movingPoint.transform.localEulerAngles = SpriteInputdi.transform.localEulerAngles;
            _movingPoint.transform.localScale = new Vector3(SpriteInputdi.transform.localScale.x, SpriteInputdi.transform.localScale.y, 1);
            SpriteInputdijia.transform.localEulerAngles = SpriteInputdi.transform.localEulerAngles;
        }


        OnInItPointNum();
        istype = true;
    }

    //电击缩放区
    private void OnPressInputsuofang(GameObject go, bool state)
    {
        if (sel_type == SELECT.ORDINARY)
        {
            if (state)
            {
                _quyuNum = 0;
                for (int i = 0; i < _disParent.transform.childCount; i++)
                {
                    if (_disParent.transform.GetChild(i).gameObject.activeSelf && _disParent.transform.GetChild(i).gameObject != _movingPoint)
                    {
                        _pixelQuyuGameobjArr[_quyuNum].SetActive(true);
                        _pixelQuyuGameobjArr[_quyuNum].GetComponent<UISprite>().width = _disParent.transform.GetChild(i).gameObject.GetComponent<UISprite>().width;
                        _pixelQuyuGameobjArr[_quyuNum].GetComponent<UISprite>().height = _disParent.transform.GetChild(i).gameObject.GetComponent<UISprite>().height;
                        _pixelQuyuGameobjArr[_quyuNum].transform.localEulerAngles = _disParent.transform.GetChild(i).gameObject.transform.localEulerAngles;
                        _pixelQuyuGameobjArr[_quyuNum].transform.localPosition = _disParent.transform.GetChild(i).gameObject.transform.localPosition;
                        _pixelQuyuGameobjArr[_quyuNum].transform.localScale = _disParent.transform.GetChild(i).gameObject.transform.localScale;
                        _quyuNum++;
                    }
                }
            }
            else
            {
                for (int i = 0; i < _pixelQuyuGameobjArr.Count; i++)
                {
                    _pixelQuyuGameobjArr[i].SetActive(false);
                }


                MovingPointBool();
            }

        }

        RotatePointBool();
        OnInItPointNum();
        istype = true;
    }

    //电击茬点的后入设置缩放按钮	
    public void RotatePointBool()
    {
        UploadOnTrigger UploadOnTrigger = _movingPoint.GetComponent<UploadOnTrigger>();
        if (UploadOnTrigger != null)
        {
            isSlide = true;
            if (UploadOnTrigger.uploadOnpoint)
            {
                _movingPoint.SetActive(false);
                UnityEngine.Object.Destroy(_movingPoint.GetComponent<UploadOnTrigger>());
            }
            else
            {
                UnityEngine.Object.Destroy(_movingPoint.GetComponent<UploadOnTrigger>());
            }
            if (numPoint > 0)
            {
                numPoint--;
                mNuLabel.text = numPoint + "";
            }
            else
            {
                numPoint = 0;
                mNuLabel.text = numPoint + "";
            }
            if (_movingPoint.activeSelf == true)
            {
                UIEventListener.Get(_movingPoint).onPress = OnPressMovingPoint;
                UIEventListener.Get(_movingPoint).onDrag = OnDragPoint;
                MovingPointSuoFnag();
            }
            else
            {
                SpriteInputdijia.SetActive(false);
                SpriteInputdi.SetActive(false);
                istype = false;
            }
        }
    }


    //普通缩放按钮
    public void MovingPointBool()
    {

        UploadOnTrigger UploadOnTrigger = _movingPoint.GetComponent<UploadOnTrigger>();
        if (UploadOnTrigger != null)
        {
            isSlide = true;
            if (!UploadOnTrigger.isSuccess())
            {
                _movingPoint.SetActive(false);
                UnityEngine.Object.Destroy(_movingPoint.GetComponent<UploadOnTrigger>());
            }
            else
            {
                UnityEngine.Object.Destroy(_movingPoint.GetComponent<UploadOnTrigger>());
            }
            if (numPoint > 0)
            {
                numPoint--;
                mNuLabel.text = numPoint + "";
            }
            else
            {
                numPoint = 0;
                mNuLabel.text = numPoint + "";
            }

            if (_movingPoint.activeSelf == true)
            {
                UIEventListener.Get(_movingPoint).onPress = OnPressMovingPoint;
                UIEventListener.Get(_movingPoint).onDrag = OnDragPoint;
                MovingPointSuoFnag();
            }
            else
            {
                SpriteInputdijia.SetActive(false);
                SpriteInputdi.SetActive(false);
                istype = false;
            }
        }
    }
    //茬点缩放按钮
    private void MovingPointSuoFnag()
    {

        if (sel_type == SELECT.ORDINARY)
        {
            SpriteInputdijia.SetActive(true);
            SpriteInputdi.SetActive(true);
            SpriteInputdi.GetComponent<UISprite>().width = _movingPoint.GetComponent<UISprite>().width;
            SpriteInputdi.GetComponent<UISprite>().height = _movingPoint.GetComponent<UISprite>().height;
            SpriteInputdi.transform.localPosition = _movingPoint.transform.localPosition;
            SpriteInputdijia.transform.localPosition = _movingPoint.transform.localPosition;
            SpriteInputdi.transform.localEulerAngles = _movingPoint.transform.localEulerAngles;
            SpriteInputdijia.transform.localEulerAngles = _movingPoint.transform.localEulerAngles;
            SpriteInputdi.transform.localScale = _movingPoint.transform.localScale;
            Inputsuofang.transform.localPosition = new Vector3(0, -SpriteInputdi.GetComponent<UISprite>().height * SpriteInputdi.transform.localScale.x / 2 - 1f);
        }
        else
        {
            SpriteInputdijia.SetActive(true);
            SpriteInputdi.SetActive(true);
            SpriteInputdi.GetComponent<UISprite>().width = _movingPoint.GetComponent<UITexture>().width;
            SpriteInputdi.GetComponent<UISprite>().height = _movingPoint.GetComponent<UITexture>().height;
            SpriteInputdi.transform.localPosition = _movingPoint.transform.localPosition;
            SpriteInputdijia.transform.localPosition = _movingPoint.transform.localPosition;
            SpriteInputdi.transform.localEulerAngles = _movingPoint.transform.localEulerAngles;
            SpriteInputdijia.transform.localEulerAngles = _movingPoint.transform.localEulerAngles;
            SpriteInputdi.transform.localScale = _movingPoint.transform.localScale;
            Inputsuofang.transform.localPosition = new Vector3(0, -SpriteInputdi.GetComponent<UISprite>().height * SpriteInputdi.transform.localScale.x / 2 - 1f);
        }
    }
    #endregion

    #region 上下拖动侧滑菜单的茬点
    //按下我的茬点按钮	
    private void OnPressPoint_UITexture(GameObject go, bool state)
    {
        #region 隐藏掉参数
        sel_type = SELECT.UPLOAD;
        #endregion
        if (state)
        {
            if (!isSlide)
            {
                isSlide = true;
                return;
            }
            isSlide = false;
            SpriteInputdijia.SetActive(false);
            SpriteInputdi.SetActive(false);
            if (int.Parse(mNuLabel.text) >= 6)
            {
                Window<MessageBoxWnd>.Instance.Show("茬点达到上限", MessageBoxWnd.StyleExt.Alpha);
                return;
            }
            for (int i = 0; i < _disParent_text.transform.childCount; i++)
            {
                if (!_disParent_text.transform.GetChild(i).gameObject.activeSelf)
                {
                    _movingPoint = _disParent_text.transform.GetChild(i).gameObject;
                    _movingPoint.SetActive(true);
                    _movingPoint.name = go.name;
                    _movingPoint.GetComponent<UITexture>().mainTexture = go.GetComponent<UITexture>().mainTexture;
                    _movingPoint.AddComponent<UploadOnTrigger>();
                    _movingPoint.transform.localEulerAngles = new Vector3(0, 0, 0);

                    // Removing the old listener leaves the slot without press handlers while it is
                    // being placed. The release checks add new ones if the point stays.
                    if (_movingPoint.GetComponent<UIEventListener>() != null)
                    {
                        UnityEngine.Object.Destroy(_movingPoint.GetComponent<UIEventListener>());
                    }
                    // Setting i past the end stops the loop after the first hidden slot is filled.
                    i = _disParent_text.transform.childCount;
                }
            }

            MovePos();
        }
        else
        {
            LetGo();
        }
    }
    ///拖动茬点		
    private void OnDragPoint(GameObject go, Vector2 delta)
    {
        if (_movingPoint == null)
            return;
        if (go.transform.parent.name=="DifferentSpriteList_text")
        {
            MovePos();
        }
        else
        {
            if (int.Parse(mNuLabel.text) < 6)
            {
                MovePos();
            }
            else
            {
                return;
            }
        }



    }

    //移动茬点
    private void MovePos()
    {
        istype = false;
        float scaleFactorTowidth = Input.mousePosition.x / Screen.width;
        float scaleFactorToHeight = (Input.mousePosition.y) / Screen.height;
        float posx = gameScreenWidth * scaleFactorTowidth - gameScreenWidth / 2;
        float posy = gameScreenHeight * scaleFactorToHeight - gameScreenHeight / 2 - 325f - 110f;
        if (_movingPoint.transform.parent.name.Equals("TopPanel"))
        {
            _movingPoint.transform.parent = _disParent_text.transform;
        }

        _movingPoint.transform.localPosition = new Vector3(posx, posy);

    }

    //按下我的上传茬点，预加载模块
    private void OnPressMovingPoint(GameObject go, bool state)
    {
        if (go.GetComponent<UISprite>() != null)
        {
            sel_type = SELECT.ORDINARY;
        }
        else
        {
            sel_type = SELECT.UPLOAD;
        }
        if (state)
        {
            SpriteInputdijia.SetActive(false);
            SpriteInputdi.SetActive(false);
            _movingPoint = go;
            _movingPoint.AddComponent<UploadOnTrigger>();
        }
        else
        {
            LetGo();
        }
    }

    //松开茬点
    public void LetGo()
    {
        if (_movingPoint == null)
            return;
        MovingPointBool();
        UploadNumber();
    }
    #endregion
    /// <summary>
    /// Recounts the points. When the count changed since the last call and the guide window exists,
    /// the guide is asked to choose its next step. With no points, the upload button is greyed out,
    /// its collider is turned off, and the labels show how many more points are needed (1 - count,
    /// so 1 at zero). With one or more points, the button is enabled and the divider line is shown.
    /// </summary>
    public void UploadNumber()
    {
        int PointNuber = OnInItPointNum();

        if (PointNuber != lastNum)
        {
            if (Window<YinDaoWnd>.Exist)
                Window<YinDaoWnd>.Instance.chooseGuide();
        }
        lastNum = PointNuber;
        if (PointNuber < 1)
        {
            if (int.Parse(mNuLabel.text) < 1)
            {
                UploadbateBtn.GetComponent<UISprite>().spriteName = "chadianbao_01";
                UploadbateBtn.GetComponent<BoxCollider>().enabled = false;
                mUPLabel.SetActive(false);
                UploadbateBtnLab.SetActive(true);
                UploadbateBtnLab.GetComponent<UILabel>().text = (1 - PointNuber) + "";
                UploadbateBtnLab1.GetComponent<UILabel>().text = UploadbateBtnLab.GetComponent<UILabel>().text;
            }

        }
        else
        {
            if (int.Parse(mNuLabel.text) >= 1)
            {
                UploadbateBtn.GetComponent<UISprite>().spriteName = "gongxijinji_05";
                UploadbateBtn.GetComponent<BoxCollider>().enabled = true;
                mUPLabel.SetActive(true);
                UploadbateBtnLab.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Clears the grid list and closes this window and the point manager before opening the point
    /// shop. The shop's open type is set to 1 after Open returns.
    /// </summary>
    private void openPoints(GameObject go)
    {
        Log4NetUitl.unityLog("打开茬点包商城界面", null);
        gridList.Clear();
        Close(true);
        Player.getPlayerSelfPointManager().Close(SelfPointEnum.UploadWnd);
        Window<PointShopWnd>.Instance.Open();
        PointShopWnd.openType = 1;
    }

    /// <summary>
    /// Sends one flower to the selected provider id for the atlas saved by the last tab click.
    /// showNowe runs as the callback to refresh the counts.
    /// </summary>
    private void OnClikeZan(GameObject go)
    {
        long id = long.Parse(mSelsctId.text);
        sbyte goodType = 1;
        sbyte giveNumber = 1;
        bool bBuy = true;
        GlobalPointShopManager.SendFlowers(id, goodType, giveNumber, atlasId, bBuy, showNowe);
    }

    /// <summary>
    /// Clears the grid list, closes this window and the point manager, and opens the upload record
    /// window.
    /// </summary>
    private void OnclockClose(GameObject go)
    {
        gridList.Clear();
        Close(true);
        Player.getPlayerSelfPointManager().Close(SelfPointEnum.UploadWnd);
        Window<UploadRecordWnd>.Instance.Open();
    }

    /// <summary>
    /// True when the "my points" grid already has a thumbnail named after this id, which is the
    /// name AddMyPoint gives it.
    /// </summary>
    internal bool isShowPoint(long pointId)
    {
        Log4NetUitl.unityLog("pointId :" + pointId, null);
        Transform goMyPoint = mPointPanel.transform.GetChild(0).transform.FindChild(pointId.ToString());
        return goMyPoint != null;
    }

    /// <summary>
    /// True when the point panel already has a grid named after this atlas id, which is the name
    /// CreateGrid gives it.
    /// </summary>
    internal bool IsShowPacket(long atlasID)
    {
        Transform goMyPoint = mPointPanel.transform.FindChild(atlasID.ToString());
        return goMyPoint != null;
    }

    /// <summary>
    /// Selects a tab from outside the window by running the same steps as a click on it.
    /// </summary>
    public void SetBtn2InitBtn(GameObject packageBtn)
    {
        SendClick(packageBtn);
    }
}
