/*
 * Drives the upload-point window. On open it loads two item prefabs from Resources, finds its
 * named child controls, wires their click handlers and tells the player's self-point manager the
 * window is open; OnClose reports the close. Two grids receive content from outside: AddPoint2View
 * fills PointListGrid with point textures, and AddPointPacket2View adds packet entries to
 * StubbleGrid. Each entry's GameObject name is its id as a decimal string, and
 * RefreshConverTexture, DeletePointCallBack, isShowPoint, IsShowPacket and the packet click
 * handlers find or parse entries by that name. InitTransform must run before any of them because
 * they use the fields it sets.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UploadPointWnd : Window<UploadPointWnd>
{

    private GameObject CloseBtn;     
    private GameObject MakeBtn; 
    private GameObject DownBtn;
    private GameObject ChooseBtn;
    private GameObject RemoveBtn;
    private GameObject ChooseUI;
    private GameObject AddBtn;
    private GameObject AddsBtn;
    private GameObject CloseThisBtn;

    private GameObject PointTexture_1;
    private UIGrid PointListGrid;

    /// <summary>
    /// Public, but InitTransform reassigns it from Resources, so any value set in the inspector is
    /// replaced on each open.
    /// </summary>
    public GameObject PointItem;
    private UIGrid StubbleGrid;

    private UILabel mWriteMessageLabel_T;
    public override string PrefabName
    {
        get
        {
            return "UploadPoint/UploadPointWnd";
        }
    }

    protected override bool OnOpen()
    {
        // InitTransform runs before initClick because the handlers are attached to the GameObjects
        // it looks up.
        InitTransform();
        initClick();
        Player.getPlayerSelfPointManager().open(SelfPointEnum.UploadPointWnd);
        return base.OnOpen();
    }


    protected override bool OnClose()
    {
        Player.getPlayerSelfPointManager().Close(SelfPointEnum.UploadPointWnd);
        return base.OnClose();
    }

    private void InitTransform()
    {
        // The as cast leaves the field null if the asset is missing or is not a GameObject.
        PointItem = (Resources.Load("PointItem") as GameObject);
        PointTexture_1 = (Resources.Load("PointTexture_1") as GameObject);

        ChooseUI = Control("ChooseUI");
        AddBtn = Control("AddBtn");
        AddsBtn = Control("AddsBtn");
        CloseThisBtn = Control("CloseThisBtn");

        ChooseBtn = Control("ChooseBtn");
        CloseBtn = Control("CloseBtn");
        MakeBtn = Control("MakeBtn");
        DownBtn = Control("DownBtn");
        RemoveBtn = Control("RemoveBtn");

        // StubbleGrid holds packet entries and PointListGrid holds single points; the by-id
        // lookups below search only these grids' direct children.
        StubbleGrid = Control("StubbleGrid").GetComponent<UIGrid>();
        PointListGrid = Control("PointListGrid").GetComponent<UIGrid>();
        mWriteMessageLabel_T = Control("WriteMessageLabel_T").GetComponent<UILabel>();
        SetBtnLabl();

    }

    private void SetBtnLabl()
    {
        string dataDescriptStr = "裁切上传：裁切照片并保存为160X160的茬点图片\n\n原图上传：直接上传JPG或PNG格式的图片为茬点，图片大小需要小于400X400\n";
        dataDescriptStr = LocalizationUtil.getString(dataDescriptStr);
        mWriteMessageLabel_T.text = dataDescriptStr;
    }

    private void initClick()
    {
        // ChooseBtn and CloseThisBtn only toggle ChooseUI; AddBtn and AddsBtn start an image
        // selection and then hide it.
        UIEventListener.Get(AddBtn).onClick = AddBtnClick;
        UIEventListener.Get(AddsBtn).onClick = AddsBtnClick;
        UIEventListener.Get(CloseThisBtn).onClick = HideChoosUI;
        UIEventListener.Get(ChooseBtn).onClick = ShowChooseUI;
        UIEventListener.Get(CloseBtn).onClick = CloseClick;
        UIEventListener.Get(MakeBtn).onClick = MakeClick;
        UIEventListener.Get(DownBtn).onClick = DownClick;
        UIEventListener.Get(RemoveBtn).onClick = RemoveClick;
    }

    private void RemoveClick(GameObject go)
    {
        // The manager is given the mode before ShowPointWnd opens, and an existing instance is
        // closed first so that Open is called even when the window is already up.
        Player.getPlayerSelfPointManager().OpenShowPointWnd(SEL.DEL);
        if (Window<ShowPointWnd>.Exist) { Window<ShowPointWnd>.Instance.Close(); }
        Window<ShowPointWnd>.Instance.Open();
    }
    private void MakeClick(GameObject go)
    {
        if (Window<PointShowWnd>.Exist) { Window<PointShowWnd>.Instance.Close(); }
        Window<PointShowWnd>.Instance.Open();
    }
    private void DownClick(GameObject go)
    {
        if(Window<PointShopWnd>.Exist) {  Window<PointShopWnd>.Instance.Close() ;  }
        // openType is a static value set before Open so the shop window can read it while opening;
        // this window then closes itself.
        PointShopWnd.openType  = 2;
        Window<PointShopWnd>.Instance.Open();
        this.Close();
    }

    private void CloseClick(GameObject go)
    {
        // Returns to the upload record window, using Show when an instance exists and Open
        // otherwise, then closes this one.
        if (Window<UploadRecordWnd>.Exist)
        {
            Window<UploadRecordWnd>.Instance.Show();
        }
        else
        {
            Window<UploadRecordWnd>.Instance.Open();
        }
        Close();

    }

    private void ShowChooseUI(GameObject go)
    {
        ChooseUI.SetActive(true);
    }
    private void HideChoosUI(GameObject go)
    {
        ChooseUI.SetActive(false);
    }
    private void AddBtnClick(GameObject go)
    {
        //裁切上传 takeSave 3
        Player.getPlayerSelfPointManager().SelectImage("TakePhotos", "takeSave 3", 1);
        ChooseUI.SetActive(false);
    }
    private void AddsBtnClick(GameObject go)
    {
        //原图上传
        Player.getPlayerSelfPointManager().SelectImage("TakePhoto", "takeSave 1", 1);
        ChooseUI.SetActive(false);
    }

    public void AddPoint2View(Dictionary<long,Texture2D> dataDic)
    {
        // Each key becomes one entry named by its id: key 1005 produces a child named "1005" whose
        // ID label reads 1005 and whose texture is dataDic[1005]. Existing children are not
        // checked, so adding the same id twice gives two entries with that name.
        foreach(var data in dataDic.Keys)
        {
            string id = data.ToString();
            GameObject go = GameObject.Instantiate(PointTexture_1);
            go.name = id;
            U.setInitPostion(go.transform, PointListGrid.transform);
            UITexture covertTexture = go.GetComponent<UITexture>();
            covertTexture.mainTexture= dataDic[data];
            go.transform.FindChild("ID").GetComponent<UILabel>().text = id;
            UISprite typeSpr = go.transform.FindChild("TypeSprite").GetComponent<UISprite>();
            // The sprite name is replaced with the result of GetLocalizationIMG on the prefab's
            // current sprite name.
            typeSpr.spriteName = LocalizationUtil.GetLocalizationIMG(28, typeSpr.spriteName);
        }

        // The grid is enabled and repositioned once, after every entry has been added, so they are
        // laid out together.
        PointListGrid.enabled = true;
        PointListGrid.Reposition();
    }
    public void AddPointPacket2View(PointBean pointBean,bool isTop)
    {
        GameObject go = GameObject.Instantiate(PointItem);

        // PointPacketViewUtil computes the vertical position from isTop and the grid; only the
        // returned Y is applied, and X is set to 0.
        float topY = PointPacketViewUtil.setPointToTop(go.transform,StubbleGrid,isTop);
        go.transform.localPosition = new Vector3(0, topY);

        long atlasID = pointBean.AtlasId;
        // RefreshConverTexture finds the entry under StubbleGrid by this name, so it only finds it
        // if the entry is already a child there.
        go.name = atlasID.ToString();
        Texture2D texture = Player.getPlayerSelfPointManager().getViewManager().getPacketTexture(pointBean.AtlasId);
        // A null texture leaves the cover showing a downloading message on click; calling
        // RefreshConverTexture again later with the loaded texture switches the click to LookInfo.
        RefreshConverTexture(pointBean.AtlasId, texture);
        go.transform.FindChild("StubbleItemLabel").GetComponent<UILabel>().text = pointBean.AtlasName;

        UILabel holdName = go.transform.FindChild("SelectName").GetComponent<UILabel>();
        holdName.text = pointBean.HolderName;
        // The lambda captures pointBean, so clicking the holder name opens the panel for this
        // entry's HolderId.
        UIEventListener.Get(holdName.gameObject).onClick = (GameObject holderGo) => Player.getPlayerSelfPointManager().getViewManager().OpenSeePanel(pointBean.HolderId, 8);

        go.transform.FindChild("PraiseNumber").GetComponent<UILabel>().text = pointBean.FlowerNum.ToString();
        // Relayout and scroll reset happen after the entry is filled, so the new item is included.
        StubbleGrid.GetComponent<UIGrid>().Reposition();
        Control("StubblePanel").GetComponent<UIScrollView>().ResetPosition();

    }


    /// <summary>
    /// Does nothing when no child of StubbleGrid carries the id as its name. Otherwise it sets the
    /// cover and rebinds the clicks, replacing earlier handlers because onClick is assigned rather
    /// than added to.
    /// </summary>
    internal void RefreshConverTexture(long atlasID, Texture2D texture2D)
    {
        Transform packetT = StubbleGrid.transform.FindChild(atlasID.ToString());
        if (packetT != null)
        {
            packetT.transform.FindChild("CoverTexture").GetComponent<UITexture>().mainTexture = texture2D;
            bool isTexture2DNull = texture2D == null;
            SetPointPacketClick(packetT.gameObject, isTexture2DNull);
        }
    }

    /// <summary>
    /// 设置按钮监控
    /// </summary>
    private void SetPointPacketClick(GameObject packet,bool isNull)
    {
        GameObject downThisBtn = packet.transform.FindChild("DownThisBtn").gameObject;
        if(downThisBtn!=null)
        UIEventListener.Get(downThisBtn).onClick = RemovePackageClick;
        
        GameObject converT = packet.transform.FindChild("CoverTexture").gameObject;
        if (converT != null)
        {
            // While the texture is null, clicking the cover only shows a downloading message; once
            // a texture is set, the click opens LookInfo.
            if (isNull) UIEventListener.Get(converT).onClick = (GameObject converT2) => Window<MessageBoxWnd>.Instance.Show("当前茬点包正在下载！");
            else UIEventListener.Get(converT).onClick = LookInfo;
        }
    }

    private void RemovePackageClick(GameObject go)
    {
        // The button's parent name is parsed as the packet id, so the button must be a direct
        // child of an entry named by AddPointPacket2View; a non-numeric name makes Int64.Parse
        // throw.
        long pointPacketId = Int64.Parse(go.transform.parent.name);
        Player.getPlayerSelfPointManager().DeletePackage(pointPacketId);
    }

    /// <summary>
    /// type picks the grid: 1 uses PointListGrid and looks for packageId + 1 (41 removes the child
    /// named "42"), 2 or 4 use StubbleGrid with the id unchanged, and any other type returns
    /// without change. Only the first child with a matching name is destroyed, and nothing happens
    /// when the grid is empty.
    /// </summary>
    public void DeletePointCallBack(long packageId, byte type)
    {
        UIGrid grid = null;
        if (type == 1)
        {
            grid = PointListGrid;
            packageId += 1;
        }
        else if (type == 2|| type==4)
        {
            grid = StubbleGrid;
        }

        if (grid == null) return;

        List<Transform> childList = null;
        childList = grid.GetChildList();

        string key = packageId.ToString();
        if (childList == null || childList.Count < 1)
        {
            return;
        }

        foreach (Transform transform in childList)
        {
            if (transform.name == key)
            {
                GameObject.Destroy(transform.gameObject);
                break;
            }
        }

        grid.enabled = true;
        grid.Reposition();
    }
    private void LookInfo(GameObject go)
    {
        // Like RemovePackageClick, relies on the clicked object's parent name being the atlas id;
        // the manager receives the id before the list window is reopened.
        long atlasID = Int64.Parse(go.transform.parent.name);
        Player.getPlayerSelfPointManager().OpenPointShowListWnd(atlasID, 2);
        if (Window<PointShowListWnd>.Exist) { Window<PointShowListWnd>.Instance.Close(); }
        Window<PointShowListWnd>.Instance.Open();
        Player.getPlayerSelfPointManager().open(SelfPointEnum.PointShowListWnd);
    }


    /// <summary>
    /// True when PointListGrid has a direct child named by the id, that is, AddPoint2View added it
    /// and it has not been deleted.
    /// </summary>
    internal bool isShowPoint(long pointId)
    {
        Transform temp = PointListGrid.transform.FindChild(pointId.ToString());
        return temp != null ? true : false;
    }
    internal bool IsShowPacket(long atlasID)
    {
        Transform temp = StubbleGrid.transform.FindChild(atlasID.ToString());
        return temp != null ? true : false;
    }
}
