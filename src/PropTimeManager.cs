/*
 * Runs the timed prop effects of a ladder match for the local player. Each frame, Update walks the
 * player's prop list, applies each prop's effect through showEffect while time remains, counts its
 * SurplusTime down and tears the effect down through DeleteEffect when it runs out. Two effects
 * keep their own state: the water-cannon tween, reset when it finishes, and the screen lock, a
 * puzzle the player clears by dragging over every visible grid point with the mouse held, which
 * then notifies the server unless the tutorial started it. OnGUI draws a square texture over each
 * rectangle gathered for the bean-reveal prop.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using log4net;

public class PropTimeManager : MonoBehaviour
{
    Camera came;
    GameObject lockProp;
    GameObject shuipaoProp;
    GameObject obj;
    /// <summary>
    /// Looked up on every access rather than cached.
    /// </summary>
    private UITweener shuipaoTweener { get { return shuipaoProp.GetComponent<UITweener>(); } }
    UITweener tweener;
    private List<LadderHigh_Prop_Struct> propList;
    public List<LadderHigh_Prop_Struct> PropList
    {
        get
        {
            if (propList == null)
            {
                // Fetched on first access and kept afterwards; if the lookup yields null it is
                // retried on the next access.
                propList = Singleton<LadderDataManager>.Instance.getPlayerForRoleID(Player.RoleID).ladderhigh_prop_struct_list;
            }
            return propList;
        }
    }
    /// <summary>
    /// 1-based numbers of the grid points shown in the current lock puzzle; its count is how many
    /// distinct hits solve it.
    /// </summary>
    private List<int> gameList = new List<int>();
    public List<Transform> transList = new List<Transform>();
    List<GameObject> clickList = new List<GameObject>();
    List<LineRenderer> lineList = new List<LineRenderer>();
    private bool isLock, isShuipao;
    void Start()
    {
        lockProp = transform.FindChild("LockProp").gameObject;
        shuipaoProp = transform.FindChild("shuipaoProp").gameObject;
        transList = lockProp.transform.FindChild("Grid").GetComponent<UIGrid>().GetChildList();
        came = transform.FindChild("Camera").GetComponent<Camera>();
        obj = transform.FindChild("LockProp/Line").gameObject;
        // The line template is moved out from under lockProp, and drawALine clones it back into
        // lockProp for each segment.
        obj.transform.parent = transform;
        lockProp.layer = 9;
        // completeShuipao runs each time the tween finishes, returning the cannon to its start
        // position and clearing isShuipao so it can fire again.
        EventDelegate.Add(shuipaoTweener.onFinished, completeShuipao);

        tipTex = Resources.Load<Texture>("duizhan_04");
    }

    /// <summary>
    /// 结束水泡
    /// </summary>
    void completeShuipao()
    {
        shuipaoProp.transform.localPosition = new Vector3(-1530, 0, 0);
        shuipaoProp.SetActive(false);
        shuipaoTweener.ResetToBeginning();
        isShuipao = false;
    }

    void Init()
    {
        // The integer overload excludes the upper bound, so only cases 0 to 2 occur and gameList
        // is always replaced.
        switch (Random.Range(0, 3))
        {
            case 0:
                gameList = new List<int>() { 1, 3, 5, 7, 9 };
                break;
            case 1:
                gameList = new List<int>() { 2, 4, 6, 8 };
                break;
            case 2:
                gameList = new List<int>() { 1, 3, 7, 9 };
                break;
            default:
                break;
        }

        // Counts from 1 to match gameList, so grid child i-1 is shown only if i is listed, e.g.
        // for {2, 4, 6, 8} children 1, 3, 5 and 7 are shown.
        for (int i = 1; i < transList.Count + 1; i++)
        {
            if (gameList.Contains(i))
            {
                transList[i - 1].gameObject.SetActive(true);
            }
            else
            {
                transList[i - 1].gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// 显示道具特效
    /// </summary>
    /// <param name="prop"></param>
    public void showEffect(LadderHigh_Prop_Struct prop)
    {
        // Called every frame for each prop with time left, and for 107 regardless of time; the
        // cannon and lock cases start only once through their flags, while the other cases repeat
        // on every call.
        if (prop.SurplusTime > 0 || prop.ItemId == 107)
        {
            switch (prop.ItemId)
            {
                case 105://水炮
                    if (!isShuipao)
                    {
                        isShuipao = true;
                        shuipaoProp.transform.localPosition = new Vector3(-1530, 0, 0);
                        // The tween plays over the prop's remaining seconds.
                        shuipaoTweener.duration = prop.SurplusTime;
                        shuipaoProp.SetActive(true);
                        shuipaoTweener.PlayForward();
                    }
                    break;
                case 106://画面锁定
                    if (!isLock)
                    {
                        Init();
                        isLock = true;
                        lockProp.SetActive(true);
                    }
                    break;

                case 107://视线(转换成舢板显示时间)
                    Window<LadderWnd>.Instance.simulationEffect(); break;

                case 108://透明道具
                    break;

                case 109://控制道具
                    //停止海浪声，播放摇滚乐
                    Window<LadderWnd>.Instance.banProp(true);
                    showMusic();
                    break;

                case 110://显示豆子
                    // Snapshots the bean rectangles that OnGUI draws over until DeleteEffect
                    // clears them.
                    rectList = Player.getLadderViewManager().GetDisBeanRectDic().Values.ToList();
                    AudioSourceManager.isChange = true;
                    AudioSourceManager.type = 7;
                    break;
                default:
                    Log4NetUitl.unityLogError("当前道具效果出错");
                    break;
            }
        }
    }

    private void showMusic()
    {
        came.GetComponent<AudioSource>().enabled = true;
        DelayDo.DelayDoWithTime("等待隐藏音乐", removeMusic, 1);
    }

    private void removeMusic()
    {
        if (came.GetComponent<AudioSource>().enabled)
        {
            came.GetComponent<AudioSource>().enabled = false;
        }
    }

    void updateCutTime()
    {
        if (PropList == null || PropList.Count <= 0)
        {
            return;
        }
        for (int i = 0; i < PropList.Count; i++)
        {
            // A prop already below zero has its effect removed here; the check further down then
            // drops it from the list.
            if (PropList[i].SurplusTime < 0)
            {
                DeleteEffect(PropList[i]);
            }
            else
            {
                this.showEffect(propList[i]);
            }
            PropList[i].SurplusTime -= Time.deltaTime;
            // Item 107 is forced to zero after its first pass, so its effect fires once and the
            // prop is removed in the same frame.
            if (PropList[i].ItemId == 107)
            {
                PropList[i].SurplusTime = 0;
            }
            if (PropList[i].SurplusTime <= 0)
            {
                DeleteEffect(PropList[i]);
                // Removing at i without stepping back means the entry that slides into slot i
                // waits until the next frame.
                PropList.RemoveAt(i);
            }
        }
    }
    /// <summary>
    /// 移除道具特效
    /// </summary>
    /// <param name="prop"></param>
    void DeleteEffect(LadderHigh_Prop_Struct prop)
    {
        // Reverses showEffect per item; for 106 it goes through completeLock, which also zeroes
        // that prop's time and may notify the server.
        switch (prop.ItemId)
        {
            case 105://水炮
                shuipaoProp.SetActive(false);
                break;
            case 106://画面锁定
                completeLock();
                break;

            case 107://视线(转换成舢板显示时间)
                Log4NetUitl.unityLog("完成107");
                break;

            case 108://透明道具
                break;

            case 109://控制道具
                Window<LadderWnd>.Instance.banProp(false);
                break;

            case 110://显示豆子
                rectList.Clear();//清空矩形的数组
                break;
            default:
                Log4NetUitl.unityLogError("道具出现错误");
                break;
        }
    }

    void Update()
    {
        this.updateCutTime();


        // While the lock is up, holding the left button raycasts from the prop camera and marks
        // each newly hit "click" collider; releasing the button wipes the progress, so all points
        // must be joined in one stroke.
        if (isLock)
        {
            if (Input.GetMouseButton(0))
            {
                Ray ray = came.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit))
                {
                    GameObject obj = hit.collider.gameObject;

                    if (obj.tag == "click" && !clickList.Contains(obj))
                    {
                        obj.transform.FindChild("Sprite").gameObject.SetActive(true);
                        clickList.Add(obj);
                        drawALine();
                        // Once the number of distinct hits reaches the layout size, e.g. four for
                        // {2, 4, 6, 8}, the lock completes after half a second.
                        if (clickList.Count >= gameList.Count)
                        {
                            StartCoroutine(yieldLastLine(0.5f));
                        }
                    }
                }
            }
            else
            {
                clearList();
            }
        }
    }

    IEnumerator yieldLastLine(float time)
    {
        yield return new WaitForSeconds(time);
        completeLock();
    }
    void drawALine()
    {
        // Joins the two most recent hits with a cloned line, so the first hit draws nothing.
        if (clickList.Count > 1)
        {
            GameObject copyObj = NGUITools.AddChild(lockProp, obj);
            copyObj.layer = 9;
            copyObj.SetActive(true);
            LineRenderer renderer = copyObj.GetComponent<LineRenderer>();
            if (renderer != null)
            {
                renderer.SetVertexCount(2);
                renderer.SetPosition(0, clickList[clickList.Count - 2].transform.localPosition + new Vector3(0, 0, 0.1f));
                renderer.SetPosition(1, clickList[clickList.Count - 1].transform.localPosition + new Vector3(0, 0, 0.1f));
                lineList.Add(renderer);
                lineList.Add(renderer);
            }
            else
            {
                Log4NetUitl.unityLogError("画线失败");
            }
        }
    }

    /// <summary>
    /// Hides the hit markers and destroys the drawn line objects, leaving the grid ready for a new
    /// attempt.
    /// </summary>
    void clearList()
    {
        for (int i = 0; i < clickList.Count; i++)
        {
            clickList[i].transform.FindChild("Sprite").gameObject.SetActive(false);
        }
        clickList.Clear();

        for (int i = 0; i < lineList.Count; i++)
        {
            Destroy(lineList[i].gameObject);
        }

        lineList.Clear();
    }

    /// <summary>
    /// Reached both when the puzzle is solved and when prop 106 expires: it zeroes that prop's time
    /// so updateCutTime drops it, sends the break-seal packet unless in tutorial mode, then hides
    /// the lock and clears the drawing.
    /// </summary>
    void completeLock()
    {
        if (PropList.Find(p => p.ItemId == 106) != null)
        {
            PropList.Find(p => p.ItemId == 106).SurplusTime = 0;
        }

        //服务器
        if (isServer)
        {
            BreakSealHighMatchCTOS _packet = new BreakSealHighMatchCTOS(
                Singleton<LadderDataManager>.Instance.RegionUUId,
                Singleton<LadderDataManager>.Instance.RoomId);
            LinkWriteOnlyPacket.writeSocketPacket(_packet.getWriteData());
        }
        else
        {
        }

        isLock = false;
        lockProp.SetActive(false);
        clearList();
    }

    /// <summary>
    /// 新手引导，道具使用
    /// </summary>
    /// <param name="itemId"></param>
    public void newBieGuideProp(int itemId)
    {
        // Starts the lock puzzle without a prop entry, so only solving it ends it.
        if (itemId == 106)
        {
            isServer = false;
            Init();
            isLock = true;
            lockProp.SetActive(true);
        }
    }

    //豆子批量缩小数组
    public List<Rect> rectList = new List<Rect>();
    public float offset = 91.0f;
    public Texture tipTex;   // 贴图
    public int x = 0;    // x 坐标
    public int y = 0;    // y 坐标
    public int width = 0;  // 宽度
    public int height = 0; // 高度

    private bool isServer = true;

    void OnGUI()
    {
        if (rectList != null && rectList.Count > 0)
            if (tipTex != null)
            {
                for (int i = 0; i < rectList.Count; i++)
                {
                    Rect tempRect = rectList[i];
                    Rect newRect = new Rect(tempRect);
                    // Each rectangle becomes a square on its shorter side with the same top-left
                    // corner, e.g. 80x50 becomes 50x50.
                    if (tempRect.width > tempRect.height)
                    {
                        newRect.width = tempRect.height;
                    }
                    else
                    {
                        newRect.height = tempRect.width;
                    }
                    GUI.DrawTexture(newRect, tipTex);
                }
            }
    }
}
