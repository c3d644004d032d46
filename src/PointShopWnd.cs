/*
 * Shows the shop of point packets in three tabs (official, player, newest) over a recycled grid
 * driven by UIWrapContent. A tab click restores the old tab's look, highlights the new one, hides
 * all items and asks GlobalPointShopManager to open that tab. Refresh sizes the wrap range to a
 * list count and hooks OnUpdateItem, which forwards recycled slot indices to the manager;
 * RefreshData fills a slot by its grid index. Each item's name holds its atlas ID, which the cover
 * and download handlers parse. The static openType chooses which upload window the close button
 * returns to.
 */
using UnityEngine;

public class PointShopWnd : Window<PointShopWnd>
{


    /// <summary>
    /// 关闭按钮
    /// </summary>
    GameObject BtnClose;
    /// <summary>
    /// 官方按钮
    /// </summary>
    GameObject OfficialBtn;
    /// <summary>
    /// 玩家按钮
    /// </summary>
    GameObject PlayerBtn;
    /// <summary>
    /// 最新按钮
    /// </summary>
    GameObject NewestBtn;
    /// <summary>
    /// 设置面板的按钮
    /// </summary>
    GameObject SettingBtn;

    UIPanel StubbleLibraryPanel;

    UIGrid StubbleLibraryGrid1;
    UIWrapContent StubbleLibraryGrid1Wrap;


    GameObject lastClickBtn;
    bool isFirst = false;


    public Color BtnBlueColor = new Color(0.0627451f, 0.3254902f, 0.6627451f, 1f);
    public Color BtnHuiColor = new Color(1.172549f, 1f, 1f, 1f);
    /// <summary>
    /// 获取和设置面板名称
    /// </summary>
    public override string PrefabName
    {
        get
        {
            return "StubbleLibrary/PointShopWnd";
        }
    }


    /// <summary>
    /// 初始化界面
    /// </summary>
    protected override bool OnOpen()
    {
        InitTransform();
        InitClick();

        // Opening selects the official tab through the same path a click takes, so that tab's data
        // is requested.
        OfficialEvent(OfficialBtn);
        return base.OnOpen();
    }
    private void InitTransform()
    {

        BtnClose = Control("BtnClose");
        OfficialBtn = Control("OfficialBtn");
        PlayerBtn = Control("PlayerBtn");
        NewestBtn = Control("NewestBtn");
        SettingBtn = Control("SettingBtn");


        StubbleLibraryPanel = Control("StubbleLibraryPanel").GetComponent<UIPanel>();
        StubbleLibraryGrid1 = Control("StubbleLibraryGrid1").GetComponent<UIGrid>();
        StubbleLibraryGrid1Wrap = Control("StubbleLibraryGrid1").GetComponent<UIWrapContent>();
    }

    private void InitClick()
    {
        UIEventListener.Get(BtnClose).onClick = CloseEvent;
        UIEventListener.Get(OfficialBtn).onClick = OfficialEvent;
        UIEventListener.Get(PlayerBtn).onClick = PlayerEvent;
        UIEventListener.Get(NewestBtn).onClick = NewestEvent;
        UIEventListener.Get(SettingBtn).onClick = OpenSetting;

        // Until Refresh supplies a list, no item callback is attached and maxIndex stays 0.
        StubbleLibraryGrid1Wrap.onInitializeItem = null;
        StubbleLibraryGrid1Wrap.maxIndex = 0;
    }

    /// <summary>
    /// 官方按钮被点击
    /// </summary>
    /// <param name="officialBtn"></param>
    private void OfficialEvent(GameObject officialBtn)
    {
        if (CloseTabEvent(officialBtn))
        {
            GlobalPointShopManager.open(SELTAB.GuanFang);
        }
    }
    /// <summary>
    /// 玩家按钮被点击
    /// </summary>
    /// <param name="playerBtn"></param>
    private void PlayerEvent(GameObject playerBtn)
    {
        if (CloseTabEvent(playerBtn))
        {
            GlobalPointShopManager.open(SELTAB.Player);
        }
    }
    /// <summary>
    /// 最新按钮被点击
    /// </summary>
    /// <param name="newestBtn"></param>
    private void NewestEvent(GameObject newestBtn)
    {
        if (CloseTabEvent(newestBtn))
        {
            GlobalPointShopManager.open(SELTAB.XinXian);
        }
    }

