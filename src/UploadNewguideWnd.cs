/*
 * Runs the upload tutorial overlay shown over UploadWnd. showGuide(step) resets the overlay and
 * reads the next step id, bubble position and text key from the NewLManager table. It then wires a
 * click on the full-screen BoxCollider mask to continue. Most steps chain straight to the next
 * step id. Others dim the mask, hide the text bubble, can play an animation, and move a target
 * control from UploadWnd onto TopPanel so it draws above the mask. Moved controls are recorded in
 * _mTops and put back by hideObject2Top, which InIt runs before each step.
 */
using UnityEngine;
using System.Collections.Generic;
public class UploadNewguideWnd : Window<UploadNewguideWnd>
{
    /// <summary>
    /// Full-screen mask whose click advances the guide. Its alpha is 0.9 while text is shown and
    /// 0.1 while a target is highlighted.
    /// </summary>
    GameObject mBoxCollider; //view界面蒙版
    GameObject mGameShows;
    UILabel mLabelShows;
    GameObject mClickContinue; //点击继续
    GameObject mTopPanel;
    GameObject mSilderGuide;
    GameObject OnclickDian;
    /// <summary>
    /// The step-specific panel currently shown; showGameTrue hides it before selecting another.
    /// </summary>
    public GameObject mlastPanel = null; //记录最后一个UI
    /// <summary>
    /// Maps each control moved onto TopPanel to its original parent so it can be put back.
    /// </summary>
    Dictionary<Transform, Transform> _mTops = new Dictionary<Transform, Transform>();
    #region ui生命周期
    public override string PrefabName
    {
        get { return "UploadNewguideWnd"; }
    }
    protected override bool OnOpen()
    {
        InitTransform();
        return base.OnOpen();
    }
    void InitTransform()
    {
        mBoxCollider = Control("BoxCollider");
        mGameShows = Control("GameShows");
        mLabelShows = Control("LabelShows").GetComponent<UILabel>();
        mClickContinue = Control("ClickContinue");
        mTopPanel = Control("TopPanel");
        mSilderGuide = Control("SilderGuide");
    }
    #endregion
    /// <summary>
    /// Each step switches on only what it needs, so this reset runs first. It hides the optional
    /// markers, stops any running animation, puts moved controls back and sets the step panel.
    /// </summary>
    public void InIt(int guideIndex)
    {
        Control("UploadNewguideUI").SetActive(true);
        Control("UploadNewguideUI").GetComponent<Animation>().Stop();
        Control("AddDis").SetActive(false);
        Control("DeleteDis").SetActive(false);
        Control("xiaoshou").SetActive(false);
        Control("GameShows").SetActive(true);
        Control("SpritePos2").SetActive(false);
        Control("SilderPos1").SetActive(false);
        Control("dian").SetActive(false);
        Control("shangchuan").SetActive(false);
        mBoxCollider.GetComponent<UISprite>().color = new Color(1, 1, 1, 0.9f);
        hideObject2Top();
        showGameTrue(guideIndex);
    }
    public void showGuide(int guideIndex)
    {
        InIt(guideIndex);
        // Step 90 ends the tutorial. It clears the "shangchuan" flag, closes the overlay and returns
        // before any table lookup for that index.
        if (guideIndex == 90) //如果是最后一步新增的上传引导 关闭
        {
            Singleton<GuideManager>.Instance.setGuide("shangchuan", false);
            DeClose();
            return;
        }
        // All four values come from the same table row. Steps is the follow-up step id used by the
        // click handlers, and Local is the bubble position code given to getPos.
        int did = Singleton<NewLManager>.Instance.GetItem(guideIndex).Steps;
        string animation = Singleton<NewLManager>.Instance.GetItem(guideIndex).Animation;
        int time = Singleton<NewLManager>.Instance.GetItem(guideIndex).Time;
        int local = Singleton<NewLManager>.Instance.GetItem(guideIndex).Local;
        switch (guideIndex)
        {
            // Step 81 shows the dian marker with the text. A mask click calls showGuide with row
            // 81's Steps value, and its InIt hides dian again.
            case 81:
                Control("dian").SetActive(true);
                showGameShows(getGuideContent(guideIndex), true, getPos(local), delegate(GameObject go) { showGuide(did); });
                break;
            // Steps 82 to 84 first clear the mask click so a second click cannot advance, then
            // switch to a highlight mode; no further step is started from these handlers.
            case 82:
                showGameShows(getGuideContent(guideIndex), true, getPos(local), delegate(GameObject go)
                {
                    UIEventListener.Get(mBoxCollider).onClick = null;
                    UploadNewguideWndid14();
                });
                break;
            case 83:
                showGameShows(getGuideContent(guideIndex), true, getPos(local), delegate(GameObject go)
                {
                    UIEventListener.Get(mBoxCollider).onClick = null;
                    UploadNewguideWndid15();
                });
                break;
            case 84:
                showGameShows(getGuideContent(guideIndex), true, getPos(local), delegate(GameObject go)
                {
                    UIEventListener.Get(mBoxCollider).onClick = null;
                    UploadNewguideWndid16();
                });
                break;
            // Step 85 moves Uploadbate above the mask but still advances on a mask click; the next
            // InIt puts the control back.
            case 85:
                showGameShows(getGuideContent(guideIndex), true, getPos(local), delegate(GameObject go) { showGuide(did); });
                OnclickDian = getGameObject(16);
                showObject2Top(OnclickDian.transform);
                break;
            // Step 86 ends the overlay on click: it shows shangchuan, then NewGuide15 puts moved
            // controls back and hides UploadNewguideUI without closing the window.
            case 86:
                showGameShows(getGuideContent(guideIndex), true, getPos(local), delegate(GameObject go) 
                {
                    Control("shangchuan").SetActive(true);
                    NewGuide15();
                });
                break;
            // Step 87 moves Uploadbate before showing the text. Its click clears the mask handler
            // and calls UploadNewguideWndid18, which has an empty body, so the control stays on
            // top.
            case 87:
                Control("shangchuan").SetActive(true);
                OnclickDian = getGameObject(18);
                showObject2Top(OnclickDian.transform);
                showGameShows(getGuideContent(guideIndex), true, getPos(local), delegate(GameObject go)
                {
                    UIEventListener.Get(mBoxCollider).onClick = null;
                    UploadNewguideWndid18();
                });
                break;
            default:
                showGameShows(getGuideContent(guideIndex), true, getPos(local), delegate(GameObject go) { showGuide(did); });
                break;
        }
    }

