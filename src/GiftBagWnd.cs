/*
 * Drives a timed blessing round with a clickable gift bag. Each public method raises a private
 * event whose handler is bound in OnOpen via setEvent and unbound in OnClose, so the calls work
 * only while the window is open. Init puts a tip object under each empty child of a given parent,
 * moves it into tipParent, and starts a 15-second checkTime coroutine; tipClick destroys tips
 * while isHt is true, and the window closes through Complete when the time runs out.
 * ShowGiftControl waits a given time, shows the gift at a random spot for 4 seconds and closes if
 * it is not clicked; a click sends OpenBlessingCTOS with a dungeon id and closes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;

public class GiftBagWnd : Window<GiftBagWnd>
{
    /// <summary>
    /// These private events are the only link between the public methods and their handlers; the
    /// handlers are attached in setEvent and removed in OnClose.
    /// </summary>
    private event Action<Transform> EVE_OnInit;
    private event Action<Transform> EVE_OnChange;
    private event Action EVE_OnComplete;
    private event Action<float> EVE_OnShowControl;
    private event Action EVE_OnShow;
    private event Action<byte> EVE_OnOpen;
    private event Action EVE_OnOver;
    //是否需要完成祝福等待倒计时
    public GameObject mHapplyTimeing;
    //布袋
    private Transform disParent;
    //布袋底部消除容器(消掉的布袋)
    private GameObject tipDisObj;
    //布袋底部容器
    public Transform tipParent;
    //礼物
    private Transform giftBag;

    
    //字典（保存布袋的值，和布袋预制体）
    private Dictionary<GameObject, GameObject> disTipDic = new Dictionary<GameObject, GameObject>();
    //祝福是否已经完成
    public bool isHt = false;
    //是否打开礼物
    public bool isGift = false;
    /// <summary>
    /// The enumerators are kept so that Init and OnClose can stop the same coroutine instances they
    /// started.
    /// </summary>
    private IEnumerator checkTimeRoutine;
    private IEnumerator showControlRoutine;
    
    public void Init(Transform disParent)
    {
        // mHapplyTimeing is assigned only in OnOpen, so a non-null value is taken to mean the
        // window has already been opened.
        bool running = mHapplyTimeing != null;
        if (!running)
        {
            Open();
        }
        isHt = false;
        // The previous countdown is stopped first so that two checkTime coroutines never run at
        // once and close the window early.
        if (checkTimeRoutine != null)
        {
            CoroutinesManager.Instance.StopCoroutine(checkTimeRoutine);
        }
        // Init, Change, ShowGiftControl, ShowGiftBag and OpenGiftBag raise their events without a
        // null check and throw if the handlers are not bound. An open window's tips are cleared
        // and placed again through onChange.
        (running ? EVE_OnChange : EVE_OnInit)(disParent);
    }

    public void Change(Transform disParent)
    {
        EVE_OnChange(disParent);
    }

    public void Complete()
    {
        if (EVE_OnComplete != null)
        {
            EVE_OnComplete();
        }
        
    }

    public void ShowGiftControl(float time)
    {
        // Open runs first so that the handlers are bound before the event is raised.
        Open();
        EVE_OnShowControl(time);
    }

    public void ShowGiftBag()
    {
        if (mHapplyTimeing == null)
        {
            Open();
        }
        EVE_OnShow();
    }

    public void OpenGiftBag(byte type)
    {
        EVE_OnOpen(type);
        // After the packet is sent, Over closes the window, and OnClose stops the pending 4-second
        // showControl coroutine.
        Over();

    }

    public void Over()
    {
        if (EVE_OnOver != null)
        {
            EVE_OnOver();
        }
        
    }


    public override string PrefabName { get { return "GiftBagWnd"; } }

    protected override bool OnOpen()
    {
        if (!Exist)
        {
            return base.OnOpen();
        }
        mHapplyTimeing = Control("HapplyTimeing");
        tipDisObj = Control("tipDisObj");
        tipParent = Control("tipParent").transform;
        giftBag = Control("giftBag").transform;
        setEvent();
        setClickEvent();
        return base.OnOpen();
    }

    /// <summary>
    /// 绑定事件
    /// </summary>
    private void setEvent()
    {
        EVE_OnInit += onInit;
        EVE_OnChange += onChange;
        EVE_OnComplete += onComplete;
        EVE_OnShowControl += onShowControl;
        EVE_OnShow += onShowGift;
        EVE_OnOpen += onOpenGiftBag;
        EVE_OnOver += onOver;
    }

    /// <summary>
    /// 绑定点击事件
    /// </summary>
    private void setClickEvent()
    {
        UIEventListener.Get(giftBag.gameObject).onClick = giftBagClick;
    }


    /// <summary>
    /// 点击礼物之后取值
    /// </summary>
    /// <param name="go"></param>
    private void giftBagClick(GameObject go)
    {
        // The id is the ladder dungeon ID truncated to a byte when LadderWnd exists, 5 when
        // UploadGameRunWnd exists, and 0 otherwise.
        byte debanId = 0;
        if (Window<LadderWnd>.Exist)
        {
            debanId = (byte)LadderDataManager.Instance.Dungeon.ID;
        }
        else if (Window<UploadGameRunWnd>.Exist)
        {

            debanId = 5;
        }
        OpenGiftBag(debanId);
    }

    /// <summary>
    /// 可能多用的结束函数
    /// </summary>
    private void onOver()
    {
        Close();
    }

    /// <summary>
    /// 向服务器发送数据
    /// </summary>
    /// <param name="type"></param>
    private void onOpenGiftBag(byte type)
    {
        OpenBlessingCTOS ctos = new OpenBlessingCTOS(type);
        LinkWriteOnlyPacket.writePacket(Player.Ip,ctos.getWriteData());
    }

    /// <summary>
    /// 显示截图
    /// </summary>
    private void onShowGift()
    {
        // The gift lands at a local x in [-460, 460] and y in [-60, 500].
        onShowGift(-460, 460, 500, -60);
    }

    /// <summary>
    /// 显示截图
    /// </summary>
    private void onShowGift(float left, float right, float up, float down)
    {
        float x = UnityEngine.Random.Range(left,right);
        float y = UnityEngine.Random.Range(down, up);
        Vector3 position = new Vector3(x, y);
        giftBag.gameObject.SetActive(true);
        // The gift's AudioSource is enabled 0.1 seconds later through DelayDo rather than in the
        // same frame.
        DelayDo.DelayDoWithTime("等待隐藏音乐", showMusic, 0.1f);
        giftBag.localPosition = position;
        giftBag.localScale = Vector3.one;
        // The panel is refreshed so that NGUI redraws the gift at its new position and scale.
        giftBag.GetComponentInParent<UIPanel>().Refresh();
    }

    private void showMusic()
    {
        giftBag.GetComponent<AudioSource>().enabled = true;
    }
    
    /// <summary>
    /// 显示布袋掉落
    /// </summary>
    /// <param name="time">掉落时间</param>
    private void onShowControl(float time)
    {
        showControlRoutine = showControl(time);
        CoroutinesManager.Instance.StartCoroutine(showControlRoutine);
    }

    /// <summary>
    /// 显示布袋掉落协程
    /// </summary>
    /// <param name="time">掉落等待时间</param>
    /// <returns></returns>
    private IEnumerator showControl(float time)
    {
        // Sequence: wait time seconds, show the gift, then allow 4 seconds to click it. If isGift
        // is still set, Over closes the window; a click closes it first, and OnClose stops this
        // coroutine.
        yield return new WaitForSeconds(time);
        ShowGiftBag();
        isGift = true;
        //点击礼物的时间4秒
        yield return new WaitForSeconds(4);
        if (isGift)
        {
            isGift = false;
            Over();
        }
    }

    /// <summary>
    /// 界面初始化
    /// </summary>
    /// <param name="disParent">祝福底部布袋容器</param>
    private void onInit(Transform disParent)
    {
        // The parent is cached, and each of its children is a slot that can receive one tip.
        this.disParent = disParent;
        List<GameObject> disPosList = new List<GameObject>();
        for (int i = 0; i < disParent.childCount; i++)
        {
            disPosList.Add(disParent.GetChild(i).gameObject);
        }
        HappyTime(disPosList);
        if (!isHt)
        {
            // Init clears isHt before raising the event, so this branch runs on every Init and the
            // 15-second countdown restarts.
            checkTimeRoutine = checkTime(15);
            CoroutinesManager.Instance.StartCoroutine(checkTimeRoutine);
        }
    }
    

    /// <summary>
    /// 几分钟之后点击礼物
    /// </summary>
    /// <param name="time">需要等待的时间</param>
    /// <returns></returns>
    private IEnumerator checkTime(float time)
    {
        // isHt stays true during the countdown; tipClick only acts then. Complete runs only if
        // nothing cleared isHt during the wait.
        isHt = true;
        yield return new WaitForSeconds(time);
        if (isHt)
        {
            isHt = false;
            Complete();
        }
    }
    
    /// <summary>
    /// 先给祝福者放布袋
    /// </summary>
    /// <param name="disPosList"></param>
    private void HappyTime(List<GameObject> disPosList)
    {
        // Each child with no children of its own gets a new tip from checkDisClick; children that
        // already have children are skipped.
        for (int i = 0; i < disPosList.Count; i++)
        {
            if (checkDisClick(disPosList[i]))
            {
                continue;
            }
        }
    }
    
    /// <summary>
    /// 布袋的预制体在执行start  你可以点击给祝福的人减少布袋
    /// </summary>
    /// <param name="dis"></param>
    public void tipClick(GameObject dis)
    {
        // Clicks before the countdown starts or after it ends are ignored.
        if (!isHt)
        {
            return;
        }
        if (disTipDic.ContainsKey(dis))
        {
            GameObject disTip = disTipDic[dis];
            UnityEngine.Object.Destroy(disTip);
            disTipDic.Remove(dis);
        }
    }


    /// <summary>
    /// 检查子类中是否有预制体
    /// </summary>
    /// <param name="dis"></param>
    /// <returns></returns>
    private bool checkDisClick(GameObject dis)
    {
        // A slot with any child counts as already filled and gets no tip. Tips themselves are
        // moved to tipParent, so they do not make the slot count as filled.
        if (dis.transform.childCount > 0)
        {
            return true;
        }

        GameObject disTip = NGUITools.AddChild(dis, tipDisObj);
        
        // The tip starts active only if its slot is active.
        disTip.SetActive(dis.activeSelf);
        setInitPos(disTip.transform);
        // Dictionary.Add throws on a key that is already present; onChange clears the map before
        // onInit adds entries again.
        disTipDic.Add(dis, disTip);
        return false;
    }

    /// <summary>
    /// 放到布袋的底部
    /// </summary>
    /// <param name="disTip"></param>
    private void setInitPos(Transform disTip)
    {
        // Position and scale are zeroed under the slot, and then the tip is reparented. Assigning
        // Transform.parent keeps the world position, so the tip stays over its slot but now
        // belongs to tipParent.
        disTip.localPosition = Vector3.zero;
        disTip.localScale = Vector3.one;
        disTip.parent = tipParent;
    }
    
    private void onChange(Transform disParent)
    {
        // The map is cleared together with the tips it points to, so tipClick cannot reach
        // destroyed objects.
        disTipDic.Clear();
        desTips();
        onInit(disParent);
    }

    /// <summary>
    /// 删除照片的布袋
    /// </summary>
    private void desTips()
    {
        // Object.Destroy is deferred to the end of the frame, so childCount does not shrink inside
        // this loop and every index stays valid.
        for (int i = 0; i < tipParent.childCount; i++)
        {
            UnityEngine.Object.Destroy(tipParent.GetChild(i).gameObject);
        }
        tipParent.GetComponentInParent<UIPanel>().Refresh();
    }

    private void onComplete()
    {
        Close();
    }


    protected override bool OnClose()
    {
        disTipDic.Clear();
        desTips();
        // Coroutines started from an IEnumerator are stopped through the stored enumerators.
        if (checkTimeRoutine != null)
        {
            // Both coroutines are stopped so that a late Complete or Over cannot run after the
            // window has closed.
            CoroutinesManager.Instance.StopCoroutine(checkTimeRoutine);
            checkTimeRoutine = null;
        }
        if (showControlRoutine != null)
        {
            CoroutinesManager.Instance.StopCoroutine(showControlRoutine);
            showControlRoutine = null;
        }
        // Once unbound, the events without null checks throw if raised before the window is opened
        // again.
        EVE_OnInit -= onInit;
        EVE_OnChange -= onChange;
        EVE_OnComplete -= onComplete;
        EVE_OnShowControl -= onShowControl;
        EVE_OnShow -= onShowGift;
        EVE_OnOpen -= onOpenGiftBag;
        EVE_OnOver -= onOver;
        return base.OnClose();
    }

    /// <summary>
    /// 获取到一个随机的数
    /// </summary>
    /// <param name="count">掉落数量</param>
    /// <param name="aTime">整个掉落的时间</param>
    /// <param name="up"></param>
    /// <param name="down"></param>
    /// <returns></returns>
    public static float getRandomTime(int count, float aTime,float up,float down)
    {
        // The range runs from down to count*aTime - up; for example, count 5, aTime 2, up 3 and
        // down 1 give Random.Range(1, 7).
        float timeCount = count * aTime;
        float result = UnityEngine.Random.Range(down, timeCount - up);
        Log4NetUitl.unityLog(string.Format("随机出的时间为：{0}",result), null);
        return result;
    }

}