    /// <summary>
    /// 按钮被点击,保证只有一个按钮被激活
    /// </summary>
    /// <param name="clickBtn">点击的按钮</param>
    /// <returns></returns>
    private bool CloseTabEvent(GameObject clickBtn)
    {
        // Clicking the tab that is already selected returns false, so its data is not requested
        // again.
        if (lastClickBtn != null)
        {
            if (lastClickBtn == clickBtn)
            {
                return false;
            }

            // The previously selected tab goes back to the unselected sprite, blue text and no
            // shadow.
            lastClickBtn.GetComponent<UISprite>().spriteName = "haoyou_04";
            lastClickBtn.GetComponentInChildren<UILabel>().color = BtnBlueColor;
            lastClickBtn.GetComponentInChildren<UILabel>().effectStyle = UILabel.Effect.None;

        }

        clickBtn.GetComponent<UISprite>().spriteName = "haoyou_03";
        clickBtn.GetComponentInChildren<UILabel>().color = Color.white;
        clickBtn.GetComponentInChildren<UILabel>().effectStyle = UILabel.Effect.Shadow;
        lastClickBtn = clickBtn;
        // Every grid item is hidden and the wrap callback detached; Refresh shows the right number
        // again and reattaches OnUpdateItem.
        foreach (Transform item in StubbleLibraryGrid1.transform)
        {
            item.gameObject.SetActive(false);
        }
        isFirst = true;
        StubbleLibraryGrid1Wrap.onInitializeItem = null;
        return true;
    }

    private void OnUpdateItem(GameObject go, int index, int realIndex)
    {
        GlobalPointShopManager.OnUpdateItem(index, realIndex);
    }


    public void Refresh(int listCount)
    {

        // The panel position, clip offset and scroll view are reset, and the grid is repositioned,
        // before item visibility and the wrap range are set.
        StubbleLibraryPanel.transform.localPosition = Vector3.zero;
        StubbleLibraryPanel.clipOffset = new Vector2(0,-8);
        StubbleLibraryPanel.GetComponent<UIScrollView>().ResetPosition();

        StubbleLibraryGrid1.enabled = true;
        StubbleLibraryGrid1.Reposition();

        StubbleLibraryGrid1Wrap.SortBasedOnScrollMovement();

        isFirst = false;

        int i = 0;
        // Only the first listCount children stay active. For example, with 3 items and 10
        // children, children 3 to 9 are hidden.
        foreach (var item in StubbleLibraryGrid1.transform)
        {
            (item as Transform).gameObject.SetActive(i < listCount);
            i++;
        }
        // Wrapping is turned on only above 8 items. With maxIndex fixed at 0 in InitClick, a
        // minIndex of 1 - listCount gives exactly listCount indices; for 20 items that is -19 to
        // 0.
        StubbleLibraryGrid1Wrap.enabled = listCount > 8;
        StubbleLibraryGrid1Wrap.minIndex = -listCount + 1;

        StubbleLibraryGrid1Wrap.onInitializeItem = OnUpdateItem;
    }
    /// <summary>
    /// 打开设置
    /// </summary>
    /// <param name="go"></param>
    private void OpenSetting(GameObject go)
    {
        // Any existing EditPointPacketWnd is closed and opened again before the shop closes.
        if (Window<EditPointPacketWnd>.Exist)
        {
            Window<EditPointPacketWnd>.Instance.Close(true);
        }

        Window<EditPointPacketWnd>.Instance.Open();
        Close(true);
    }
    /// <summary>
    /// 关闭界面关闭界面
    /// </summary>
    /// <param name="closeBtn"></param>
    private void CloseEvent(GameObject closeBtn)
    {
        Close(true);
        // openType 2 reopens UploadPointWnd if it isn't open. openType 1 opens UploadWnd, or
        // re-shows it if it exists. Any other value only closes the shop.
        if (openType == 2)
        {
            if (!Window<UploadPointWnd>.Exist)
            {
                Window<UploadPointWnd>.Instance.Open();
            }
        }
        else if (openType == 1)
        {
            if (!Window<UploadWnd>.Exist)
            {
                Window<UploadWnd>.Instance.Open();
            }
            else
            {
                Window<UploadWnd>.Instance.Show();
            }
        }
    }
    /// <summary>
    /// 刷新数据
    /// </summary>
    /// <param name="pointShopBean"></param>
    public void RefreshData(PointShopBean pointShopBean, int index)
    {
        // index is the grid child index of a recycled slot, not a position in the bean list.
        GameObject packetObject = StubbleLibraryGrid1.GetChild(index).gameObject;
        SetBeanData(packetObject, pointShopBean);
    }

