/*
 * Shows one published point-image packet in a read-only viewer: a cover, the remaining textures in
 * a grid, the packet name, the provider name and a flower button. After opening, callers use one
 * of the two four-argument RefreshPacket overloads. These store the packet id, role id and an
 * OpenType, then hand off to the seven-argument overload, which fills the widgets. The report,
 * take-down and flower handlers all read those stored ids, which stay 0 until a refresh sets them.
 * The flower label is drawn on open and drawn again through a callback after each gift.
 */
using UnityEngine;
using System.Collections.Generic;
public class PointShowListWnd : Window<PointShowListWnd>
{
    /// <summary>
    /// Replaced in initTransform by the UITexture children collected from PointShowListUIGrid;
    /// RefreshPacket writes to them by index from 0.
    /// </summary>
    public List<UITexture> PointShowTextureList = new List<UITexture>();
    /// <summary>
    /// 封面
    /// </summary>
    UITexture PointCoverListUI;
    /// <summary>
    /// 点图名称
    /// </summary>
    UILabel PointNameLists;
    /// <summary>
    /// 提供者名字
    /// </summary>
    UILabel PointPerNameList;
    /// <summary>
    /// 关闭按钮
    /// </summary>
    GameObject PointUIShowClose;
    /// <summary>
    /// 赠送鲜花
    /// </summary>
    GameObject NextZan;
    /// <summary>
    /// 下架按钮
    /// </summary>
    GameObject DownPointBtn;
    UISprite GiveFlowerBG;
    UILabel ZanLabel;
    UISprite NextZanSpr;
    /// <summary>
    /// Set by the typed RefreshPacket overloads, then read by the report, take-down and flower
    /// handlers and by the own-packet check in the core RefreshPacket.
    /// </summary>
    private long packetId;
    private long roleId;
    /// <summary>
    /// 举报按钮
    /// </summary>
    GameObject mReportBtn;
    /// <summary>
    /// 1 after a PointBean refresh and 2 after a PointShopBean refresh; it selects the view type 10
    /// or 11 passed to OpenSeePanel.
    /// </summary>
    int OpenType;
    public override string PrefabName
    {
        get
        {
            return "UploadPoint/PointShowListWnd";
        }
    }
    /// <summary>
    /// Controls must be looked up before listeners are attached and before refreshFloweEvent writes
    /// to NextZanSpr, GiveFlowerBG and ZanLabel.
    /// </summary>
    protected override bool OnOpen()
    {
        initTransform();
        initClick();
        refreshFloweEvent();
        return base.OnOpen();
    }
    /// <summary>
    /// 初始化控件
    /// </summary>
    void initTransform()
    {
        PointShowTextureList = AbsBehaviour<PublicMethod>.Instance.Get_Obj_List<UITexture>(Control("PointShowListUIGrid"), "Point");
        mReportBtn = Control("ReportBtn");
        PointCoverListUI = Control("PointCoverListUI").GetComponent<UITexture>();
        PointNameLists = Control("PointNameLists").GetComponent<UILabel>();
        PointPerNameList = Control("PointPerNameList").GetComponent<UILabel>();
        PointUIShowClose = Control("PointUIShowClose");
        NextZan = Control("NextZan");
        ZanLabel = Control("ZanLabel").GetComponent<UILabel>();
        GiveFlowerBG = Control("GiveFlowerBG").GetComponent<UISprite>();
        DownPointBtn = Control("DownPointBtn");
        // The same object as NextZan, fetched again for its UISprite so the flower icon can be
        // swapped and rescaled.
        NextZanSpr = Control("NextZan").GetComponent<UISprite>();
    }
    /// <summary>
    /// 点击事件
    /// </summary>
    void initClick()
    {
        UIEventListener.Get(NextZan).onClick = NextZanClick;
        UIEventListener.Get(DownPointBtn).onClick = DownPointClick;
        UIEventListener.Get(PointUIShowClose).onClick = PointUIShowCloseClick;
        UIEventListener.Get(mReportBtn).onClick = ReportBtnClick;
    }
    /// <summary>
    /// 举报按钮
    /// </summary>
    /// <param name="go"></param>
    void ReportBtnClick(GameObject go)
    {
        // An existing ReportUI is closed so Open starts afresh; type, id and EnemyId are assigned
        // only after Open returns.
        if (Window<ReportUI>.Exist)
        {
            Window<ReportUI>.Instance.Close(true);
        }
        Window<ReportUI>.Instance.Open();
        Window<ReportUI>.Instance.type = 0;
        Window<ReportUI>.Instance.id = packetId;
        Window<ReportUI>.Instance.EnemyId = roleId;
    }
    /// <summary>
    /// 下架按钮点击
    /// </summary>
    /// <param name="go"></param>
    void DownPointClick(GameObject go)
    {
        bool isHave = Player.getPlayerSelfPointManager().IsHavePacket(packetId);
        // Passes true with the stored packet id and then hides the button locally, without waiting
        // for a result.
        Player.getPlayerSelfPointManager().DownPacket(true, packetId);
        DownPointBtn.SetActive(false);
    }
    /// <summary>
    /// 赠送鲜花
    /// </summary>
    /// <param name="go"></param>
    void NextZanClick(GameObject go)
    {
        // Gives to this packet's owner, with the two 1 arguments as given, and passes
        // refreshFloweEvent as the callback so the counter is redrawn afterwards.
        GlobalPointShopManager.SendFlowers(this.roleId, 1, 1,
            this.packetId, true, new System.Action(refreshFloweEvent));
    }
    /// <summary>
    /// 取刷新鲜花按钮事件
    /// </summary>
    void refreshFloweEvent()
    {
        int flowsNumber = Player.Flowers;
        int flowers4Display = flowsNumber;
        // With fewer than one flower, the label shows the Diamonds value of item 300 instead of a
        // count, the icon becomes Icon_06 at 0.8 scale, and the background appears at 1.6 scale.
        // For example, Flowers = 0 gives "X " followed by that Diamonds value.
        if (flowsNumber < 1)
        {
            flowers4Display = (int)Singleton<ItemBaseManager>.Instance.GetItem(300).Diamonds;
            NextZanSpr.spriteName = "Icon_06";
            NextZanSpr.transform.localScale = new Vector3(0.8f, 0.8f);
            GiveFlowerBG.gameObject.SetActive(true);
            GiveFlowerBG.transform.localScale = new Vector3(1.6f, 1.6f);
        }
        else
        {
            // With at least one flower, the background is hidden and the icon is scaled to 1.2.
            GiveFlowerBG.gameObject.SetActive(false);
            NextZanSpr.transform.localScale = new Vector3(1.2f, 1.2f);
        }
        ZanLabel.text = "X " + flowers4Display;
    }
    /// <summary>
    /// 关闭按钮
    /// </summary>
    /// <param name="go"></param>
    void PointUIShowCloseClick(GameObject go)
    {
        Close(true);
    }
    /// <summary>
    /// 刷新资料
    /// </summary>
    /// <param name="pointTextureDic">贴图字典</param>
    /// <param name="mainTexture">封面图</param>
    /// <param name="packetName">补丁包名字</param>
    /// <param name="holderName">提供者名字</param>
    /// <param name="isActive">是否激活下架按钮</param>
    /// <param name="sizeY">背景框</param>
    /// <param name="SelID">四爪、袜子</param>
    public void RefreshPacket(Dictionary<long, Texture2D> pointTextureDic, Texture2D mainTexture, string packetName, string holderName, bool isActive, int sizeY, long SelID)
    {
       
        // Depends on roleId having been set by the calling overload, so viewing your own packet
        // hides the report button.
        if (roleId == Player.RoleID)
        {
            mReportBtn.SetActive(false);
        }
        PointCoverListUI.mainTexture = mainTexture;
        // Non-cover textures fill the slots from index 0 in dictionary key order. Any entry equal
        // to the cover is skipped, and slots past the last one written keep their earlier texture.
        int i = 0;
        foreach (long key in pointTextureDic.Keys)
        {
            if (pointTextureDic[key] == mainTexture)
            {
                continue;
            }
            PointShowTextureList[i].mainTexture = pointTextureDic[key];
            i++;
        }
        bool ishave = Player.getPlayerSelfPointManager().IsHavePacket(packetId);
        PointNameLists.text = packetName;
        // The literal is passed to LocalizationUtil.getKey, and its result is put in front of the
        // holder name.
        string str = "提供者： ";
        str = LocalizationUtil.getKey(str);
        PointPerNameList.text = str + holderName;
        sbyte type = 0;
        // OpenType 1 maps to view type 10; any other value, including 2 from the shop overload,
        // maps to 11.
        if (OpenType == 1)
        {
            type = 10;
        }
        else {
            type = 11;
        }
        // Binding again on each refresh replaces the previous lambda, so a click on the provider
        // name opens the view for the latest SelID and type.
        UIEventListener.Get(PointPerNameList.gameObject).onClick = (go) =>
        {
            Player.getPlayerSelfPointManager().getViewManager().OpenSeePanel(SelID,type);    // 查看点图
        }; ;
        // Only the height comes from the caller; the width is fixed at 1004.
        Control("PointShowUIBG").GetComponent<UISprite>().SetDimensions(1004, sizeY);
        // The take-down button is shown only when IsHavePacket returns false for the stored packet
        // id.
        DownPointBtn.SetActive(!ishave);
        NextZan.SetActive(isActive);
    }
    /// <summary>
    /// 刷新资料
    /// 袜子
    /// </summary>
    public void RefreshPacket(PointShopTexture2D psT2, PointShopBean psBean, bool isActive, int sizeY)
    {
        // The ids must be stored before the hand-off because the core overload reads roleId and
        // packetId. Here RoleId also serves as SelID.
        this.OpenType = 2;
        packetId = psBean.AtlasId;
        roleId = psBean.RoleId;
        RefreshPacket(psT2.getPointTextureDic(), psT2.getCoverImage(), psBean.AtlasName, psBean.RoleName, isActive, sizeY, psBean.RoleId);
    }
    /// <summary>
    /// 刷新资料
    /// 四爪
    /// </summary>
    public void RefreshPacket(PointPackageTexture2D ppT2, PointBean pbBean, bool isActive, int sizeY)
    {
        // Sets OpenType 1, takes the ids from AtlasId and HolderId, and passes HolderId as SelID.
        this.OpenType = 1;
        packetId = pbBean.AtlasId;
        roleId = pbBean.HolderId;
        RefreshPacket(ppT2.getPointTextureDic(), ppT2.getPointMainTexture(), pbBean.AtlasName, pbBean.HolderName, isActive, sizeY, pbBean.HolderId);
    }
}
