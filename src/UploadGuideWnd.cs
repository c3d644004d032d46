/*
 * Runs an eleven-step tutorial over the upload screens, and every step goes through showGuide(n).
 * Each step first puts back any controls it lifted and swaps the helper panel. It then sets the
 * tip text and position on a full-screen blocker and chooses what click moves it on: the blocker
 * itself, or a real button from UploadPrintWnd or UploadWnd. That button is reparented under the
 * top panel and its click handler is wrapped. A wrapped handler restores the button's original
 * handler before going on, so the button still works after the guide. Step 11 closes the window
 * and reports the guide to GuideManager.
 */
using UnityEngine;
using System.Collections.Generic;
using log4net;
using LitJson;

public class UploadGuideWnd : Window<UploadGuideWnd>
{
    public override string PrefabName { get { return "UploadGuideWnd"; } }
    GameObject mBoxCollider;
    GameObject mGameShows;
    UILabel mLabelShows;
    GameObject mClickContinue;

    GameObject mTopPanel;
    GameObject mScaleGuide;
    GameObject mSilderGuide;
    GameObject mDisGuide;
    UITweener mScalePos1;
    UITweener mScalePos2;
    UITweener mSilderPos1;
    UITweener mAddDis;
    UITweener mDeleteDis;

    /// <summary>
    /// Maps each control lifted into the top panel to the parent it came from, so hideObject2Top
    /// can put it back. Dictionary.Add throws if the same transform is lifted twice before being
    /// returned.
    /// </summary>
    Dictionary<Transform, Transform> mTops = new Dictionary<Transform, Transform>();


    /// <summary>
    /// Helper panel shown for the current step, hidden by the next showGameTrue call; null when the
    /// step has none.
    /// </summary>
    public GameObject mlastPanel;
    /// <summary>
    /// Controls must be looked up before the first step, since every step uses them.
    /// </summary>
    protected override bool OnOpen()
    {
        InitTransform();
        showGuide(1);
        return base.OnOpen();
    }
    void InitTransform()
    {
        mBoxCollider = Control("BoxCollider");
        mGameShows = Control("GameShows");
        mLabelShows = Control("LabelShows").GetComponent<UILabel>();
        mClickContinue = Control("ClickContinue");

        mTopPanel = Control("TopPanel");
        mScaleGuide = Control("ScaleGuide");
        mSilderGuide = Control("SilderGuide");
        mDisGuide = Control("DisGuide");

        mScalePos1 = Control("ScalePos1").GetComponent<UITweener>();
        mScalePos2 = Control("ScalePos2").GetComponent<UITweener>();
        mSilderPos1 = Control("SilderPos1").GetComponent<UITweener>();
        mAddDis = Control("AddDis").GetComponent<UITweener>();
        mDeleteDis = Control("DeleteDis").GetComponent<UITweener>();
    }

    /// <summary>
    /// Order matters: lifted controls go back first, so a step that lifts the same button again
    /// (step 9 after step 8) does not hit a duplicate key in mTops. An unknown index still hides
    /// the lifted controls and helper panel, then only logs.
    /// </summary>
    public void showGuide(int guideIndex)
    {
        hideObject2Top();
        showGameTrue(guideIndex);
        switch (guideIndex)
        {
            case 1:
                welcomeGuide();
                break;
            case 2:
                pictureGuide();
                break;
            case 3:
                ScaleGuide();
                break;
            case 4:
                disContentGuide();
                break;
            case 5:
                silderGuide();
                break;
            case 6:
                addDisGuide();
                break;
            case 7:
                removeDisGuide();
                break;
            case 8:
                disCountContentGuide();
                break;
            case 9:
                commitDisGuide();
                break;
            case 10:
                completeGuide();
                break;
            case 11:
                closeGuide();
                break;
            default:
                Log4NetUitl.unityLog("上传引导进度出错：" + guideIndex);
                break;
        }
    }

    /// <summary>
    /// Opens the upload picture window if it is not open, because step 2 lifts its add button; a
    /// blocker click moves to step 2.
    /// </summary>
    void welcomeGuide()
    {
        if (!Window<UploadPrintWnd>.Exist)
        {
            Window<UploadPrintWnd>.Instance.Open();
        }
        showGameShows(getGuideContent(1), true, getPos(0), (GameObject go) =>
        {
            showGuide(2);
        });
    }