    /// <summary>
    ///  把bean数据展示的view上（当前显示在屏幕中的显示）
    /// </summary>
    /// <param name="packetObject"></param>
    /// <param name="pointShopBean"></param>
    private void SetBeanData(GameObject packetObject, PointShopBean pointShopBean)
    {
        packetObject.SetActive(true);

        // The atlas ID becomes the slot's name, which RefreshCoverTexture, RefreshDownPoint and
        // the button handlers rely on.
        packetObject.name = pointShopBean.AtlasId.ToString();
        packetObject.transform.FindChild("CoverTexture").GetComponent<UITexture>().mainTexture
            = GlobalPointShopManager.getViewManager().getPacketTexture(pointShopBean.AtlasId);
        GameObject selectName = packetObject.transform.FindChild("SelectName").gameObject;
        UILabel selectNameLB = selectName.GetComponent<UILabel>();
        selectNameLB.text = pointShopBean.RoleName;

        UIEventListener.Get(selectNameLB.gameObject).onClick = delegate(GameObject go)
        {
            Player.getPlayerSelfPointManager().getViewManager().OpenSeePanel(pointShopBean.RoleId,9);
        };

        packetObject.transform.FindChild("PraiseNumber").GetComponent<UILabel>().text = pointShopBean.FlowerNum.ToString();
        packetObject.transform.FindChild("StubbleItemLabel").GetComponent<UILabel>().text = pointShopBean.AtlasName;
        // Whether the player already holds this packet decides the download button's state.
        bool isDown = Player.getPlayerSelfPointManager().IsHavePacket(pointShopBean.AtlasId);
        SetBtnData(packetObject.transform, isDown);
        int listCount = GlobalPointShopManager.getViewManager().getBeanList().Count;
        // If the slot's world y is above 0.55, Refresh runs again with the full list count, which
        // resets the scroll position.
        if (packetObject.transform.position.y > 0.55f)
        {
            Refresh(listCount);
        }

    }
    /// <summary>
    /// 点击下载这个茬点，向服务器发送信息
    /// </summary>
    /// <param name="downThisBtn"></param>
    private void DownThisPacket(GameObject downThisBtn)
    {
        //向服务器发送下载这个茬点
        long packetId = long.Parse((downThisBtn.transform.parent.name));
        // The parsed ID comes from the item's name set in SetBeanData. The button stays clickable
        // until SetBtnData is run with isDown true for this item.
        Player.getPlayerSelfPointManager().DownPacket(true, packetId);
    }

    /// <summary>
    /// 查看茬点的详细信息
    /// </summary>
    /// <param name="go"></param>
    private void LookInfoEvent(GameObject go)
    {
        // Any existing details window is closed before it opens again, and then the manager gets
        // the packet ID parsed from the item's name.
        if (Window<PointShowListWnd>.Exist)
        {
            Window<PointShowListWnd>.Instance.Close(true);
        }
        Window<PointShowListWnd>.Instance.Open();

        long packetId = long.Parse((go.transform.parent.name));
        GlobalPointShopManager.OpenPointShowListWnd(packetId);
    }
    /// <summary>
    /// 刷新视图的覆盖图
    /// </summary>
    /// <param name="packetId"></param>
    /// <param name="converTexture"></param>
    public void RefreshCoverTexture(long packetId, Texture2D converTexture)
    {
        // A packet with no item under this name is ignored, for example when the slot has since
        // been refilled with another packet.
        Transform child = StubbleLibraryGrid1.transform.FindChild(packetId.ToString());
        if (child != null)
        {
            child.FindChild("CoverTexture").GetComponent<UITexture>().mainTexture = converTexture;
        }
    }

    protected override bool OnClose()
    {
        // Closing the shop clears the view manager's cached packet textures.
        GlobalPointShopManager.getViewManager().clearPointTextureDic();
        return base.OnClose();
    }
    /// <summary>
    /// 刷新下载按钮和已下载按钮的状态
    /// </summary>
    /// <param name="isDown"></param>
    public void RefreshDownPoint(bool isDown, long downPacketId)
    {
        Transform child = StubbleLibraryGrid1.transform.FindChild(downPacketId.ToString());
        if (child != null)
        {
            SetBtnData(child, isDown);
        }
    }

    /// <summary>
    /// 把下载按钮数据赋值到游戏视图中
    /// </summary>
    /// <param name="packetView"></param>
    /// <param name="isDown">是否下载过了</param>
    private void SetBtnData(Transform packetView, bool isDown)
    {
        GameObject downThisBtn = packetView.transform.FindChild("DownThisBtn").gameObject;
        UILabel downLabel = downThisBtn.transform.FindChild("DownThisBtnLabel").GetComponent<UILabel>();
        // Not downloaded: the button is clickable, white, with a blue "下载" (download) label.
        // Downloaded: the click is removed, the button is grey and the label reads "已下载"
        // (downloaded). Letter spacing changes only when Global.localizationType is not 2.
        if (!isDown)
        {
            UIEventListener.Get(downThisBtn).onClick = DownThisPacket;
            downThisBtn.GetComponent<UISprite>().color = Color.white;
            if (downLabel != null)
            {
                downLabel.color = BtnBlueColor;
                downLabel.text = "下载";
                if (Global.localizationType != 2) {
                    downLabel.spacingX = 30;
                }
            }
        }
        else
        {

            UIEventListener.Get(downThisBtn).onClick = null;
            downThisBtn.GetComponent<UISprite>().color = new Color(0.64f, 0.5647059f, 0.5647059f, 1f);
            if (downLabel != null)
            {
                downLabel.color = BtnHuiColor;
                downLabel.text = "已下载";
                if (Global.localizationType != 2) {
                    downLabel.spacingX = 5;
                }
            }
        }

        GameObject coverTexture = packetView.transform.FindChild("CoverTexture").gameObject;
        // The cover opens the packet details whether or not the packet is downloaded.
        UIEventListener.Get(coverTexture).onClick = LookInfoEvent;
    }

    /// <summary>
    /// Read by CloseEvent; because the field is static, its value stays the same when the shop is
    /// closed and reopened.
    /// </summary>
    public static int openType=0;
}
