/*
 * Shows the player's own point packets as items in a scrollable grid, where each item can open the
 * packet's details or remove the packet. AddPointPacket2View clones the "PointItem" resource and
 * names each item by its atlas ID. That name is the key for every later step: IsShow,
 * RefreshConverTexture and DeletePointCallBack find items by it, and the click handlers parse the
 * parent's name back into a long. Whether a cover texture exists decides what a cover click does,
 * so RefreshConverTexture runs again when a texture arrives. Closing the window reopens
 * PointShopWnd.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 编辑茬点包的面板
/// </summary>
public class EditPointPacketWnd : Window<EditPointPacketWnd>
{
    GameObject PointItem;
    GameObject SettingClose;
    UIPanel SettingPanel;
    UIGrid SettingGrid;
    static UIEventListener.VoidDelegate jd;
    public override string PrefabName
    {
        get
        {
            return "StubbleLibrary/EditPointPacketWnd";
        }
    }

    protected override bool OnOpen()
    {
        // Controls are looked up on every open, before the manager is told this window is open, so
        // grid lookups from later callbacks find SettingGrid set.
        initTransform();
        Player.getPlayerSelfPointManager().open(SelfPointEnum.EditPointPacketWnd);
        return base.OnOpen();
    }
    private void initTransform()
    {
        PointItem = Resources.Load<GameObject>("PointItem");
        SettingPanel = Control("SettingPanel").GetComponent<UIPanel>();
        SettingClose = Control("SettingClose");
        SettingGrid = Control("SettingGrid").GetComponent<UIGrid>();
        UIEventListener.Get(SettingClose).onClick = CloseEvent;
    }

    /// <summary>
    /// isNull means the item has no cover texture yet; its cover click then only shows a "packet is
    /// downloading" message, otherwise it opens the packet's details. The remove button is wired in
    /// both cases.
    /// </summary>
    private void SetPointPacketClick(GameObject obj, bool isNull)
    {
        GameObject downThis = obj.transform.FindChild("DownThisBtn").gameObject;

        if (downThis != null)
        {
            UIEventListener.Get(downThis).onClick = RemovePackageClick;
        }


        GameObject coverTexture = obj.transform.FindChild("CoverTexture").gameObject;
        if (coverTexture != null)
        {
            if (isNull)
            {
                UIEventListener.Get(coverTexture).onClick = delegate(GameObject converT2)
                {
                    Window<MessageBoxWnd>.Instance.Show("当前茬点包正在下载！", MessageBoxWnd.StyleExt.Alpha);
                };
            }
            else
            {
                UIEventListener.Get(coverTexture).onClick = LookInfo;
            }
        }




    }

    private void RemovePackageClick(GameObject go)
    {
        // The item's name is its atlas ID, set in AddPointPacket2View, so the button's parent name
        // parses to the package to delete; the row itself is destroyed in DeletePointCallBack.
        long packageID = long.Parse(go.transform.parent.name);
        Player.getPlayerSelfPointManager().DeletePackage(packageID);

    }
    private void LookInfo(GameObject go)
    {
        long packageID = long.Parse(go.transform.parent.name);
        Player.getPlayerSelfPointManager().OpenPointShowListWnd(packageID, 2);
        // Any existing details window is closed first, so Open starts it again for this package.
        if (Window<PointShowListWnd>.Exist)
        {
            Window<PointShowListWnd>.Instance.Close(true);
        }
        Window<PointShowListWnd>.Instance.Open();
        Player.getPlayerSelfPointManager().open(SelfPointEnum.PointShowListWnd);
    }

    public bool IsShow(long atlasID)
    {
        Transform child = SettingGrid.transform.FindChild(atlasID.ToString());
        return child != null;
    }


    /// <summary>
    /// Destroys at most the first child whose name equals the package ID, then re-enables and
    /// repositions the grid to close the gap. An empty grid returns before repositioning. The type
    /// argument is not read here.
    /// </summary>
    internal void DeletePointCallBack(long packageID, byte type)
    {
        List<Transform> transformList = null;
        transformList = SettingGrid.GetChildList();

        string name = packageID.ToString();
        if (transformList == null || transformList.Count < 1)
        {
            return;
        }
        foreach (var item in transformList)
        {
            if (item.name == name)
            {
                DestroyObject(item.gameObject);
                break;
            }
        }
        SettingGrid.enabled = true;
        SettingGrid.Reposition();
    }


    private void CloseEvent(GameObject go)
    {

        Window<PointShopWnd>.Instance.Open();
        Close(true);

    }

    public void AddPointPacket2View(PointBean pointBean,bool isTop)
    {
        GameObject obj = Instantiate(PointItem) as GameObject;
      float hv=   PointPacketViewUtil.setPointToTop(obj.transform, SettingGrid, isTop);

      // The height returned by setPointToTop becomes the new item's local y.
      obj.transform.localPosition = new Vector3(0, hv);

        // RefreshConverTexture finds the item by this name under SettingGrid, so the name is set
        // before that call.
        obj.name = pointBean.AtlasId.ToString();
        Texture2D texture2D = Player.getPlayerSelfPointManager().getViewManager().getPacketTexture(pointBean.AtlasId);
        // If the texture is still null, the cover gets the downloading message instead of the
        // details click.
        RefreshConverTexture(pointBean.AtlasId, texture2D);
        obj.transform.FindChild("StubbleItemLabel").GetComponent<UILabel>().text =
        pointBean.AtlasName;

        GameObject selectName = obj.transform.FindChild("SelectName").gameObject;
        UILabel selectLabel = selectName.GetComponent<UILabel>();
        selectLabel.text = pointBean.HolderName;
        UIEventListener.Get(selectLabel.gameObject).onClick = delegate(GameObject go)
        {
            Player.getPlayerSelfPointManager().getViewManager().OpenSeePanel(pointBean.HolderId,12);
        };

        obj.transform.FindChild("PraiseNumber").GetComponent<UILabel>().text = pointBean.FlowerNum.ToString();

        SettingGrid.Reposition();
        SettingPanel.GetComponent<UIScrollView>().ResetPosition();
    }


    /// <summary>
    /// An atlas with no item in the grid is ignored. Re-running SetPointPacketClick switches the
    /// cover click between the downloading message and the details view, depending on whether
    /// texture2D is null.
    /// </summary>
    internal void RefreshConverTexture(long atlasID, Texture2D texture2D)
    {
        Transform child = SettingGrid.transform.FindChild(atlasID.ToString());

        if (child != null)
        {
            child.transform.FindChild("CoverTexture").GetComponent<UITexture>().mainTexture = texture2D;
            bool isNull = texture2D == null;
            SetPointPacketClick(child.gameObject, isNull);
        }
    }
}
