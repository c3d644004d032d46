/*
 * Drives one row of the daily task list from a DailyTask_Struct. updateUI stores the struct, finds
 * the child controls on first use, looks up the configured DailyTask by id and redraws the row.
 * The redraw sets the icon, reward slots and progress, plus a button whose look and click action
 * depend on Done_state and Receive_state. The details button hands this row to
 * DailyTaskWnd.RewardDetails.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SingleTask : MonoBehaviour
{
    private UILabel mTaskNameLab;
    private UISlider mProgressBar;
    private UILabel mProgressLab;
    public UILabel mTaskProgressLab;
    private GameObject mComeOnTaskBtn;
    private GameObject mTaskDetails;
    private UISprite iconSpr;
    private Transform awardListTr;
    private DailyTask mDailyTask;

    private DailyTask_Struct mTaskStruct;

    public int TaskID;
    private GameObject mBG;
    private void initControl()
    {
        mBG = transform.FindChild("TaskProSprite/BG").gameObject;
        mTaskNameLab = transform.FindChild("TaskName").GetComponent<UILabel>();
        mProgressBar = transform.FindChild("ProgressBar").GetComponent<UISlider>();
        mProgressLab = transform.FindChild("ProgressBar/ProgressBarNumber").GetComponent<UILabel>();
        mTaskProgressLab = transform.FindChild("TaskProSprite/TaskProgressLab").GetComponent<UILabel>();
        mComeOnTaskBtn = transform.FindChild("TaskProSprite").gameObject;
        mTaskDetails = transform.FindChild("TaskDetails").gameObject;
        UIEventListener.Get(mTaskDetails).onClick = (go) => 
        {
            DailyTaskWnd.Instance.RewardDetails(this);
        };
        iconSpr = transform.FindChild("Icon").GetComponent<UISprite>();
        awardListTr = transform.FindChild("AwardList");
    }

    public void updateUI(DailyTask_Struct dailyTask)
    {
        mTaskStruct = dailyTask;
        TaskID = dailyTask.TaskId;
        // mTaskDetails acts as the initialised flag, so controls are looked up only once per row
        // even when updateUI is called repeatedly.
        if (mTaskDetails==null)
        {
            initControl();
        }
        
        mDailyTask = DailyTaskManager.Instance.GetItem(TaskID);
        UpdateTaskUI();
    }

    void UpdateTaskUI()
    {
        iconSpr.spriteName = mDailyTask.Icn1;
        updateAward();
        mTaskNameLab.text = mDailyTask.Desc;
        // The float cast keeps the division from truncating: CurrNum 2 with schedule 5 gives 0.4
        // and "2/5".
        mProgressBar.value = (float)mTaskStruct.CurrNum / mDailyTask.schedule;
        mProgressLab.text = mTaskStruct.CurrNum + "/" + mDailyTask.schedule;
        // aa is true only for a task that is both finished and received, and only then is the BG
        // overlay shown.
        bool aa = mTaskStruct.Done_state == 2 && mTaskStruct.Receive_state == 1;
        mBG.GetComponent<UISprite>().spriteName = LocalizationUtil.GetLocalizationIMG(3,mBG.GetComponent<UISprite>().spriteName);
        mBG.SetActive(aa);
        // The collider is re-enabled before the state branches, so a row last drawn as received
        // becomes clickable again if its state changes.
        mComeOnTaskBtn.GetComponent<BoxCollider>().enabled = true;
        // Done 2 with Receive 0 gets bianji_08, and every other combination gets haoyou_07.
        mComeOnTaskBtn.GetComponent<UISprite>().spriteName = mTaskStruct.Done_state == 2 && mTaskStruct.Receive_state == 0 ? "bianji_08" : "haoyou_07";
        // Done 1 means in progress: the label turns blue and a click goes to the task through
        // TaskManager.gotoTaskObject. A Done_state that matches no branch keeps the previous label
        // text and handler.
        if (mTaskStruct.Done_state == 1)
        {
            mTaskProgressLab.name = "TaskProgressLab1";
            mTaskProgressLab.text = "前往";
            mTaskProgressLab.color = new Color(16 / 255f, (83 / 255f), (169 / 255f));
            mTaskProgressLab.transform.localPosition = Vector2.zero;
            UIEventListener.Get(mComeOnTaskBtn).onClick = (go) => { TaskManager.Instance.gotoTaskObject(TaskID); };
        }
        else if (mTaskStruct.Done_state == 2 && mTaskStruct.Receive_state == 1)
        {
            // Done 2 with Receive 1 means received: clicking is disabled, and the label colour is
            // not changed in this branch.
            mTaskProgressLab.name = "TaskProgressLab2";
            mTaskProgressLab.text = "完成";
            mComeOnTaskBtn.GetComponent<BoxCollider>().enabled = false;
        }
        else if (mTaskStruct.Done_state == 2)
        {
            // Any other Done 2 row is claimable and gets an orange label. Its click sends
            // receiveDailyTaskCTOS and turns the label blue at once.
            mTaskProgressLab.name = "TaskProgressLab2";
            mTaskProgressLab.text = "完成";
            mTaskProgressLab.color = new Color(184 / 255f, (84 / 255f), (10 / 255f));
            UIEventListener.Get(mComeOnTaskBtn).onClick = (go) => { TaskManager.Instance.receiveDailyTaskCTOS(TaskID); mTaskProgressLab.color = new Color(16 / 255f, (83 / 255f), (169 / 255f)); };
        }
    }

    void updateAward()
    {
        // Non-zero Gold, Diamonds and Leaf become Itemid 1, 2 and 3, in that order. For example,
        // Gold 100, Diamonds 0 and Leaf 5 give two entries, so child 1 shows the Leaf icon with
        // "X5".
        IList<GoodsList_Struct> awardlist = new List<GoodsList_Struct>();
        if (mDailyTask.Gold != 0)
        {
            awardlist.Add(new GoodsList_Struct()
            {
                Itemid = 1,
                ItemNum = mDailyTask.Gold
            });
        }
        if (mDailyTask.Diamonds != 0)
        {
            awardlist.Add(new GoodsList_Struct()
            {
                Itemid = 2,
                ItemNum = mDailyTask.Diamonds
            });
        }
        if (mDailyTask.Leaf != 0)
        {
            awardlist.Add(new GoodsList_Struct()
            {
                Itemid = 3,
                ItemNum = mDailyTask.Leaf
            });
        }
        // The first awardlist.Count children are written and shown, the rest hidden; there must be
        // at least as many children as rewards.
        for (int i = 0; i < this.awardListTr.childCount; i++)
        {
            this.awardListTr.GetChild(i).gameObject.SetActive(i < awardlist.Count);
        }
        for (int i = 0; i < awardlist.Count; i++)
        {
            Transform tempTr = this.awardListTr.GetChild(i);
            tempTr.GetComponent<UISprite>().spriteName = ItemBaseManager.Instance.GetItem(awardlist[i].Itemid).Icon;
            tempTr.GetComponentInChildren<UILabel>().text = "X" + awardlist[i].ItemNum;
        }
    }

    public void changebtn()
    {
        // Uses the same blue as the in-progress state.
        mTaskProgressLab.color = new Color(16 / 255f, (83 / 255f), (169 / 255f));
    }
}
