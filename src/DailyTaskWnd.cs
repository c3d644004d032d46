/*
 * Shows the daily task list with its reward-box progress bar. OnOpen only finds controls and sends
 * the task request through TaskManager. showDailyTask, called with the task data, reuses existing
 * table rows, adds SingleTask rows for the rest and then lays out the chapter reward boxes.
 * Tapping a row toggles one shared reward-detail panel that is reparented under that row. Tapping
 * a box that is reached but not yet claimed asks TaskManager for its prize.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary> 
///     每日任务
/// </summary>
public class DailyTaskWnd : Window<DailyTaskWnd> {
    private GameObject mCloseBtn;
    public UITable mTable;

    private GameObject mRewardPanel;
    private SingleTask mLastItem;
    private UILabel mRewardGoldLab;
    private UILabel mRewardLeafLab;
    private UILabel mRewardExpLab;
    private UILabel mMoneyLabel;
    private GameObject mMoneyBrn;
    private UILabel mDiamondLabel;
    private GameObject mDianmondBtn;

    public List<Transform> mDailyTaskUI = new List<Transform>();
    private GameObject singleTask;

    private UISlider mBoxSlider;


    public override string PrefabName {
        get {
            return "DailyTaskWnd";
        }
    }

    protected override bool OnOpen() {
        InitTransform();
        return base.OnOpen();
    }

    //控件初始化
    public void InitTransform() {
        //窗口对象
        mTable = Control("Table").GetComponent<UITable>();
        mDailyTaskUI = mTable.GetChildList();
        mCloseBtn = Control("CloseBtn");
        mCloseBtn.SetActive(false);//窗口没有加载PrefabName时，不显示关闭按钮

        mRewardPanel = Control("RewardDetailsWnd");
        mRewardGoldLab = Control("GoldNumber").GetComponent<UILabel>();
        mRewardLeafLab = Control("LeaveNumber").GetComponent<UILabel>();
        mRewardExpLab = Control("ExpNumber").GetComponent<UILabel>();

        mMoneyLabel = Control("MoneyLabel").GetComponent<UILabel>();
        mMoneyBrn = Control("AddMoneySprite");
        mDiamondLabel = Control("GodLabel").GetComponent<UILabel>();
        mDianmondBtn = Control("AddGodSprite");

        UIEventListener.Get(mCloseBtn).onClick = (click) => {
            Window<DailyTaskWnd>.Instance.Close();
            Window<GameStartWnd>.Instance.Show();
        };


        // The row prefab is loaded here; showDailyTask instantiates it when there are more tasks
        // than existing rows.
        singleTask = Resources.Load("SingleTask") as GameObject;
        mBoxSlider = Control("BoxSlider").GetComponent<UISlider>();
        TaskManager.Instance.getDailyTaskArrayCTOS();

        UIEventListener.Get(mMoneyBrn).onClick = MoneyBrnBtn;
        UIEventListener.Get(mDianmondBtn).onClick = DianmondBtnBtn;

        AbsBehaviour<PublicMethod>.Instance.StartCoroutine(AbsBehaviour<PublicMethod>.Instance.Delay(mCloseBtn, 1f));
    }
    //钻石按钮
    private void DianmondBtnBtn(GameObject go) {
        // Opens the shop if needed, switches it to diamonds by calling ZuanShiBtnClick with the
        // shop's own ZuanShiBtn, then closes this window.
        if(!Window<ShoppingWnd>.Exist) {
            Window<ShoppingWnd>.Instance.Open();
        }
        Window<ShoppingWnd>.Instance.ZuanShiBtnClick(Window<ShoppingWnd>.Instance.mZuanShiBtn.gameObject);
        Close();
    }

    //铜钱按钮
    private void MoneyBrnBtn(GameObject go) {
        // Closes this window and shows the start window if it exists, then opens the exchange
        // window unless it already exists.
        Close();
        if(Window<GameStartWnd>.Exist) {
            Window<GameStartWnd>.Instance.Show();
        }
        if(!Window<ExchangeWnd>.Exist) {
            Window<ExchangeWnd>.Instance.Open();
        }
    }


    /// <summary>
    /// Row i reuses the table's i-th child and adds a SingleTask component if that child lacks one.
    /// Tasks beyond the existing children get new rows from the prefab at unit scale. Example: 3
    /// children and 5 tasks reuse 3 rows and create 2.
    /// </summary>
    public void showDailyTask(List<DailyTask_Struct> taskList, sbyte receiveCount, sbyte receivePrizeListSize, List<int> receivePrizeList) {
        updateGode();
        List<Transform> uiList = mTable.GetChildList();
        for(int i = 0; i < taskList.Count; i++) {
            SingleTask _item = null;
            if(i < uiList.Count) {
                _item = uiList[i].GetComponent<SingleTask>();
                if(_item == null) {
                    _item = uiList[i].gameObject.AddComponent<SingleTask>();
                }
                _item.updateUI(taskList[i]);
            } else {
                GameObject obj = NGUITools.AddChild(mTable.gameObject, singleTask);
                obj.transform.localScale = Vector3.one;
                _item = obj.AddComponent<SingleTask>();
                _item.updateUI(taskList[i]);
            }
        }
        // The table is laid out with any new rows before the boxes are placed and the panel is
        // refreshed.
        mTable.Reposition();
        updateBox(receiveCount, receivePrizeList);
        mTable.GetComponentInParent<UIPanel>().Refresh();
    }

    //奖品详情
    public void RewardDetails(SingleTask Item) {
        // A second tap on the same row hides the panel.
        if(mLastItem == Item) {
            HideDetail();
        } else {
            mLastItem = Item;
            DetailShow();
        }
    }
    //奖品详情界面初始化隐藏
    private void HideDetail() {
        mLastItem = null;
        // Moves the panel back under the table's parent at (1000, 200), taking it out of the row
        // so the table lays out without it.
        mRewardPanel.transform.parent = mTable.transform.parent;
        mRewardPanel.transform.localPosition = new Vector3(1000, 200, 0);
        mTable.Reposition();
    }

    //奖品详情界面初始化显示
    private void DetailShow() {
        // Reads the reward for the row's TaskID from DailyTaskManager; the third label shows the
        // Diamonds value. Parenting the panel to the row at (0, -269) places it relative to that
        // row, and Reposition then lays the table out with the panel inside the row.
        mRewardGoldLab.text = "X" + DailyTaskManager.Instance.GetItem(mLastItem.TaskID).Gold;
        mRewardLeafLab.text = "X" + DailyTaskManager.Instance.GetItem(mLastItem.TaskID).Leaf;
        mRewardExpLab.text = "X" + DailyTaskManager.Instance.GetItem(mLastItem.TaskID).Diamonds;
        mRewardPanel.transform.parent = mLastItem.transform;
        mRewardPanel.transform.localPosition = new Vector3(0, -269, 0);
        mTable.Reposition();
    }

    public void updateGode() {
        mMoneyLabel.text = Player.Gode.ToString();
        mDiamondLabel.text = Player.Diamond.ToString();
    }

    /// <summary>
    /// The last ChapterReward's Conditions is used as the full bar, so the array must be nonempty.
    /// Example: last Conditions 10 and receiveCount 4 give a slider value of 0.4. boxWidth is half
    /// of the bar width divided by conditions, so a 500-wide bar gives 25.
    /// </summary>
    public void updateBox(sbyte receiveCount, List<int> receivePrizeList) {
        ChapterReward[] chapterRewardArr = ChapterRewardManager.Instance.GetAllItem();
        int conditions = chapterRewardArr[chapterRewardArr.Length - 1].Conditions;
        mBoxSlider.value = (float)receiveCount / conditions;
        float boxWidth = mBoxSlider.GetComponent<UISprite>().localSize.x / conditions / 2;
        for(int n = 0; n < chapterRewardArr.Length; n++) {
            // Boxes are found by the names Box1, Box2, and so on, matching array positions 0, 1,
            // and onward.
            GameObject boxObj = Control("Box" + (n + 1));
            float position = U.getCenterPosition(chapterRewardArr[n].Conditions - 1, conditions, boxWidth) + boxWidth;
            boxObj.transform.localPosition = new Vector3(position, 0);
            boxObj.transform.FindChild("Num").GetComponent<UILabel>().text = chapterRewardArr[n].Conditions.ToString();
        }

        // Boxes are checked by ID from 1 upward. The method returns at the first box whose
        // Conditions is above receiveCount, so the boxes after it are left as they are. This
        // requires GetItem IDs to run from 1 to the array length.
        for(int jj = 1; jj <= ChapterRewardManager.Instance.GetAllItem().Length; jj++) {
            if(receiveCount >= ChapterRewardManager.Instance.GetItem(jj).Conditions) {
                checkBoxClick(receivePrizeList, jj);
            } else {
                return;
            }
        }
    }

    private void checkBoxClick(List<int> receivePrizeList, int boxId) {
        // List<int>.Find returns 0 when nothing matches, so isBlocked is 0 when boxId is not in
        // receivePrizeList. Such a box shows its Tip and becomes clickable. A listed box gets the
        // renwu_04 sprite and loses its collider.
        int isBlocked = receivePrizeList.Find(p => { return p == boxId; });
        GameObject obj = Control("Box" + boxId);
        if(isBlocked == 0 && obj != null) {
            obj.transform.FindChild("Tip").gameObject.SetActive(true);
            boxClick(obj, boxId);
        } else if(obj != null) {
            obj.GetComponent<UISprite>().spriteName = "renwu_04";
            obj.GetComponent<BoxCollider>().enabled = false;
        }
    }

    private void boxClick(GameObject go, int ids) {
        // The tip is hidden and the collider disabled before the prize request is sent, so a
        // second tap cannot send it again.
        UIEventListener.Get(go).onClick = (click) => {
            go.transform.FindChild("Tip").gameObject.SetActive(false);
            go.GetComponent<UISprite>().spriteName = "renwu_04";
            go.GetComponent<BoxCollider>().enabled = false;
            TaskManager.Instance.getTaskPrizeCTOS(ids);
        };
    }
}