    /// <summary>
    /// Sets no blocker handler and does not wrap the lifted add button, so this class never
    /// advances past step 2 by itself.
    /// </summary>
    public void pictureGuide()
    {
        showGameShows(getGuideContent(2), true, getPos(0), null);
        GameObject go = getGameObject(1);
        showObject2Top(go.transform);
    }

    /// <summary>
    /// Tip sits high (getPos(2)) while the two scale hint tweeners play; a blocker click moves to
    /// step 4.
    /// </summary>
    public void ScaleGuide()
    {
        showGameShows(getGuideContent(3), true, getPos(2), (GameObject go) =>
        {
            showGuide(4);
        });
        U.startPlayTweener(mScalePos1, 3);
        U.startPlayTweener(mScalePos2, 3);
    }

    public void disContentGuide()
    {
        showGameShows(getGuideContent(4), true, getPos(2), (GameObject go) =>
        {
            showGuide(5);
        });
    }

    public void silderGuide()
    {
        showGameShows(getGuideContent(5), true, getPos(2), (GameObject go) =>
        {
            showGuide(6);
        });
        U.startPlayTweener(mSilderPos1, 3);
    }

    /// <summary>
    /// From here the tip sits low (getPos(3)) so it stays clear of the hint tweener that is
    /// running.
    /// </summary>
    public void addDisGuide()
    {
        showGameShows(getGuideContent(6), true, getPos(3), (GameObject go) =>
        {
            showGuide(7);
        });
        U.startPlayTweener(mAddDis, 3);
    }

    public void removeDisGuide()
    {
        showGameShows(getGuideContent(7), true, getPos(3), (GameObject go) =>
        {
            showGuide(8);
        });
        U.startPlayTweener(mDeleteDis, 3);
    }

    public void disCountContentGuide()
    {
        // The upload button of UploadWnd is fetched here and lifted at the end; step 9 lifts the
        // same button again, which works only because showGuide returns it first.
        GameObject go = getGameObject(9);
        UIEventListener listener = UIEventListener.Get(go);
        UIEventListener.VoidDelegate prevClick = listener.onClick;
        // Both a blocker click and a click on the upload button move the guide on, to step 9 and
        // step 10 respectively; each puts the button's own handler back, and the button runs it.
        showGameShows(getGuideContent(8), true, getPos(0), (GameObject go1) =>
        {
            listener.onClick = prevClick;
            showGuide(9);
        });
        listener.onClick = (GameObject go1) =>
        {
            listener.onClick = prevClick;
            showGuide(10);
            if (prevClick != null)
            {
                prevClick(go1);
            }
        };
        showObject2Top(go.transform);
    }

    /// <summary>
    /// The blocker gets no handler in this step, so only the upload button moves the guide on.
    /// </summary>
    public void commitDisGuide()
    {
        showGameShows(getGuideContent(9), true, getPos(0), null);
        GameObject go = getGameObject(9);
        UIEventListener listener = UIEventListener.Get(go);
        UIEventListener.VoidDelegate prevClick = listener.onClick;
        listener.onClick = (GameObject go1) =>
        {
            // Step 11 closes the guide, then the upload button's own handler is put back and run.
            listener.onClick = prevClick;
            showGuide(11);
            if (prevClick != null)
            {
                prevClick(go1);
            }
        };
        showObject2Top(go.transform);
    }

    /// <summary>
    /// Only UploadWnd's close button moves on here; blocker clicks do nothing.
    /// </summary>
    public void completeGuide()
    {
        showGameShows(getGuideContent(10), true, getPos(0), null);
        GameObject go = getGameObject(10);
        UIEventListener listener = UIEventListener.Get(go);
        UIEventListener.VoidDelegate prevClick = listener.onClick;
        listener.onClick = (GameObject go1) =>
        {
            // Step 11 closes the guide, then the button's own handler is put back and run.
            listener.onClick = prevClick;
            showGuide(11);
            if (prevClick != null)
            {
                prevClick(go1);
            }
        };
        showObject2Top(go.transform);
    }

