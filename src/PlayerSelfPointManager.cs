/*
 * Keeps the player's point packages and selection state, and drives the windows through a
 * ViewSelfPointManager that it creates and that points back to it. Requests go to the server
 * through LinkWriteOnlyPacket: GetDownNoticePointCTOS, new atlas ids, deletions and downloads.
 * loadPointList fills the held PointBean list, and every open hands that list to the view, which
 * either redraws cached textures or starts downloads. SelectPointList is the shared selection:
 * SelectPoint toggles it, CommitPointList acts on it, and the view reads and trims it. Uploads
 * pass through SelectImage or UploadPacket to addSelfPointPacket, which starts an
 * FtpThreadPointRun.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// 玩家自己的茬点包管理器
/// </summary>
public class PlayerSelfPointManager
{
    /** 打开茬点包界面的类型 */
    private SEL sel;

    /** 茬点管理视图 */
    private ViewSelfPointManager viewSelfPointManager;
    /** 播放出来的茬点包 */
    private List<PointBean> pointBeanList = new List<PointBean>();

    /** 茬点包界面的类型 */
    public SelfPointEnum selfPoint = SelfPointEnum.UploadPointWnd;

    /// <summary>
    /// While this flag is true, the next open sends GetDownNoticePointCTOS and then clears it.
    /// UploadPacketCall sets it back to true, and DownNoticePointCallBack sets it to the download
    /// result.
    /// </summary>
    private bool isPointBeanSend = true;

    /** 个数10个是上限*/
    public List<long> SelectPointList = new List<long>();
    public PlayerSelfPointManager()
    {
        viewSelfPointManager = new ViewSelfPointManager(this);
    }

    public SEL Sel
    {
        get { return sel; }
        set { sel = value; }
    }

    /// <summary>
    ///打开不同的类型的窗口
    /// </summary>
    /// <param name="selfPoint"></param>
    public void open(SelfPointEnum selfPoint)
    {
        this.selfPoint = selfPoint;

        if (isPointBeanSend)
        {
            GetDownNoticePointCTOS getDownNoticePointCTOS = new GetDownNoticePointCTOS();
            LinkWriteOnlyPacket.writePacket(Player.Ip, getDownNoticePointCTOS.getWriteData());
            isPointBeanSend = false;
        }

        // The view gets the list held right now, before any reply to the request above.
        viewSelfPointManager.loadPointBeanList(pointBeanList);

    }

    public void loadPointList(List<GetAtlas_Struct> pointIdList)
    {
        // Null or empty input keeps the previous list rather than clearing it; otherwise the whole
        // list is rebuilt. The view is not refreshed here.
        if (pointIdList == null || pointIdList.Count < 1)
        {
            return;
        }

        pointBeanList.Clear();

        for (int i = 0; i < pointIdList.Count; i++)
        {
            PointBean pointBean = new PointBean();
            pointBean.load(pointIdList[i]);
            pointBeanList.Add(pointBean);
        }

    }

    public ViewSelfPointManager getViewManager()
    {
        return viewSelfPointManager;
    }

    /**
 * 打开茬点大全界面
 *
 * @cost void
 */
    public void OpenShowPointWnd(SEL sel)
    {
        this.sel = sel;
    }

    /** 关闭 */
    public void CloseWnd()
    {
        sel = SEL.DEF;
        SelectPointList.Clear();
    }

    /** 添加/移除茬点 */
    public bool SelectPoint(long pointId)
    {
        // Toggles membership and returns true only when the id was added; no count limit is
        // applied here.
        if (SelectPointList.Contains(pointId))
        {
            SelectPointList.Remove(pointId);
            return false;
        }
        else
        {
            SelectPointList.Add(pointId);
            return true;
        }
    }

    /** 提交资源包 */
    public void CommitPointList()
    {
        if (sel == SEL.MANAGER)
        {
            for (int i = 0; i < SelectPointList.Count; i++)
            {
                // Integer division drops the last two digits, so 123456 becomes 123400. Two
                // selected ids in the same hundred therefore send the same id twice.
                DeleteMePointIdCTOS cs = new DeleteMePointIdCTOS((SelectPointList[i] / 100) * 100);

                LinkWriteOnlyPacket.writePacket(Player.Ip, cs.getWriteData());
            }
            CloseWnd();
        }
        else if (sel == SEL.ADD)
        {
            // Unlike the MANAGER branch, the selection is neither sent nor cleared here; the view
            // trims it to 10 entries.
            viewSelfPointManager.AddPointList2PointShowWnd(SelectPointList);
        }
    }

    public void RemovePoint4ID(bool isBack, long packageID)
    {
        // isBack is the delete outcome; only when it is true are the view's caches and the local
        // list touched.
        if (isBack)
        {
            byte type = viewSelfPointManager.RemovePoint4ID(packageID);
            // Type 3 means the id was not in the view's texture cache. It skips the window
            // callbacks, but the bean is still removed and success is still reported.
            if (type == 1 ||
                type == 2 ||
                type == 4
                )
            {
                if (Window<UploadPointWnd>.Exist)
                {
                    Window<UploadPointWnd>.Instance.DeletePointCallBack(packageID, type);
                }

                if (Window<EditPointPacketWnd>.Exist)
                {
                    Window<EditPointPacketWnd>.Instance.DeletePointCallBack(packageID, type);
                }

            }

            PointBean pointBean = pointBeanList.Find(p => p.AtlasId == packageID);
            if (pointBean != null)
            {
                pointBeanList.Remove(pointBean);
            }

            Window<MessageBoxWnd>.Instance.Show("删除成功", MessageBoxWnd.StyleExt.Alpha);
        }
        else
        {
            Window<MessageBoxWnd>.Instance.Show("删除失败", MessageBoxWnd.StyleExt.Alpha);
        }
    }

    public void DeletePackage(long packageId)
    {
        Window<MessageBoxWnd>.Instance.Show("是否确定移除该茬点包！");
        // The handler is set after Show, and it sends the id as given, without the rounding that
        // CommitPointList applies.
        Window<MessageBoxWnd>.Instance.OnClickedOk = delegate (GameObject go)
        {
            DeleteMePointIdCTOS cs = new DeleteMePointIdCTOS(packageId);

            LinkWriteOnlyPacket.writePacket(Player.Ip, cs.getWriteData());
        };
    }

    public void Close(SelfPointEnum selfPointEnum)
    {
        switch (selfPointEnum)
        {
            case SelfPointEnum.UploadPointWnd:
                break;
            case SelfPointEnum.ShowPointWnd:
                break;
            case SelfPointEnum.UploadWnd:
                break;
            case SelfPointEnum.PointShowWnd:
                // Only this window clears the selection; every type is still forwarded to the
                // view.
                CloseWnd();
                break;
            default:
                break;
        }

        viewSelfPointManager.Close(selfPointEnum);
    }

    /// <summary>
    /// Set by OpenPointShowListWnd. refView redraws PointShowListWnd only for this package, and a
    /// LookType of 1 marks the package as the player's own.
    /// </summary>
    private long lookPacketId;
    /** 资源包种类 */
    private byte lookType;

    /** 查看类型 */
    public void OpenPointShowListWnd(long packetId, byte lookType)
    {
        lookPacketId = packetId;
        this.lookType = lookType;
    }

    public long LookPacketId
    {
        get { return lookPacketId; }
        set { lookPacketId = value; }
    }

    public byte LookType
    {
        get { return lookType; }
        set { lookType = value; }
    }
    /** 图片类型 0 封面 1 茬点 */
    public Byte SelectImageType = 0;
    /** 图谱Id */
    public long atlasUUId = 0;
    /** 下载打开的包Id */
    public long DownPacketId = 0;

    public void SelectImage(String methodName, String parameter, byte selectImageType)
    {
        SelectImageType = selectImageType;
        // Type 1 asks the server for a new atlas id before the photo picker opens. The reply sets
        // atlasUUId, which addSelfPointPacket then uses; without one the picker does not open.
        if (selectImageType == 1)
        {
            atlasUUId = 0;
            GetAtlasIdCTOS getAtlasIdCTOS = new GetAtlasIdCTOS();

            LinkWriteOnlyPacket.writePacket(Player.Ip, getAtlasIdCTOS.getWriteData());
            if (atlasUUId == 0)
            {
                return;
            }
        }
        else if (selectImageType == 2)
        {
            // Type 2 needs a selection first; other types skip this check and go on to the picker.
            if (SelectPointList == null || SelectPointList.Count < 1)
            {
                Window<MessageBoxWnd>.Instance.Show("请先添加茬点！", MessageBoxWnd.StyleExt.Alpha);
                return;
            }
        }

        // On Android and iOS, SendPoint is registered for the MyUploadPoint event and the native
        // picker is opened. On other platforms, SendPoint runs at once and reads whatever
        // Player.FilePath holds.
        if (Application.platform == RuntimePlatform.Android)
        {
            Player.androidCode = 1;
            Assets.Script.IO.Event.EventManager.Ins.addEventListener(Assets.Script.IO.Event.EventManager.MyUploadPoint, viewSelfPointManager.SendPoint);
            API.CallMethod(methodName, parameter);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Log4NetUitl.unityLog("调用IOS相册 消息号： " + Player.androidCode);
            Player.androidCode = 1;
            Assets.Script.IO.Event.EventManager.Ins.addEventListener(Assets.Script.IO.Event.EventManager.MyUploadPoint, viewSelfPointManager.SendPoint);
            IOSAlbumCamera.iosOpenPhotoAlbums(true);
        }
        else
        {
            viewSelfPointManager.SendPoint(null);
        }

    }

    /**
* 添加茬点包
* @param atlasName        茬点包名称
* @param pointIdList      茬点Id
* @param coverId          茬点包帮面Id 可以为null;
*/
    public void addSelfPointPacket(string atlasName, List<string> pointIdList, string coverName = null)
    {
        // Opens the loading window; FtpThreadPointQueue closes it on a failed upload, and
        // UploadPacketCall closes it whenever it is called.
        Window<LoadingWnd>.Instance.Open();

        List<string> filenames = new List<string>();

        for (int i = 0; i < pointIdList.Count; i++)
        {
            // Ids become file names by appending .png, so 1700 becomes 1700.png.
            filenames.Add(pointIdList[i] + ".png");
        }

        string savepath;
        // Without a cover, as for a single point sent from SendPoint, files come from the
        // persistent data path; with a cover, they come from the atlas data path.
        if (coverName == null)
        {
            savepath = Global.getPersistentDataPath() + "/";
        }
        else {
            savepath = Global.getAtlasDataPath() + "/";
        }

        // The upload uses the atlasUUId that the id reply has just set.
        FtpThreadPointRun ftpThreadPointRun = new FtpThreadPointRun(1, savepath, atlasUUId, atlasName, filenames, coverName);
        ThreadPoolManager.addThreadPool(ftpThreadPointRun);
    }

    /** 上传茬点 */
    public void UploadPacketCall(bool isSuccess, long atlasId, sbyte atlasNum, string atlasName)
    {
        // Closes any loading window and any open message box before showing the result.
        if (Window<LoadingWnd>.Exist)
        {
            Window<LoadingWnd>.Instance.Close(true);
        }

        String title = "上传茬点包失败！";
        if (isSuccess)
        {
            // On success, the new package is requested for download, the list request is re-armed,
            // and the upload window is reopened, which hands the list to the view.
            DownPacket(isSuccess, atlasId);

            isPointBeanSend = true;
            open(SelfPointEnum.UploadPointWnd);
            // An atlasNum of 1 is a single point, so the message uses the single-point wording.
            if (atlasNum == 1)
            {
                title = "上传茬点成功！";
            }
            else
            {
                title = "上传茬点包成功！";
            }
        }
        else
        {
            title = "上传茬点包失败！";
        }

        if (Window<MessageBoxWnd>.Exist)
        {
            Window<MessageBoxWnd>.Instance.Close(true);
        }
        Window<MessageBoxWnd>.Instance.Show(title, MessageBoxWnd.Style.OK);
    }
    /** 上传 */
    public bool UploadPacket(String packetName, bool isFM)
    {
        // The checks run in order: a selection exists, it has more than 3 points (so 4 is the
        // minimum), a cover is set, and the name is valid.
        if (SelectPointList == null || SelectPointList.Count < 1)
        {
            Window<MessageBoxWnd>.Instance.Show("请先添加茬点！", MessageBoxWnd.StyleExt.Alpha);
            return false;
        }
        if (SelectPointList.Count <= 3)
        {
            Window<MessageBoxWnd>.Instance.Show("上传失败，茬点必须大于3个！", MessageBoxWnd.StyleExt.Alpha);
            return false;
        }
        if (!isFM)
        {
            Window<MessageBoxWnd>.Instance.Show("请先添加封面！", MessageBoxWnd.StyleExt.Alpha);
            return false;
        }

        // Spaces, tabs and line breaks are removed before the length check, so " a b c " becomes
        // "abc", 3 characters, which passes the 1 to 5 limit.
        packetName = packetName.Replace(" ", string.Empty).Replace("\n", string.Empty).Replace("\t", string.Empty).Replace("\r", string.Empty);
        if (packetName == null || packetName.Equals(string.Empty) || packetName.Length > 5)
        {
            Window<MessageBoxWnd>.Instance.Show("茬点包名字不合法", MessageBoxWnd.StyleExt.Alpha);
            return false;
        }
        // The single-point name is reserved, because the view and getShowType treat packages with
        // that name as one-off points.
        if (packetName == "单个茬点")
        {
            Window<MessageBoxWnd>.Instance.Show("茬点包名字不能为\"单个茬点\"！", MessageBoxWnd.StyleExt.Alpha);
            return false;
        }

        // The reply is handled before writePacket returns; without one no new id is set and nothing
        // goes up.
        atlasUUId = 0;
        GetAtlasIdCTOS getAtlasIdCTOS = new GetAtlasIdCTOS();
        LinkWriteOnlyPacket.writePacket(Player.Ip, getAtlasIdCTOS.getWriteData());
        if (atlasUUId == 0)
        {
            return false;
        }

        // Selected ids are sent as strings; addSelfPointPacket appends .png to each.
        List<string> pointIdList = new List<string>();
        for (int i = 0; i < SelectPointList.Count; i++)
        {
            pointIdList.Add(SelectPointList[i].ToString());
        }
        // The cover is the file name taken from Player.FilePath.
        addSelfPointPacket(packetName, pointIdList, U.GetFileName(U.FormatDir(Player.FilePath), true));

        return true;
    }

    /** 打开使用资源包界面 */
    internal void OpenUploadListWnd(long id)
    {
        Dictionary<long, PointPackageTexture2D> pointPack = viewSelfPointManager.getPacketTextureDir();

        // If no key matches the id, UploadWnd is left unchanged.
        foreach (long key in pointPack.Keys)
        {
            if (id == key)
            {
                Window<UploadWnd>.Instance.IDSLoadTexture(pointPack[key]);
            }
        }
    }

    /**
     * 从下载分享
     */
    public void DownPacket(bool isDown, long packetId)
    {
        // Stored before the check so that DownNoticePointCallBack can name the package to the shop
        // window.
        DownPacketId = packetId;
        // A package already in the local list gets a message and no request.
        if (IsHavePacket(packetId))
        {
            Window<MessageBoxWnd>.Instance.Show("本地已存在！");
        }
        else
        {
            DownNoticePointCTOS pt = new DownNoticePointCTOS(isDown, packetId);

            LinkWriteOnlyPacket.writePacket(Player.Ip, pt.getWriteData());
        }
    }

    /** 打开整个资源包成功 */
    public void DownNoticePointCallBack(bool isDown)
    {
        // A successful download re-arms the list request. open runs with Default, a type that
        // refView's switch ignores, so later texture arrivals refresh no window until open is
        // called with another type.
        isPointBeanSend = isDown;
        open(SelfPointEnum.Default);
        viewSelfPointManager.DownNoticePointCallBack(isDown);
    }

    /** 是否存在对应资源包 */
    internal bool IsHavePacket(long packetId)
    {
        // A linear scan over the list set by the last loadPointList.
        for (int i = 0; i < pointBeanList.Count; i++)
        {
            if (pointBeanList[i].AtlasId == packetId)
            {
                return true;
            }
        }
        return false;
    }
}
