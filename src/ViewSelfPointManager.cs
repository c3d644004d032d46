/*
 * Turns PointBean lists and downloaded images into window updates. loadPointBeanList puts the
 * player's own packages first, adds the larger packages to the open windows, and then either
 * redraws a cached package or starts an FtpThreadPointRun download. Each downloaded image comes
 * back through addpointTextureDic, which caches it in a static dictionary keyed by atlas id and
 * shared by every instance, then calls refView. refView picks the window from the owner's
 * selfPoint and the package's show type. A list of MD5 strings stops the player's single points
 * from showing the same image twice, and RemovePoint4ID drops those hashes along with the package.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ViewSelfPointManager
{
    public PlayerSelfPointManager playerSelfPointManger;
    /** 资源包 资源包上传茬点  资源包里面所有的茬点 */
    static Dictionary<long, PointPackageTexture2D> packetTextureDir = new Dictionary<long, PointPackageTexture2D>();
    /** 茬点上传到了已经是上传过的包 记录下来 */
    List<long> ShowPointPackeIdtList = new List<long>();

    /** 上传玩家的茬点唯一Id */
    List<String> PointTextureMd5CodeList = new List<String>();

    public ViewSelfPointManager(PlayerSelfPointManager playerSelfPointManger)
    {
        this.playerSelfPointManger = playerSelfPointManger;
    }

    ///// 刷新玩家资源包

    public void loadPointBeanList(List<PointBean> pointBeanList)
    {
        pointBeanList = SortPointBeanList(pointBeanList);

        // Only packages with more than 2 points and a name other than the single-point one become
        // entries; for example AtlasNum 3 qualifies and AtlasNum 2 does not.
        int atlasNum = 2;
        for (int i = 0; i < pointBeanList.Count; i++)
        {
            PointBean pointBean = pointBeanList[i];

            bool isMy = pointBean.HolderId == Player.RoleID;

            if (pointBean.AtlasNum > atlasNum && !(pointBean.AtlasName.Equals("单个茬点")))
            {
                // Each window is checked first so that a package already shown is not added twice.
                if (Window<UploadPointWnd>.Exist && !Window<UploadPointWnd>.Instance.IsShowPacket(pointBean.AtlasId))
                {
                    Window<UploadPointWnd>.Instance.AddPointPacket2View(pointBean, isMy);
                }

                if (Window<EditPointPacketWnd>.Exist && !Window<EditPointPacketWnd>.Instance.IsShow(pointBean.AtlasId))
                {
                    Window<EditPointPacketWnd>.Instance.AddPointPacket2View(pointBean, isMy);
                }
            }
        }

        string savepath = Global.getCoverDataPath();
        for (int i = 0; i < pointBeanList.Count; i++)
        {
            PointBean pointBean = pointBeanList[i];
            if (pointBean == null)
            {
                continue;
            }

            // Cached packages are redrawn at once. Others are downloaded to the cover data path,
            // and their images arrive later through FtpThreadPointQueue.
            if (packetTextureDir.ContainsKey(pointBean.AtlasId))
            {
                PointPackageTexture2D pointPackage = packetTextureDir[pointBean.AtlasId];

                refView(pointPackage);
            }
            else
            {
                FtpThreadPointRun ftpThread = new FtpThreadPointRun(2, savepath, pointBean);
                ThreadPoolManager.addThreadPool(ftpThread);
            }
        }
    }

    /// <summary>
    /// 添加玩家资源包里面所有的图片资源
    /// </summary>
    /// <param name="pointId"></param>
    /// <param name="pointBean"></param>
    /// <param name="texture2d"></param>
    public void addpointTextureDic(long pointId, PointBean pointBean, Texture2D texture2d)
    {
        // For the player's own single points, the image is hashed from its PNG encoding, and a
        // duplicate is dropped before it is cached or redrawn.
        if (pointBean.HolderId == Player.RoleID && pointBean.AtlasName == "单个茬点")
        {
            if (!AddPointMD5Code(texture2d.EncodeToPNG()))
            {
                return;
            }
        }
        // The package entry is created on its first image, so later images for the same atlas are
        // added to it.
        if (!packetTextureDir.ContainsKey(pointBean.AtlasId))
        {
            packetTextureDir.Add(pointBean.AtlasId, new PointPackageTexture2D(pointBean));
        }

        PointPackageTexture2D pointPackage = packetTextureDir[pointBean.AtlasId];

        pointPackage.addpointTextureDic(pointId, texture2d);

        refView(pointPackage);
    }

    public Dictionary<long, PointPackageTexture2D> getPacketTextureDir()
    {
        return packetTextureDir;
    }

    /** 刷新视图 */
    public void refView(PointPackageTexture2D pointTexture)
    {
        if (pointTexture == null)
        {
            return;
        }

        // Nothing happens for window types without a case here, including Default.
        switch (playerSelfPointManger.selfPoint)
        {
            case SelfPointEnum.UploadPointWnd:

                if (Window<UploadPointWnd>.Exist)
                {

                    int type = pointTexture.getShowType();
                    // Type 1 passes only the images the window does not show yet, and nothing is
                    // called when that leaves none.
                    if (type == 1)
                    {
                        Dictionary<long, Texture2D> pointDir = new Dictionary<long, Texture2D>();
                        Dictionary<long, Texture2D> point = pointTexture.getPointTextureDic();
                        foreach (long pointId in point.Keys)
                        {
                            //显示添加的茬点
                            if (!Window<UploadPointWnd>.Instance.isShowPoint(pointId))
                            {
                                pointDir.Add(pointId, point[pointId]);
                            }
                        }
                        if (pointDir == null || pointDir.Count < 1)
                        {
                            return;
                        }
                        Window<UploadPointWnd>.Instance.AddPoint2View(pointDir);

                    }
                    else if (type == 2 || type == 3)
                    {

                        long atlasId = pointTexture.getPointBean().AtlasId;

                        //显示封面
                        if (pointTexture.getPointMainTexture() != null && Window<UploadPointWnd>.Instance.IsShowPacket(atlasId))
                        {
                            Window<UploadPointWnd>.Instance.RefreshConverTexture(atlasId, pointTexture.getPointMainTexture());
                        }

                    }
                }
                break;
            case SelfPointEnum.ShowPointWnd:
                if (Window<ShowPointWnd>.Exist )
                {
                    int type = pointTexture.getShowType();
                    if (type == 1)
                    {
                        Dictionary<long, Texture2D> point = pointTexture.getPointTextureDic();
                        // Unlike the upload windows, this passes every image on each refresh,
                        // marking an image as selected when its id is in SelectPointList.
                        foreach (long pointId in point.Keys)
                        {
                            bool isSelect = playerSelfPointManger.SelectPointList.Contains(pointId);
                            //显示添加的茬点
                            Window<ShowPointWnd>.Instance.AddPoint2View(pointId + "", point[pointId], isSelect, playerSelfPointManger.Sel);

                        }
                    }
                }
                break;
            case SelfPointEnum.PointShowListWnd:
                // Only the package chosen by OpenPointShowListWnd is redrawn.
                if (Window<PointShowListWnd>.Exist
                && playerSelfPointManger.LookPacketId == pointTexture.getPointBean().AtlasId
                )
                {
                    bool isMy = playerSelfPointManger.LookType == 1;
                    int atlasNum = isMy ? 1050 : 920;

                    PointBean pointBean = pointTexture.getPointBean();
                    Window<PointShowListWnd>.Instance.RefreshPacket(pointTexture, pointBean, isMy, atlasNum);
                }
                break;
            case SelfPointEnum.UploadWnd:

                if (Window<UploadWnd>.Exist)
                {
                    int type = pointTexture.getShowType();
                    // Own single points go to AddMyPoint, and type 3 packages get a button once
                    // their cover is loaded; type 2 is not shown in this window.
                    if (type == 1)
                    {
                        Dictionary<long, Texture2D> pointDir = new Dictionary<long, Texture2D>();
                        Dictionary<long, Texture2D> point = pointTexture.getPointTextureDic();
                        foreach (long pointId in point.Keys)
                        {
                            //显示添加的茬点
                            if (!Window<UploadWnd>.Instance.isShowPoint(pointId))
                            {
                                Log4NetUitl.Logs(LevelLog.Debug, "---ViewSelfPointManager--refView---- pointId:" + pointId);
                                pointDir.Add(pointId, pointTexture.getPointTextureDic()[pointId]);
                            }
                        }
                        if (pointDir == null || pointDir.Count < 1)
                        {
                            return;
                        }
                        Window<UploadWnd>.Instance.AddMyPoint(pointDir);

                    }
                    else if (type == 3)
                    {
                        long atlasId = pointTexture.getPointBean().AtlasId;

                        //显示封面
                        if (!Window<UploadWnd>.Instance.IsShowPacket(atlasId) && pointTexture.getPointMainTexture() != null)
                        {
                            Window<UploadWnd>.Instance.CreateBtn(pointTexture);
                        }
                    }
                }
                break;
            case SelfPointEnum.EditPointPacketWnd:

                if (Window<EditPointPacketWnd>.Exist)
                {
                    int type = pointTexture.getShowType();

                    // Only the cover is refreshed, and only for packages the window already shows.
                    if (type == 2 || type == 3)
                    {
                        long atlasId = pointTexture.getPointBean().AtlasId;

                        //显示封面
                        if (pointTexture.getPointMainTexture() != null && Window<EditPointPacketWnd>.Instance.IsShow(atlasId))
                        {
                            Window<EditPointPacketWnd>.Instance.RefreshConverTexture(atlasId, pointTexture.getPointMainTexture());
                        }

                    }
                }
                break;
            default:
                break;
        }
    }
    /// <summary>
    ///删除包 1:删除的是自己创建的单个茬点
    ///   2：删除的是其他包中拿出的茬点
    ///   3：删除失败
    ///   4:删除的是其他包
    /// </summary>
    /// <param name="packageId"></param>
    public byte RemovePoint4ID(long packageId)
    {
        // Stays 3 when the id is not cached. The player's own single-point package gives 1, other
        // own packages give 4, and anyone else's package gives 2.
        byte type = 3;


        foreach (long key in packetTextureDir.Keys)
        {
            if (key == packageId)
            {
                PointBean pointBean = packetTextureDir[key].getPointBean();

                if (pointBean.HolderId == Player.RoleID)
                {
                    if (pointBean.AtlasName.Equals("单个茬点"))
                    {
                        type = 1;
                    }
                    else
                    {
                        type = 4;
                    }
                }
                else
                {
                    type = 2;
                }


                Dictionary<long, Texture2D> pointDir = packetTextureDir[key].getPointTextureDic();

                // Hashes come from a fresh EncodeToPNG of each stored texture, the same input that
                // AddPointMD5Code hashed, so the strings match.
                foreach (Texture2D texture in pointDir.Values)
                {
                    DelPointMD5Code(texture.EncodeToPNG());
                }

                packetTextureDir.Remove(key);
                // The loop ends right after Remove, because continuing a foreach over a modified
                // Dictionary throws.
                break;
            }
        }
        return type;
    }

    public void exit()
    {
    }

    public void Close(SelfPointEnum selfPointEnum)
    {
        switch (selfPointEnum)
        {
            case SelfPointEnum.UploadPointWnd:
                ShowPointPackeIdtList.Clear();
                break;
            case SelfPointEnum.ShowPointWnd:
                break;
            case SelfPointEnum.UploadWnd:
                ShowPointPackeIdtList.Clear();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Handles the image at Player.FilePath. Type 1 uploads it at once as a single-point package
    /// named by its file name; type 2 shows it as the cover in PointShowWnd.
    /// </summary>
    public void SendPoint(Assets.Script.IO.Event.EventW ev)
    {
        try
        {
            //读取图片
            Texture2D texture = new Texture2D(400, 600, TextureFormat.RGB24, false);
            byte[] pic = U.ReadPNG(Player.FilePath);
            texture.LoadImage(pic);

            if (playerSelfPointManger.SelectImageType == 1)
            {
                //本地加载成功
                List<string> pointIdList = new List<string>();
                // addSelfPointPacket appends .png and, with no cover given, reads the file from
                // the persistent data path.
                pointIdList.Add(U.GetFileName(U.FormatDir(Player.FilePath), false));
                playerSelfPointManger.addSelfPointPacket("单个茬点", pointIdList);
            }
            else if (playerSelfPointManger.SelectImageType == 2)
            {
                if (Window<PointShowWnd>.Exist)
                {
                    Window<PointShowWnd>.Instance.RefreshCover(texture);
                }
            }
        }
        catch (Exception ex)
        {
            // The error is shown to the user and then rethrown to the caller.
            Window<MessageBoxWnd>.Instance.Show(ex.Message, MessageBoxWnd.StyleExt.Alpha);
            throw;
        }
    }

    /** 将自己选的茬点添加到分享的界面来*/
    public void AddPointList2PointShowWnd(List<long> selectPointList)
    {
        List<Texture2D> textures = new List<Texture2D>();
        for (int i = 0; i < selectPointList.Count; i++)
        {
            // An id maps to its package key by dropping its last two digits, so 123407 looks up
            // 123400.
            long key = (selectPointList[i] / 100) * 100;
            if (packetTextureDir.ContainsKey(key))
            {
                Dictionary<long, Texture2D> pointDir = packetTextureDir[key].getPointTextureDic();
                if (pointDir.ContainsKey(selectPointList[i]))
                {
                    textures.Add(pointDir[selectPointList[i]]);

                    // Stops collecting at 10 textures; ids that are not cached are skipped without
                    // being counted.
                    if (textures.Count > 9)
                    {
                        break;
                    }
                }
            }
        }

        if (selectPointList.Count > 10)
        {
            Window<MessageBoxWnd>.Instance.Show("选择的茬点超过10个，只保留前10个！", MessageBoxWnd.StyleExt.Alpha);
        }

        // When called from CommitPointList, this is the manager's SelectPointList, so the shared
        // selection is trimmed in place by removing index 10 until 10 entries remain; for example
        // 13 ids take 3 removals.
        for (int i = 10; i < selectPointList.Count; )
        {
            selectPointList.RemoveAt(10);
        }

        if (Window<PointShowWnd>.Exist)
        {
            Window<PointShowWnd>.Instance.RefreshPointList(textures);
        }
    }

    /**
* 添加一个茬点，不添加到在线列表，并判断是否重复截图
* @param fileByteArray
* @return
*/
    public bool AddPointMD5Code(byte[] fileByteArray)
    {
        // Returns false when the hash is already listed, so callers drop duplicate images.
        String user = FileMD5CodeUtil.getMD5HashFromFile(fileByteArray);

        if (PointTextureMd5CodeList == null)
        {
            PointTextureMd5CodeList = new List<string>();
        }
        if (PointTextureMd5CodeList.Contains(user))
        {
            return false;
        }

        PointTextureMd5CodeList.Add(user);
        return true;
    }

    /**
* 删除一个茬点
* @param fileByteArray
* @return
*/
    public void DelPointMD5Code(byte[] fileByteArray)
    {

        String user = FileMD5CodeUtil.getMD5HashFromFile(fileByteArray);

        if (PointTextureMd5CodeList == null)
        {
            return;
        }

        // An unknown hash is ignored.
        if (PointTextureMd5CodeList.Contains(user))
        {
            PointTextureMd5CodeList.Remove(user);
        }
    }

    public void DownNoticePointCallBack(bool isDown)
    {
        if (isDown)
        {
            if (Window<PointShopWnd>.Exist)
            {
                // DownPacketId was stored by DownPacket before the request was sent.
                Window<PointShopWnd>.Instance.RefreshDownPoint(true, playerSelfPointManger.DownPacketId);
            }
            Window<MessageBoxWnd>.Instance.Show("下载成功！");
        }
        else
        {
            Window<MessageBoxWnd>.Instance.Show("本地已存在");
        }
    }

    public Texture2D getPacketTexture(long packetId)
    {
        // Returns null when the package is not cached or its cover has not arrived yet.
        if (packetTextureDir.ContainsKey(packetId))
        {
            return packetTextureDir[packetId].getPointMainTexture();
        }
        return null;
    }

    /** 查看某人的方式 1:自己的 2:自己包里的对方 4:公共包里面的对方 */
    public void OpenSeePanel(long roleId, sbyte types)
    {
        // A roleId of 0 does nothing, not even setting SeeOpenType. The player's own id sets
        // SeeOpenType and shows a message, but sends no request.
        if (roleId != 0)
        {
            Global.SeeOpenType = types;

            long lRoleId = roleId;
            //查看自己不发协议
            if (lRoleId == Player.RoleID)
            {
                Window<MessageBoxWnd>.Instance.Show("您不能查看自己", MessageBoxWnd.StyleExt.Alpha);
            }
            else
            {
                GetPlayerInfoByIdCTOS cs = new GetPlayerInfoByIdCTOS(lRoleId);
                LinkWriteOnlyPacket.writePacket(Player.Ip, cs.getWriteData());
            }
        }
    }

    /**
* 整理资源包队列，自己的资源包在前面，别人的后面
*
*/
    private List<PointBean> SortPointBeanList(List<PointBean> pointBeanList)
    {
        // Two passes keep the original order within each group, so [other B, own A, other C, own
        // D] gives [A, D, B, C]. A new list is returned, so the reordering in loadPointBeanList
        // does not change the manager's list.
        List<PointBean> pointList = new List<PointBean>();

        for (int i = 0; i < pointBeanList.Count; i++)
        {
            PointBean pointBean = pointBeanList[i];
            if (pointBean.HolderId == Player.RoleID)
            {
                pointList.Add(pointBean);
            }
        }

        for (int i = 0; i < pointBeanList.Count; i++)
        {
            PointBean pointBean = pointBeanList[i];
            if (pointBean.HolderId == Player.RoleID)
            {
                continue;
            }
            pointList.Add(pointBean);
        }
        return pointList;
    }
}
