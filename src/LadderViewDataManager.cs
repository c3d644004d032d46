/*
 * Holds the data for one ladder screen: the downloaded picture textures, the clickable spot
 * rectangles and the player icons. loadBeanList collects the picture names of the given ladders
 * and starts LadderDownDataManager. Its per-item event turns each file into a texture and reports
 * progress to LadderLogicManager. createLadder builds the LadderBean and one DisIdBean rectangle
 * per spot id; the hit test, count and rect list read these through the IsClick flag.
 * ClearResource destroys the textures this class created and empties all collections.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LadderViewDataManager
{


    #region 界面上游戏数据集
    /// <summary>
    /// 记录当前游戏场景的所有图片集
    /// </summary>
    private LadderDownDataManager ladderDownDataManager;

    /// <summary>
    /// 记录当前赛池的数据集
    /// </summary>
    private LadderBean ladderBean;

    /// <summary>
    /// 记录下载的所有图片集
    /// </summary>
    private Dictionary<string, Texture2D> pointAeraTextureDic = new Dictionary<string, Texture2D>();
    /// <summary>
    /// 记录点位Rect区域
    /// </summary>
    private Dictionary<DisIdBean, Rect> disBeanRectDic = new Dictionary<DisIdBean, Rect>();

    /// <summary>
    /// 记录人物头像集
    /// </summary>
    private Dictionary<long, Texture2D> playerIconDic = new Dictionary<long, Texture2D>();

    /// <summary>
    /// 记录由本类创建的人物头像
    /// </summary>
    private HashSet<Texture2D> createdIconSet = new HashSet<Texture2D>();

    #endregion

    public LadderViewDataManager()
    {
        ladderDownDataManager = new LadderDownDataManager();
        ladderDownDataManager.AddEvent2Item(resourceComplete);
        ladderDownDataManager.AddEvent2All(allComplete);
        ladderDownDataManager.AddEvent2Error(error);
    }

    /// <summary>
    /// 得到下载资源的管理类
    /// </summary>
    /// <returns></returns>
    public LadderDownDataManager GetDownManager()
    {
        return ladderDownDataManager;
    }

    public Dictionary<DisIdBean, Rect> GetDisBeanRectDic()
    {
        return disBeanRectDic;
    }
    #region 下载Net
    /// <summary>
    /// 开始下载当前赛场所有的资源
    /// </summary>
    /// <param name="ladderBeanList"></param>
    public void loadBeanList(List<int> ladderBeanList)
    {
        // Old textures are destroyed before the dictionary is cleared, because clearing alone does
        // not free Unity textures.
        destroyTextures(pointAeraTextureDic.Values);//清理掉当前资源
        pointAeraTextureDic.Clear();
        //加入下载队列
        string tempPath = Global.GetLadderPath();
        string tempServerUrl = Global.ServerUrl + "atlas/";
        List<string> downNameList = new List<string>();
        for (int i = 0; i < ladderBeanList.Count; i++)
        {
            try
            {
                Ladder ladder = LadderTableManager.Instance.GetItem(ladderBeanList[i]);
                // Names are deduplicated, so a picture shared by several ladders is downloaded
                // once. Two ladders with the same tuJi give three names, not four.
                if (!downNameList.Contains(ladder.picture + ".png"))
                {
                    downNameList.Add(ladder.picture + ".png");
                }
                if (!downNameList.Contains(ladder.tuJi + ".png"))
                {
                    downNameList.Add(ladder.tuJi + ".png");
                }
            }
            catch (Exception)
            {
                // A failed table lookup aborts the whole load. The error is shown, the player goes
                // back to LadderPrepositionWnd, LadderWnd and WaitingWnd close, and no download
                // starts.
                Window<MessageBoxWnd>.Instance.Show("下载图集出错");
                if (Window<LadderPrepositionWnd>.Exist)
                {
                    Window<LadderPrepositionWnd>.Instance.Show();
                }
                else
                {
                    Window<LadderPrepositionWnd>.Instance.Open();
                }
                if (Window<LadderWnd>.Exist)
                {
                    Window<LadderWnd>.Instance.Close(true);
                }
                if (Window<WaitingWnd>.Exist)
                {
                    Window<WaitingWnd>.Instance.Close(true);
                }
                return;
            }
        }
        ladderDownDataManager.StartDownResource(downNameList, tempServerUrl, tempPath);
    }


    /// <summary>
    /// 下载流成功后需要处理的图片
    /// </summary>
    /// <param name="name"></param>
    /// <param name="fileByteArray"></param>
    /// <param name="progress"></param>
    private void resourceComplete(string name, byte[] fileByteArray, sbyte progress)
    {
        Log4NetUitl.unityLog("下载的进度为：" + progress);
        Log4NetUitl.unityLog("下载图片完成：" + name);
        // A name already loaded is ignored and does not report progress again.
        if (!pointAeraTextureDic.ContainsKey(name))
        {
            // LoadImage resizes the texture to the image, so 1024 by 654 is only a starting size.
            Texture2D imageTex = new Texture2D(1024, 654, TextureFormat.ARGB32, false);
            imageTex.LoadImage(fileByteArray);
            pointAeraTextureDic.Add(name, imageTex);
            //通知更新下载进度
            ManagerClass<LadderLogicManager>.Instance.DownComplete(progress);
        }

    }

    /// <summary>
    /// 下载流全部完成后需要处理的图片
    /// </summary>
    private void allComplete()
    {
    }
    /// <summary>
    /// 下载图片异常处理的方法
    /// </summary>
    /// <param name="message"></param>
    private void error(string message)
    {
        Log4NetUitl.unityLogError("下载比赛用图时出现错误：" + message);
    }

    /// <summary>
    /// 停止下载
    /// </summary>
    /// <param name="isImmediately"></param>
    public void stopDown(bool isImmediately)
    {
        ladderDownDataManager.StopDownResource(isImmediately);
    }
    #endregion





    /// <summary>
    /// 使用ID生成一个赛场的所有数据
    /// </summary>
    /// <param name="ladderId"></param>
    public bool createLadder(int ladderId)
    {
        try
        {
            ladderBean = null;
            disBeanRectDic.Clear();
            ladderBean = new LadderBean(ladderId);
            if (ladderBean.PointIdList == null)
            {
                return false;
            }
            // Entries that do not parse as integers are skipped, so "12|x|15" yields spots 12 and
            // 15.
            var tempIdArray = ladderBean.PointIdList.Split('|');
            foreach (string tempStr in tempIdArray)
            {
                int tempDisId = -1;
                if (int.TryParse(tempStr, out tempDisId))
                {
                    DisIdBean disIdBean = new DisIdBean(tempDisId);
                    Rect disBeanRect = new Rect(disIdBean.PosX, disIdBean.PosY,
                        disIdBean.Width, disIdBean.Height);
                    // DisIdBean does not override equality, so each key is a distinct object and a
                    // repeated id gives two entries.
                    disBeanRectDic.Add(disIdBean, disBeanRect);
                }

            }
            return true;
        }
        catch (Exception e)
        {
            // On any exception the method returns false, and spots added before it stay in
            // disBeanRectDic.
            Log4NetUitl.unityLogError("==ex===" + e.Message + "=====saichangId" + ladderId); ;
            return false;
        }
    }



    /// <summary>
    /// 根据所要显示的图片取得对应的Texture2D
    /// </summary>
    /// <param name="isTop">判断是否是区域图</param>
    /// <returns></returns>
    internal Texture2D GetTexture(bool isTop)
    {
        if (ladderBean != null)
        {
            string resourceName = string.Empty;
            if (isTop)
            {
                resourceName = ladderBean.AreaChartPicture;
            }
            else
            {
                resourceName = ladderBean.PointPicture;
            }

            if (pointAeraTextureDic != null)
            {
                // Keys are matched by substring, so the entry named resourceName plus its
                // extension is found; if several keys contain the name, dictionary order decides.
                foreach (string name in pointAeraTextureDic.Keys)
                {
                    if (name.Contains(resourceName))
                    {
                        return pointAeraTextureDic[name];
                    }
                }
            }
        }
        return null;

    }
    /// <summary>
    /// 检测是否有存在已经选中的
    /// </summary>
    /// <returns></returns>
    public DisIdBean isExistPoint(Vector3 mousePosition)
    {
        // The position comes from Input.mousePosition and is flipped to a top-left origin to match
        // the DisIdBean rectangles. With Screen.height 1920, a mouse y of 400 becomes 1520.
        float curWidth = Input.mousePosition.x;
        float curHeight = Screen.height - Input.mousePosition.y;
        Vector2 mp = new Vector2(curWidth, curHeight);
        foreach (DisIdBean disIdBean in disBeanRectDic.Keys)
        {
            // Clicked spots are skipped, so the first unclicked rectangle that contains the point
            // is returned.
            if (disIdBean.IsClick)
            {
                continue;
            }

            if (disBeanRectDic[disIdBean].Contains(mp))
            {
                return disIdBean;
            }
        }
        return null;
    }

    /// <summary>
    /// 得到当前点位已选数量
    /// </summary>
    /// <returns></returns>
    internal int GetDisCount()
    {
        int selCount = 0;
        foreach (DisIdBean disIdBean in disBeanRectDic.Keys)
        {
            if (disIdBean.IsClick)
            {
                selCount++;
            }
        }
        return selCount;
    }

    /// <summary>
    /// 退出该窗口，清楚赛场所有资源
    /// </summary>
    internal void ClearResource()
    {
        destroyTextures(pointAeraTextureDic.Values);
        pointAeraTextureDic.Clear();
        ladderBean = null;
        disBeanRectDic.Clear();
        // Icons added through the Texture2D overload are only dropped here. Only icons built from
        // bytes, recorded in createdIconSet, are destroyed.
        playerIconDic.Clear();
        destroyTextures(createdIconSet);
        createdIconSet.Clear();
        U.ClearDelList();
    }

    private static void destroyTextures(IEnumerable<Texture2D> textures)
    {
        foreach (Texture2D tex in textures)
        {
            if (tex != null)
            {
                UnityEngine.Object.Destroy(tex);
            }
        }
    }

    /// <summary>
    /// 获取当前赛场 未点击的RECT布局
    /// </summary>
    /// <returns></returns>
    internal List<Rect> GetRectList()
    {
        List<Rect> oldRect = new List<Rect>();

        foreach (DisIdBean disIdBean in disBeanRectDic.Keys)
        {
            if (!disIdBean.IsClick)
            {
                oldRect.Add(disBeanRectDic[disIdBean]);
            }
        }
        return oldRect;
    }

    public void AddPlayerIcon(long roleId, byte[] iconArray)
    {
        // Byte icons are accepted only while both WaitingWnd and LadderWnd exist; otherwise they
        // are dropped before any texture is created.
        if (!Window<WaitingWnd>.Exist || !Window<LadderWnd>.Exist)
        {
            return;
        }
        if (iconArray == null || iconArray.Length < 1)
        {
            return;
        }
        Texture2D roleIcon = new Texture2D(120, 128, TextureFormat.RGB24, false);
        roleIcon.LoadImage(iconArray);
        createdIconSet.Add(roleIcon);
        AddPlayerIcon(roleId, roleIcon);
    }

    /// <summary>
    /// 记录当前头像
    /// </summary>
    /// <param name="roleId"></param>
    /// <param name="roleIcon"></param>
    public void AddPlayerIcon(long roleId, Texture2D roleIcon)
    {
        // A later icon for the same roleId replaces the earlier entry.
        playerIconDic[roleId] = roleIcon;
    }

    public Texture2D GetPlayerIcon(long roleId, int sex)
    {
        if (playerIconDic.ContainsKey(roleId))
        {
            return playerIconDic[roleId];
        }
        return null;
    }
}
