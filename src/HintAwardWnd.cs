/*
 * Shows a reward popup that lists items in the child slots under "AwardList". The items can come
 * from item ids, a prebuilt dictionary, one item, or a '|'/'#' string parsed by GetItemBaseDic.
 * Pending rewards collect in mRewardDic, which RewardShow draws and then clears, so each batch is
 * shown once. RewardShowNext instead steps through a list one item at a time in the first slot,
 * rewiring the close button so each click advances until the list is used up. Opening and closing
 * switch the background music, and closing fires an optional callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

class HintAwardWnd : Window<HintAwardWnd>
{
    public GameObject mSpecialEffects1;
    public GameObject mSpecialEffects2;
    public GameObject mAward;
    public GameObject mBtnAwardClose;
    public GameObject mBaoji;
    private GameObject mExchangAudio;
    private AudioSource mUIAnimation;
    /// <summary>
    /// Set to true only by BtnAwardCloseClick.
    /// </summary>
    public bool isClose = false;

    List<Transform> mAwardList = new List<Transform>();

    Dictionary<ItemBase, int> mRewardDic;//有时可能会不止一种物品奖励

    /// <summary>
    /// Builds a new list from the dictionary keys on every read, so slot i and mRewardList[i] agree
    /// only while the dictionary is unchanged; null when no dictionary exists.
    /// </summary>
    private List<ItemBase> mRewardList
    {
        get
        {
            if (mRewardDic == null)
            {
                return null;
            }
            return mRewardDic.Keys.ToList();
        }
    }


    public override string PrefabName
    {
        get
        {
            return "HintAwardWnd";
        }
    }

    protected override bool OnOpen()
    {
        AudioSourceManager.Instance.UpdateMusicSetting(string.Empty, true,0.8f);
        Init();
        BtnInit();
        return base.OnOpen();
    }
    /// <summary>
    /// Looks up the child controls; the slot order in mAwardList follows the child order of
    /// "AwardList".
    /// </summary>
    private void Init()
    {
        mExchangAudio = Control("ExchangAudio");
        mUIAnimation = Control("UIAnimation").GetComponent<AudioSource>();
        mBaoji = Control("Baoji");
        mSpecialEffects1 = Control("SpecialEffects1");
        mSpecialEffects2 = Control("SpecialEffects2");
        mAward = Control("Award");
        mBtnAwardClose = Control("BtnAwardClose");
        // Hidden here; BtnInit then passes it to PublicMethod.Delay with a 0.5 second delay.
        mBtnAwardClose.SetActive(false);
        Transform Allmt = Control("AwardList").transform;
        for (int i = 0; i < Allmt.childCount; i++)
        {
            mAwardList.Add(Allmt.GetChild(i));
        }
        Allmt = null;
    }
    private void BtnInit()
    {
        PublicMethod.Instance.StartCoroutine(PublicMethod.Instance.Delay(mBtnAwardClose, 0.5f));
        UIEventListener.Get(mBtnAwardClose).onClick = NextICloseBtn;
        HeartMessage.Instance.TGP();
    }
    /// <summary>
    /// 关闭按钮
    /// </summary>
    public void BtnAwardCloseClick(GameObject go)
    {
        isClose = true;
        Hide();
    }
    public void AddItem2Dic(int goodsId, int num)
    {
        ItemBase item = ItemBaseManager.Instance.GetItem(goodsId);
        AddItem2Dic(item, num);
    }

    /// <summary>
    /// A null item is skipped, and so is an item already present, so the first count wins: adding
    /// an item with 3 and then with 5 keeps 3.
    /// </summary>
    public void AddItem2Dic(ItemBase item, int num)
    {
        if (mRewardDic == null)
        {
            mRewardDic = new Dictionary<ItemBase, int>();
        }

        if (item != null && !mRewardDic.ContainsKey(item))
        {
            mRewardDic.Add(item, num);
        }
    }

    public void RewardShow(List<GoodsList_Struct> goodsList)
    {
        foreach (var goods in goodsList)
        {
            AddItem2Dic(goods.Itemid, goods.ItemNum);
        }
        RewardShow();
    }

    /// <summary>
    /// Keeps the caller's dictionary by reference, so the Clear in RewardShow empties the caller's
    /// dictionary too.
    /// </summary>
    public void RewardShow(Dictionary<ItemBase, int> dic)
    {
        mRewardDic = dic;
        RewardShow();
    }

    public void RewardShow(ItemBase item, int num)
    {
        if (mRewardDic == null)
        {
            mRewardDic = new Dictionary<ItemBase, int>();
        }
        // Unlike AddItem2Dic, Add throws if the item is already pending.
        mRewardDic.Add(item, num);
        RewardShow();
    }

    public void RewardShow()
    {
        // With nothing pending, the window is closed if it exists and nothing is drawn.
        if (mRewardList == null || mRewardList.Count < 1)
        {
            if (Window<HintAwardWnd>.Exist)
            {
                Window<HintAwardWnd>.Instance.Close(true);
            }
            return;
        }

        Open();
        for (int i = 0; i < mAwardList.Count; i++)
        {
            // Slots past the reward count are hidden, and rewards past the slot count are not
            // drawn: with 2 rewards and 3 slots, slots 0 and 1 show and slot 2 hides.
            mAwardList[i].gameObject.SetActive(mRewardList.Count > i);
            if (mRewardList.Count > i)
            {
                mAwardList[i].transform.localPosition = new Vector3(U.getCenterPosition(i, mRewardList.Count, 130), 0, 0);
                ItemRewardShow(mRewardList[i], mAwardList[i]);
            }
        }
        // Clearing must come after the loop, because ItemRewardShow reads each count from the
        // dictionary.
        mRewardDic.Clear();

        mRewardDic = null;
    }

    /// <summary>
    /// Fills only slot 0 from the given strings; type 1 also turns on the Baoji object after one
    /// second.
    /// </summary>
    public void RewardShow(string spriteName, string count, string IconName,int type)
    {
        Open();
        for (int i = 0; i < mAwardList.Count; i++)
        {
            mAwardList[i].gameObject.SetActive(i == 0);
            if (i == 0)
            {
                mAwardList[i].transform.localPosition = new Vector3(U.getCenterPosition(i, 1, 100), 0, 0);
                mAwardList[i].transform.GetComponent<UISprite>().spriteName = spriteName;
                mAwardList[i].transform.FindChild("AwardNumLabel").GetComponent<UILabel>().text = count;
                mAwardList[i].transform.FindChild("AwardNameLabel").GetComponent<UILabel>().text = IconName;
            }
        }
        if (type ==1)
        {
            DelayDo.DelayDoWithTime("等待展示", showAward, 1f);
        }
        // While ExchangeWnd is open, the animation clip is removed and the exchange audio object
        // is shown in its place.
        if (Window<ExchangeWnd>.Exist)
		{
            mUIAnimation.clip = null;
            mExchangAudio.SetActive(true);
		}
    }
    void showAward()
    {
        if (mBaoji != null)
        {
            mBaoji.SetActive(true);
        }
       
    }


    void ItemRewardShow(ItemBase itemBase, Transform transform)
    {
        int rewardNum = 0;
        // The label gets an "X" before the count (5 becomes "X5"), and each shown reward is
        // reported to TalkingData with its id and count.
        if (mRewardDic.TryGetValue(itemBase, out rewardNum))
        {
            transform.GetComponent<UISprite>().spriteName = itemBase.Icon;
            transform.FindChild("AwardNumLabel").GetComponent<UILabel>().text = "X" + rewardNum;
            transform.FindChild("AwardNameLabel").GetComponent<UILabel>().text = itemBase.Name;
            TalkingDataHelper.Instance.OnReward((int)itemBase.Id, "任务 成就 转盘奖励", (int)rewardNum);
        }
    }

    /// <summary>
    /// 关闭界面
    /// </summary>
    void NextICloseBtn(GameObject go)
    {
        // Opens UpdateNewExpWnd, closes this window and drops any pending rewards.
        UpdateNewExpWnd.OpenWnd(go);

        Window<HintAwardWnd>.Instance.Close(true);

        mRewardDic = null;
    }

    /// <summary>
    /// 获取物品Dic
    /// </summary>
    /// <param name="rewardGoals"></param>
    /// <returns></returns>
    public static Dictionary<ItemBase, int> GetItemBaseDic(string rewardGoals)
    {
        Dictionary<ItemBase, int> itemBases = new Dictionary<ItemBase, int>();

        if (rewardGoals.IndexOf('|') >= 0)
        {
            string[] goals = rewardGoals.Split('|');
            for (int i = 0; i < goals.Length; i++)
            {
                string[] goal = goals[i].Split('#');
                if (goal.Length >= 2)
                {
                    int itemId = int.Parse(goal[0]);
                    int itemNum = int.Parse(goal[1]);
                    ItemBase item = ItemBaseManager.Instance.GetItem(itemId);
                    itemBases.Add(item, itemNum);
                }
            }
        }
        else
        {
            // Without '|', the whole string is read as one entry.
            string[] goal = rewardGoals.Split('#');

            if (goal.Length >= 2)
            {
                int itemId = int.Parse(goal[0]);
                int itemNum = int.Parse(goal[1]);
                ItemBase item = ItemBaseManager.Instance.GetItem(itemId);
                itemBases.Add(item, itemNum);
            }
        }
        return itemBases;

    }
    protected override bool OnClose()
    {
        // Restores "BackMusic2" before the optional OnCloseEvent callback runs.
        AudioSourceManager.Instance.UpdateMusicSetting("BackMusic2",true,0.8f);
		if (OnCloseEvent!=null)
		{
            OnCloseEvent();
		}
        return base.OnClose();
    }

    public delegate void onClose();

    public onClose OnCloseEvent;

    /// <summary>
    /// Index into emailList of the item shown now.
    /// </summary>
    int showIndex = 0;
    public List<GoodsList_Struct> emailList = new List<GoodsList_Struct>();   
    /// <summary>
    /// An empty list closes the window at once.
    /// </summary>
    public void RewardShowNext(List<GoodsList_Struct> emailList)
    {
        this.emailList = emailList;
        showIndex = 0;
         Open();
         NextRewardShow((emailList.Count>0));
    }

    /// <summary>
    /// isOver is true while showIndex points to a valid entry; the caller computes it from the
    /// index and the list count.
    /// </summary>
    private void NextRewardShow(bool isOver)
    {
        if (isOver)
        {
            //添加单个物品展示
            ItemBase item = ItemBaseManager.Instance.GetItem(emailList[showIndex].Itemid);
            RewardNext(item, emailList[showIndex].ItemNum);
            try
            {
                if(showIndex<emailList.Count)
                {
                    // Replaces the NextICloseBtn handler set by BtnInit, so the button advances
                    // through the list instead of closing.
                    UIEventListener.Get(mBtnAwardClose).onClick = ShowNext;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        else
        {
            Close(true);
        }
    }

    /// <summary>
    /// For a list of 3, the first click shows index 1, the second shows index 2, and the third
    /// closes the window.
    /// </summary>
    private void ShowNext(GameObject go)
    {
        showIndex++;
        NextRewardShow(showIndex < emailList.Count);
        if(showIndex<emailList.Count)
        {
            // Hides the animation object and shows it again after half a second through shouWait.
            mUIAnimation.gameObject.SetActive(false);
            DelayDo.DelayDoWithTime("...", shouWait, 0.5f);
        }
    }

    void shouWait()
    {
        mUIAnimation.gameObject.SetActive(true);
    }

    /// <summary>
    /// Reads slots 1 and 2, so it expects at least three slots. It draws in slot 0 only and shows
    /// the count without the "X" prefix.
    /// </summary>
    public void RewardNext(ItemBase item, int num)
    {
        mAwardList[1].gameObject.SetActive(false);
        mAwardList[2].gameObject.SetActive(false);
        mAwardList[0].transform.localPosition = new Vector3(U.getCenterPosition(0, 1, 130), 0, 0);
        mAwardList[0].transform.GetComponent<UISprite>().spriteName = item.Icon;
        mAwardList[0].transform.FindChild("AwardNumLabel").GetComponent<UILabel>().text = num.ToString();
        mAwardList[0].transform.FindChild("AwardNameLabel").GetComponent<UILabel>().text = item.Name;
    }
}

/// <summary>
/// On every physics step while the first touch is moving, turns the object so its local up axis
/// points away from the pointer on screen.
/// </summary>
public class IputXuanzhuan : MonoBehaviour
{
	
	void FixedUpdate()
	{
		if(Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved)
		{
			Vector3 pos = Input.mousePosition;
			Vector3 dir = (pos - Camera.main.WorldToScreenPoint(transform.position));
			// Zeroing z keeps the direction in the screen plane before normalizing.
			dir.z = 0;
			dir = dir.normalized;
			
			transform.up = -dir;
		}
	}


}
