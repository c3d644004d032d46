/*
 * Keeps the client's copy of the daily task list in step with the server. Request methods write a
 * packet to Player.Ip. Response methods store what comes back, reorder it and redraw DailyTaskWnd.
 * Sorting puts tasks that are finished but not yet claimed (Done_state 2, Receive_state 0) first,
 * and orders each group by TaskId. A single-task update changes the stored entry in place,
 * re-sorts, redraws, and shows the configured rewards once the task reads as claimed.
 * getDailyTaskArraySTOC must run before updateTaskDataSTOC, TaskSize or getCompleteCount, because
 * they all read the lists it sets.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class TaskManager : ManagerClass<TaskManager>
{
	//任务的数量
	/// <summary>任务的数量</summary>
	public sbyte TaskSize { get { return (sbyte)DailyTaskDataList.Count; } }
    /// <summary>每日任务列表</summary>
    private List<DailyTask_Struct> DailyTaskDataList;
    /// <summary>已领取过的每日任务列表</summary>
    private List<int> receivePrizeList;

    public TaskManager() { }
    /// <summary>获取每日任务</summary>
    public void getDailyTaskArrayCTOS() {
        GetDailyTaskArrayCTOS gdt = new GetDailyTaskArrayCTOS();
        LinkWriteOnlyPacket.writePacket(Player.Ip, gdt.getWriteData());
    }
    /// <summary>服务器返回每日任务</summary>
    public void getDailyTaskArraySTOC(sbyte taskSize, List<DailyTask_Struct> taskList, sbyte receiveCount,sbyte receivePrizeListSize, List<int> receivePrizeList) {
        // The server's list is kept by reference and sortTaskList reorders that same object, so
        // the taskList handed to the window below is already sorted.
        DailyTaskDataList = taskList;
        sortTaskList();
        this.receivePrizeList = receivePrizeList;
        // The data is stored either way; the window is only refreshed when it is open.
        if (Window<DailyTaskWnd>.Exist)
        {
            Window<DailyTaskWnd>.Instance.showDailyTask(taskList, getCompleteCount(), receivePrizeListSize, receivePrizeList);
        }
        
    }
    /// <summary>刷新每日任务集合的位置</summary>
    public void sortTaskList() {
        // Two-bucket partition: with tasks 103 (done, unclaimed), 101 (done, claimed) and 102 (in
        // progress), have_ gets 103 and other_ gets 101 and 102, giving the final order 103, 101,
        // 102.
        List<DailyTask_Struct> have_ = new List<DailyTask_Struct>();
        List<DailyTask_Struct> other_ = new List<DailyTask_Struct>();
        for (int i=0;i<DailyTaskDataList.Count;i++) {
            if (DailyTaskDataList[i].Done_state == 2 && DailyTaskDataList[i].Receive_state == 0) {
                have_.Add(DailyTaskDataList[i]);
            } else {
                other_.Add(DailyTaskDataList[i]);
            }
        }
        have_.Sort(compareByTaskId);
        other_.Sort(compareByTaskId);
        // Clears and refills the same instance instead of replacing it, so any holder of the list
        // reference sees the new order.
        DailyTaskDataList.Clear();
        for (int i=0;i<have_.Count;i++) {
            DailyTaskDataList.Add(have_[i]);
        }
        for (int i=0;i<other_.Count;i++) {
            DailyTaskDataList.Add(other_[i]);
        }
    }
    /// <summary>服务器返回任务数据更新</summary>
    /// <param name="taskId">任务id</param>
    /// <param name="currNum">当前计数</param>
    /// <param name="done_state">完成状态</param>
    /// <param name="receive_state">领取状态</param>
    public void updateTaskDataSTOC(int taskId, int currNum, sbyte done_state, sbyte receive_state) {
        HeartMessage.Instance.TGP();
        // Find returns the stored object itself, so the assignments below change the entry in
        // DailyTaskDataList directly. An unknown id is only logged, and nothing is redrawn.
        DailyTask_Struct dailyData = DailyTaskDataList.Find(p=>p.TaskId == taskId);
        if (dailyData == null) {
            Log4NetUitl.unityLog("当前任务找不到" + taskId);
            return;
        }

        dailyData.TaskId = taskId;
        dailyData.CurrNum = currNum;
        dailyData.Done_state = done_state;
        dailyData.Receive_state = receive_state;
        // Re-sorts because a change of state can move the task between the unclaimed-finished
        // group and the rest.
        sortTaskList();
        Window<DailyTaskWnd>.Instance.showDailyTask(DailyTaskDataList, getCompleteCount(), (sbyte)(receivePrizeList.Count), receivePrizeList);
        // 任务完成后 计入运营数据
        if(done_state == 2 && receive_state == 1)
        {
            DailyTask dailyTask = Singleton<DailyTaskManager>.Instance.GetItem(dailyData.TaskId);
            if(dailyTask == null) return;
            TalkingDataHelper.Instance.OnTaskComplete(dailyTask.Desc);
            // Each positive reward amount is queued under its own item id, and RewardShow displays
            // everything queued so far at once.
            if(dailyTask.Gold > 0) Window<HintAwardWnd>.Instance.AddItem2Dic(1, dailyTask.Gold);
            if (dailyTask.Diamonds > 0) Window<HintAwardWnd>.Instance.AddItem2Dic(2, dailyTask.Diamonds);
            if (dailyTask.Leaf > 0) Window<HintAwardWnd>.Instance.AddItem2Dic(3, dailyTask.Leaf);
            if (dailyTask.Exp > 0) Window<HintAwardWnd>.Instance.AddItem2Dic(5, dailyTask.Exp);
            Window<HintAwardWnd>.Instance.RewardShow();
        }
    }

    /// <summary>领取任务</summary>
    /// <param name="taskId">任务id</param>
    public void receiveDailyTaskCTOS(int taskId) {
        ReceiveDailyTaskCTOS rdt = new ReceiveDailyTaskCTOS(taskId);
        LinkWriteOnlyPacket.writePacket(Player.Ip, rdt.getWriteData());
    }

    /// <summary>手机中的任务跳转</summary>
    /// <param name="taskId">任务id</param>
    public void gotoTaskObject(int taskId)
    {
        // Closes the daily task window before opening the window where the task is performed.
        Window<DailyTaskWnd>.Instance.Close(true);
        showWindow(taskId);
    }

    //每日任务显示窗口
    private void showWindow(int taskID)
    {
        // Each task id opens one window. The ladder cases open LadderPrepositionWnd, ask
        // LadderDataManager to sign up with a mode number, and press singleClick only when
        // signUpLadder returns true. Any other id is only logged.
        switch (taskID)
        {
            case 101://查看好友排名
                Window<RankingListWnd>.Instance.Open();
                break;
            case 102://上传曲谱
                Window<UploadRecordWnd>.Instance.Open();
                break;
            case 103://上传海报
                Window<UploadPrintXinWnd>.Instance.Open();
                break;
            case 104://拿B进行单排
                Window<LadderPrepositionWnd>.Instance.Open();
                if (Singleton<LadderDataManager>.Instance.signUpLadder(3))
                {
                    Window<LadderPrepositionWnd>.Instance.singleClick();
                }
                break;
            case 105://拿B进行多排
                Window<LadderPrepositionWnd>.Instance.Open();
                if (Singleton<LadderDataManager>.Instance.signUpLadder(8))
                {
                    Window<LadderPrepositionWnd>.Instance.singleClick();
                }
                break;
            case 106://拿B进行自由pk
                Window<LadderPrepositionWnd>.Instance.Open();
                if (Singleton<LadderDataManager>.Instance.signUpLadder(6))
                {
                    Window<LadderPrepositionWnd>.Instance.singleClick();
                }
                break;
            case 107://拿B进行组队pk
                Window<LadderPrepositionWnd>.Instance.Open();
                if (Singleton<LadderDataManager>.Instance.signUpLadder(7))
                {
                    Window<LadderPrepositionWnd>.Instance.singleClick();
                }
                break;
            case 108://拿B进行一人pk
                Window<LadderPrepositionWnd>.Instance.Open();
                if (Singleton<LadderDataManager>.Instance.signUpLadder(5))
                {
                    Window<LadderPrepositionWnd>.Instance.singleClick();
                }
                break;
            case 109://发送好友邀请
                Window<NewFriendsWnd>.Instance.Open();
                break;
            case 110://进行pk
                Window<LadderPrepositionWnd>.Instance.Open();
                break;
            case 111://座位上的上传海报
                Window<UploadPrintXinWnd>.Instance.Open();
                break;
            case 112://跳转到社团窗口
                Window<TeamWnd>.Instance.Open();
                break;
            case 113://上传德州姬姿海报
                Window<UploadPrintXinWnd>.Instance.Open();
                break;
            default: Log4NetUitl.unityLog("taskID" + taskID); break;
        }
    }

    /// <summary>客户端领取奖励后得到的物品</summary>
    /// <param name="ids">任务id列表</param>
    public void getTaskPrizeCTOS(int ids)
    {
        GetTaskPrizeCTOS tpc = new GetTaskPrizeCTOS(ids);
        LinkWriteOnlyPacket.writePacket(Player.Ip, tpc.getWriteData());
    }
    /// <summary>服务器返回game添加的物品</summary>
    /// <param name="goodsListSize">物品个数</param>
    /// <param name="goodsList">物品id列表</param>
    public void getTaskPrizeSTOC(int goodsListSize, List<GoodsList_Struct> goodsList)
    {
        // Loops to goodsListSize rather than goodsList.Count, so the size sent by the server must
        // not be larger than the list.
        for (var i=0;i<goodsListSize;i++)
        {
            Window<HintAwardWnd>.Instance.AddItem2Dic(goodsList[i].Itemid, goodsList[i].ItemNum);
        }
        Window<HintAwardWnd>.Instance.RewardShow();
    }
    /// <summary>已经完成的任务个数</summary>
    private sbyte getCompleteCount() {
        // Counts only tasks whose reward has been claimed (Done_state 2 and Receive_state 1);
        // finished but unclaimed tasks are not counted.
        int complete = 0;
        foreach (DailyTask_Struct item in DailyTaskDataList)
        {
            if(item.Done_state == 2 && item.Receive_state == 1)
            {
                complete++;
            }
        }
        return (sbyte)complete;
    }
    /// <summary>
    /// Null entries sort after every non-null entry; otherwise ascending TaskId, so ids 105 and 102
    /// compare as 1 and 102 comes first.
    /// </summary>
    private int compareByTaskId(DailyTask_Struct x, DailyTask_Struct y) {
        if (x == null) {
            if (y == null) {
                return 0;
            } else
                return 1;
        } else {
            if (y == null) {
                return -1;
            } else {
                int num = x.TaskId.CompareTo(y.TaskId);
                return num;
            }
        }
    }
}