    /// <summary>
    /// Closes only when the shangchuan flag reads false; showGuide(90) sets that flag false just
    /// before calling here.
    /// </summary>
    public void DeClose() 
    {
        if (!Singleton<GuideManager>.Instance.getGuide("shangchuan"))
        {
            Close(true);
        }
    }
    #region 引导界面事件
    void UploadNewguideWndid18()
    {

    }
    /// <summary>
    /// Highlight for the delete list: mask alpha drops to 0.1, the bubble is hidden,
    /// UploadNewGuideDelete plays, and the child named 24 of DifferentSpriteList moves above the
    /// mask.
    /// </summary>
    void UploadNewguideWndid16()
    {
        mBoxCollider.GetComponent<UISprite>().color = new Color(1, 1, 1, 0.1f);
        Control("GameShows").SetActive(false);
        Control("UploadNewguideUI").GetComponent<Animation>().Play("UploadNewGuideDelete");
        OnclickDian = getGameObject(15).transform.FindChild("24").gameObject;
        showObject2Top(OnclickDian.transform);
    }
    /// <summary>
    /// Same pattern as the delete variant, but using PixelList and the UploadNewGuideAdd animation.
    /// </summary>
    void UploadNewguideWndid15()
    {
        mBoxCollider.GetComponent<UISprite>().color = new Color(1, 1, 1, 0.1f);
        Control("GameShows").SetActive(false);
        Control("UploadNewguideUI").GetComponent<Animation>().Play("UploadNewGuideAdd");
        OnclickDian = getGameObject(14).transform.FindChild("24").gameObject;
        showObject2Top(OnclickDian.transform);
    }
    /// <summary>
    /// Highlights TwoBtn and shows xiaoshou instead of playing an animation.
    /// </summary>
    void UploadNewguideWndid14()
    {
        OnclickDian = getGameObject(13);
        showObject2Top(OnclickDian.transform);
        mBoxCollider.GetComponent<UISprite>().color = new Color(1, 1, 1, 0.1f);
        Control("GameShows").SetActive(false);
        Control("xiaoshou").SetActive(true);
    }
    public void NewGuide14()
    {

    }
    public void NewGuide15()
    {
        hideObject2Top();
        Control("UploadNewguideUI").SetActive(false);
    }
    /// <summary>
    /// Unlike DeClose, this closes without checking the flag and then clears it.
    /// </summary>
    public void closeGuide()
    {
        Close(true);
        Singleton<GuideManager>.Instance.setGuide("shangchuan", false);
    }
    #endregion
    #region ui逻辑操作方法
    /// <summary>
    /// The mask click is set again on each call, so only the latest step's handler is active. A
    /// null handler leaves the mask blocking clicks with no action.
    /// </summary>
    public void showGameShows(string content, bool isShowClickContinue, Vector2 gameShowsPos, UIEventListener.VoidDelegate clickEvent)
    {
        mBoxCollider.SetActive(true);
        mLabelShows.text = content;
        mClickContinue.SetActive(isShowClickContinue);
        mGameShows.transform.localPosition = gameShowsPos;
        if (clickEvent != null)
        {
            UIEventListener.Get(mBoxCollider).onClick = clickEvent;
        }
        else
        {
            UIEventListener.Get(mBoxCollider).onClick = null;
        }
    }
    /// <summary>
    /// 提示的内容
    /// </summary>
    /// <returns></returns>
    private string getGuideContent(int guideId)
    {
        string content = string.Empty;
        // The step row gives a language key, and LanguagesManager turns that key into the
        // displayed text.
        string contentKey = Singleton<NewLManager>.Instance.GetItem(guideId).Desc;
        content = Singleton<LanguagesManager>.Instance.GetItem(contentKey);
        return content;
    }
    /// <summary>
    /// 获取引导对应的gameObject
    /// </summary>
    /// <returns></returns>
    GameObject getGameObject(int index)
    {
        // Every lookup goes through Window<UploadWnd>.Instance, and any index not listed returns
        // null.
        GameObject findObject = null;
        switch (index)
        {
            case 9:
                findObject = Window<UploadWnd>.Instance.Control("Uploadbate"); //上传单击
                break;
            case 10:
                findObject = Window<UploadWnd>.Instance.Control("CloseBtn"); 
                break;
            case 13:
                findObject = Window<UploadWnd>.Instance.Control("TwoBtn");
                break;
            case 14:
                findObject = Window<UploadWnd>.Instance.Control("PixelList");
                break;
            case 15:
                findObject = Window<UploadWnd>.Instance.Control("DifferentSpriteList");
                break;
            case 16:
                findObject = Window<UploadWnd>.Instance.Control("Uploadbate");
                break;
            case 18:
                findObject = Window<UploadWnd>.Instance.Control("Uploadbate");
                break;
        }
        return findObject;
    }
    /// <summary>
    /// 获取每个步骤的位置1-在上 2-在下 
    /// </summary>
    /// <returns></returns>
    private Vector2 getPos(int index)
    {
        // Local code 1 places the bubble at y 325, 2 at y -300, and any other value at (0, 0).
        Vector2 vec = new Vector2();
        switch (index)
        {
            case 1:
                vec = new Vector2(0, 325);
                break;
            case 2:
                vec = new Vector2(0, -300);
                break;
            default:
                vec = new Vector2(0, 0);
                break;
        }
        return vec;
    }
    /// <summary>
    /// Dictionary.Add throws on a duplicate key, so a control has to be put back by hideObject2Top
    /// before it can be moved again.
    /// </summary>
    void showObject2Top(Transform top, Transform parent = null)
    {
        if (parent == null)
        {
            parent = top.parent;
        }
        _mTops.Add(top, parent);
        top.parent = mTopPanel.transform;
        mTopPanel.SetActive(true);
    }
    /// <summary>
    /// 将挪到上面的对象移动回下面
    /// </summary>
    void hideObject2Top()
    {
        if (_mTops.Keys.Count > 0)
        {
            foreach (Transform top in _mTops.Keys)
            {
                // After the original parent is restored, the parent is deactivated and reactivated
                // so its components run their enable handling with the child back in place.
                top.parent = _mTops[top];

                _mTops[top].gameObject.SetActive(false);
                _mTops[top].gameObject.SetActive(true);
            }
            // The clear comes after the loop so the dictionary is not changed while it is being
            // enumerated.
            _mTops.Clear();
        }
        mTopPanel.SetActive(false);
    }
    /// <summary>
    /// 根据引导步骤显示特有面板
    /// </summary>
    /// <param name="guideIndex"></param>
    public void showGameTrue(int guideIndex) 
    {
        // Only step 5 selects a panel, SilderGuide; whatever panel was shown before is hidden
        // first.
        if (mlastPanel != null) //关闭最后一个UI
        {
            mlastPanel.SetActive(false);
        }
        switch (guideIndex) //不同引导步骤展示不同UI
        {
            case 5:
                mlastPanel = mSilderGuide;
                break;
        }
        if (mlastPanel != null)
        {
            mlastPanel.SetActive(true);
        }
    }
    #endregion
}
