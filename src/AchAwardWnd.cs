/*
 * Shows completed achievements one at a time in a reward popup and claims each one from the server
 * as the player dismisses it. RewardShowNext opens the window, stores the id list, starts at index
 * zero and calls NextRewardShow. NextRewardShow fills the popup for the current id and wires the
 * award button to ShowNext. ShowNext sends the claim packet for the current id and advances
 * showIndex. It then shows the next entry, or closes the window once the list is used up.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

internal class AchAwardWnd : Window<AchAwardWnd>
{
    public GameObject mAward;
    public GameObject mBtnAwardClose;
    private GameObject mBtnClose;
    private GameObject mExchangAudio;
    private AudioSource mUIAnimation;

    public bool isClose = false;
    
    /// <summary>
    /// Filled from the children of AwardList in Init. RewardNext writes index 0 and hides 1 and 2,
    /// so AwardList needs at least three children.
    /// </summary>
    private List<Transform> mAwardList = new List<Transform>();

    private Dictionary<ItemBase, int> mRewardDic;

    private List<ItemBase> mRewardList { get { return mRewardDic.Keys.ToList(); } }

    public delegate void onClose();
    public onClose OnCloseEvent;

    int showIndex;
    public override string PrefabName
    {
        get { return "AchAwardWnd"; }
    }

    protected override bool OnOpen()
    {
        Init();
        BtnInit();
        return base.OnOpen();
    }

    private void Init()
    {
        mExchangAudio = Control("ExchangAudio");
        mUIAnimation = Control("UIAnimation").GetComponent<AudioSource>();

        mAward = Control("Award");
        mBtnAwardClose = Control("BtnAwardClose");
        mBtnClose = Control("BtnClose");
        Transform tempTransform = Control("AwardList").transform;
        // Cleared first because Init runs on every open; without it, each reopen would append the
        // same slots again.
        mAwardList.Clear();
        for (int i = 0; i < tempTransform.childCount; i++)
        {
            mAwardList.Add(tempTransform.GetChild(i));
        }
    }

    private void BtnInit()
    {
        //延时等待按钮点击
        PublicMethod.Instance.StartCoroutine(PublicMethod.Instance.Delay(mBtnClose, 0.5f));

        // The close button opens UpdateNewExpWnd with the clicked object before this window
        // closes.
        UIEventListener.Get(mBtnClose).onClick = NextICloseBtn;

        HeartMessage.Instance.TGP();
    }

    private void NextICloseBtn(GameObject go)
    {
         UpdateNewExpWnd.OpenWnd(go);
         Close(true);
    }
    public List<int> emailList = new List<int>();
    /// <summary>
    /// Does nothing for an empty list. showIndex is reset so each new list starts from its first
    /// entry.
    /// </summary>
    public void RewardShowNext(List<int>  emailLists)
    {
        Debug.LogError(emailLists.Count);
        if (emailLists.Count>0)
        {
            Open();
            emailList = emailLists;
            showIndex = 0;
            NextRewardShow(emailLists.Count>0?true:false);
        }
    }


    private void NextRewardShow(bool isOver)
    {
        if (isOver)
        {
            // The achievement's Items field is '#'-separated, with part 0 the item id and part 1
            // the count. For example, "1001#50" shows item 1001 with a count of 50.
            string[] data= AchievementManager.Instance.GetItem(emailList[showIndex]).Items.Split('#');
            int itemId = int.Parse(data[0]);
            ItemBase Item = ItemBaseManager.Instance.GetItem(itemId);

            string ChengJiuDaCheng = "成就达成：";
            ChengJiuDaCheng = LocalizationUtil.getKey(ChengJiuDaCheng);
            string ChengJiuDaChengNeirong = AchievementManager.Instance.GetItem(emailList[showIndex]).Desc;
            ChengJiuDaChengNeirong = LocalizationUtil.getKey(ChengJiuDaChengNeirong);
            // The achievement text joins the localized prefix, the localized description and the
            // achievement's Schedule. RewardNext then prepends another "X" to it.
            RewardNext(Item, int.Parse(data[1]), ChengJiuDaCheng + ChengJiuDaChengNeirong + " X " + AchievementManager.Instance.GetItem(emailList[showIndex]).Schedule.ToString());
            if (showIndex < emailList.Count)
            {
                UIEventListener.Get(mBtnAwardClose).onClick = ShowNext;
            }
        }
        else
        {
           Close(true);
        }
    }

    private void ShowNext(GameObject go)
    {
        // Claims the entry that is currently shown before advancing, sending its TaskType narrowed
        // to sbyte together with its id.
        getAward((sbyte)AchievementManager.Instance.GetItem(emailList[showIndex]).TaskType, emailList[showIndex]);
        showIndex++;
        // With a three-id list, the third click raises showIndex to 3, passes false and closes the
        // window.
        NextRewardShow(showIndex < emailList.Count);
        if (showIndex < emailList.Count)
        {
            // When another entry follows, the UIAnimation object is deactivated here and
            // reactivated by shouWait after 0.5 seconds.
            mUIAnimation.gameObject.SetActive(false);
            DelayDo.DelayDoWithTime("等待", shouWait, 0.5f);
        }
    }

    private void shouWait()
    {
        mUIAnimation.gameObject.SetActive(true);
    }

    public void RewardNext(ItemBase item, int num, string content)
    {
        // Only slot 0 carries a reward (icon, count and name); slots 1 and 2 are hidden for every
        // entry.
        mAwardList[1].gameObject.SetActive(false);
        mAwardList[2].gameObject.SetActive(false);
        mAwardList[0].transform.localPosition = new Vector3(U.getCenterPosition(0, 1, 130f), 0, 0);
        mAwardList[0].transform.GetComponent<UISprite>().spriteName = item.Icon;
        mAwardList[0].transform.FindChild("AwardNumLabel").GetComponent<UILabel>().text = num.ToString();
        mAwardList[0].transform.FindChild("AwardNameLabel").GetComponent<UILabel>().text = item.Name;
        this.Control("AchLabel").GetComponent<UILabel>().text = "X" + content;
    }

    private void getAward(sbyte TaskType, int id)
    {
        CompleteAchievementCOTS cts = new CompleteAchievementCOTS(TaskType, id);
        LinkWriteOnlyPacket.writePacket(Player.Ip, cts.getWriteData());
    }
}