    /// <summary>
    /// Runs inside a wrapped button handler, so the window is already closed when that button's
    /// original handler runs afterwards.
    /// </summary>
    public void closeGuide()
    {
        Window<UploadGuideWnd>.Instance.Close();
        GuideManager.Instance.setGuide("shangchuan", false);
    }

    /// <summary>
    /// Every call replaces the blocker's click handler, and a null clickEvent clears it, so a
    /// handler from an earlier step never carries over.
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

    string getGuideContent(int index)
    {
        switch (index)
        {
            case 1:
                return "欢迎来到自制关卡界面，收集生活中的点点滴滴制作成关卡，以全新的方式分享给大家.";
            case 2:
                return "点击图中的位置，上传一张图片";
            case 3:
                return "通过双指滑动可以缩放图片以及位置";
            case 4:
                return "我们提供了非常丰富的茬点供选择";
            case 5:
                return "向右滑动可以获得更多的茬点";
            case 6:
                return "拖动一个茬点到上图";
            case 7:
                return "点击茬点，移出图片即可删除该点位";
            case 8:
                return "未达到上传条件时，会显示剩余茬点数量";
            case 9:
                return "满足条件后，点击上传即可完成关卡制作。";
            case 10:
                return "点击返回";
        }
        // Indexes without text give an empty tip.
        return string.Empty;
    }

    /// <summary>
    /// Only indexes 1, 9 and 10 map to a control; any other index returns null.
    /// </summary>
    GameObject getGameObject(int index)
    {
        switch (index)
        {
            case 1:
                return Window<UploadPrintWnd>.Instance.Control("UploadAddBtn");
            case 9:
                return Window<UploadWnd>.Instance.Control("Uploadbate");
            case 10:
                return Window<UploadWnd>.Instance.Control("CloseBtn");
        }
        return null;
    }

    /// <summary>
    /// Tip box offsets in local units: 2 moves it 300 up, 3 moves it 300 down, and 1, 0 or any
    /// other index centres it.
    /// </summary>
    Vector2 getPos(int index)
    {
        switch (index)
        {
            case 1:
                return new Vector2(0, 0);
            case 2:
                return new Vector2(0, 300);
            case 3:
                return new Vector2(0, -300);
        }
        return new Vector2(0, 0);
    }

    /// <summary>
    /// Records the original parent, or the one passed in, before reparenting under mTopPanel, then
    /// shows the panel.
    /// </summary>
    void showObject2Top(Transform top, Transform parent = null)
    {
        if (parent == null)
        {
            parent = top.parent;
        }
        mTops.Add(top, parent);
        top.parent = mTopPanel.transform;
        mTopPanel.SetActive(true);
    }

    /// <summary>
    /// Returns every lifted control to its recorded parent, then empties the record and hides the
    /// top panel.
    /// </summary>
    void hideObject2Top()
    {
        if (mTops.Keys.Count > 0)
        {
            foreach (Transform top in mTops.Keys)
            {
                top.parent = mTops[top];
                // Turning the parent off and on again makes Unity call OnDisable then OnEnable on
                // it and its active children after the control is returned.
                mTops[top].gameObject.SetActive(false);
                mTops[top].gameObject.SetActive(true);
            }
            mTops.Clear();
        }
        mTopPanel.SetActive(false);
    }
    public void showGameTrue(int guideIndex)
    {
        if (mlastPanel != null)
        {
            mlastPanel.SetActive(false);
        }
        // Only steps 3 and 5 to 7 have a helper panel. Other steps show none.
        switch (guideIndex)
        {
            case 3:
                mlastPanel = mScaleGuide;
                break;
            case 5:
                mlastPanel = mSilderGuide;

                break;
            case 6:
                mlastPanel = mDisGuide;
                // Steps 6 and 7 share one panel and differ only in which of the two hint tweeners
                // is visible.
                mAddDis.gameObject.SetActive(true);
                mDeleteDis.gameObject.SetActive(false);
                break;
            case 7:
                mlastPanel = mDisGuide;
                mAddDis.gameObject.SetActive(false);
                mDeleteDis.gameObject.SetActive(true);
                break;
            default:
                mlastPanel = null;
                break;
        }
        if (mlastPanel != null)
        {
            mlastPanel.SetActive(true);
        }

    }
}
