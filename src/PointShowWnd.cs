/*
 * Editor window for putting together a point-image packet to upload, with a name input, a cover
 * slot and a grid of chosen point textures. Image picking and uploading go through the player's
 * self-point manager. RefreshCover and RefreshPointList are the public entry points that update
 * the cover and grid. SaveClick closes the window only when UploadPacket reports success, and
 * OnClose tells the manager that PointShowWnd has closed.
 */
using UnityEngine;
using System.Collections.Generic;

public class PointShowWnd : Window<PointShowWnd>
{
    /// <summary>
    /// 补丁贴图
    /// </summary>
    List<UITexture> PointShowUIGridList = new List<UITexture>();
    /// <summary>
    /// 关闭按钮
    /// </summary>
    GameObject PointShowUIClose;
    /// <summary>
    /// 添加按钮
    /// </summary>
    GameObject AddPointBtn;
    /// <summary>
    /// 保存按钮
    /// </summary>
    GameObject SaveBtn;
    /// <summary>
    /// 添加封面
    /// </summary>
    GameObject AddCoverBtn;
    /// <summary>
    /// 点图名称
    /// </summary>
    UIInput AddNameInput;
    /// <summary>
    /// 点图封面
    /// </summary>
    UITexture PointCoverUI;
    public override string PrefabName
    {
        get
        {
            return "UploadPoint/PointShowWnd";
        }
    }
    protected override bool OnOpen()
    {
        init();
        initClick();
        return base.OnOpen();
    }
    void init()
    {
        PointShowUIClose = Control("PointShowUIClose");
        AddPointBtn = Control("AddPointBtn");
        SaveBtn = Control("SaveBtn");
        AddCoverBtn = Control("AddCoverBtn");
        AddNameInput = Control("AddNameInput").GetComponent<UIInput>();
        PointCoverUI = Control("PointCoverUI").GetComponent<UITexture>();
        PointShowUIGridList = AbsBehaviour<PublicMethod>.Instance.Get_Obj_List<UITexture>(Control("PointShowUIGrid"), "Point");
        // Cleared on every open, so SaveClick treats the packet as having no cover until
        // RefreshCover supplies one.
        PointCoverUI.mainTexture = null;
    }
    void initClick()
    {
        UIEventListener.Get(PointShowUIClose).onClick = PointShowUICloseClick;
        UIEventListener.Get(AddPointBtn).onClick = AddPointClick;
        UIEventListener.Get(SaveBtn).onClick = SaveClick;
        UIEventListener.Get(AddCoverBtn).onClick = AddCoverClick;
    }
    /// <summary>
    /// 添加封面按钮
    /// </summary>
    /// <param name="go"></param>
    void AddCoverClick(GameObject go)
    {
        // Starts image selection through the manager with the given arguments; nothing in this
        // window changes here.
        Player.getPlayerSelfPointManager().SelectImage("TakePhoto","takeSave 1",2);
    }
    /// <summary>
    /// 保存按钮
    /// </summary>
    /// <param name="go"></param>
    void SaveClick(GameObject go)
    {
        string packetName = AddNameInput.value;
        // A cover counts as present only when the texture is non-null, which is why init resets
        // it.
        bool isHaveCover = PointCoverUI.mainTexture != null;
        bool isSuccess = Player.getPlayerSelfPointManager().UploadPacket(packetName, isHaveCover);
        if (isSuccess)
        {
            Close(true);
        }
    }
    /// <summary>
    /// 添加补丁按钮
    /// </summary>
    /// <param name="go"></param>
    void AddPointClick(GameObject go)
    {
        // The manager is put in ADD mode first. Any open ShowPointWnd is then closed so that Open
        // runs OnOpen again and rebuilds its controls.
        Player.getPlayerSelfPointManager().OpenShowPointWnd(SEL.ADD);
        if (Window<ShowPointWnd>.Exist)
        {
            Window<ShowPointWnd>.Instance.Close(true);
        }
        Window<ShowPointWnd>.Instance.Open();
    }
    /// <summary>
    /// 添加补丁关闭按钮
    /// </summary>
    /// <param name="go"></param>
    void PointShowUICloseClick(GameObject go)
    {
        Close(true);
    }
    /// <summary>
    /// 替换补丁
    /// </summary>
    /// <param name="t2"></param>
    public void RefreshCover(Texture2D t2)
    {
        PointCoverUI.mainTexture = t2;
    }
    /// <summary>
    /// 刷新补丁列表
    /// </summary>
    /// <param name="pointTextureList"></param>
    public void RefreshPointList(List<Texture2D> pointTextureList)
    {
        // Every slot is cleared first so a shorter list leaves no stale textures. The second loop
        // indexes the grid by list position, so the list needs no more entries than the grid has
        // slots.
        for (int i = 0; i < PointShowUIGridList.Count; i++)
        {
            PointShowUIGridList[i].mainTexture = null;
        }
        for (int i = 0; i < pointTextureList.Count; i++)
        {
            PointShowUIGridList[i].mainTexture = pointTextureList[i];
        }
    }
    /// <summary>
    /// Runs for both SaveClick and the close button, so the manager is told in both cases.
    /// </summary>
    protected override bool OnClose()
    {
        Player.getPlayerSelfPointManager().Close(SelfPointEnum.PointShowWnd);
        return base.OnClose();
    }

}
