/*
 * Sends an image request for each queued id and decides what happens once the batch is done.
 * Callers fill ArrUrlid. UwwwLoad sends one GetUploadIMGCTOS packet per id to Player.Ip and starts
 * a stopwatch. RemoveID drops ids one at a time, and the call that empties the list picks the next
 * step based on which window is open, then stops the stopwatch. If 80 seconds pass before that,
 * FixedUpdate destroys the object and shows a timeout message.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using System.Diagnostics;

public class CWWWTest : MonoBehaviour
{
    public List<string> ArrUrl = new List<string>();
    public List<int> ArrUrlid = new List<int>();
    private Thread LoadThtread;
    private Stopwatch sw;
    private int _num;
    /// <summary>
    /// Set by UwwwLoad. Until then FixedUpdate returns at once, so it never reads sw before sw is
    /// created.
    /// </summary>
    private bool Start;
    public CWWWTest()
    {
    }

    /// <summary>
    /// 封包方式来下载图片（使用）
    /// </summary>
    public void UwwwLoad()
    {
        for (int i = 0; i < ArrUrlid.Count; i++)
        {
            GetUploadIMGCTOS getUploadImg = new GetUploadIMGCTOS(ArrUrlid[i]);
            LinkWriteOnlyPacket.writePacket(Player.Ip, getUploadImg.getWriteData(),true);
        }
        _num = ArrUrlid.Count;
        sw = new Stopwatch();
        sw.Start();
        Start = true;
    }
    void FixedUpdate()
    { 
            if (!Start)
            {
                return;
            }
            // The timeout is 80000 ms. Stopping sw when the list empties freezes the elapsed time
            // below this limit, so a batch that finished in time never reaches the timeout branch.
            if (sw.ElapsedMilliseconds >= 80000)
            {
                sw.Stop();
                UnityEngine.Object.Destroy(gameObject);
                Window<MessageBoxWnd>.Instance.Show("连接超时---- - " + "请稍后");
            }
        
    }
    /// <summary>
    /// Removing an id that is not in the list changes nothing. If the list is already empty,
    /// however, the follow-up below runs again.
    /// </summary>
    public void RemoveID(int id)
    {
        ArrUrlid.Remove(id);
        if (ArrUrlid.Count == 0)
        {
            // The official-level window shows the arrived pictures in its slots.
            if (Window<UploadPrintWnd>.Exist)
            {
                Window<UploadPrintWnd>.Instance.In();
            }
            else if (Window<UploadHistoryWnd>.Exist || Window<UploadPrintXinWnd>.Exist
               || Window<LevelSucceedWnd>.Exist || Window<LevelFailureWnd>.Exist || Window<EmailTwoWnd>.Exist
               || Window<NewFriendsWnd>.Exist || Window<SeePersonalWnd>.Exist || Window<RankingListWnd>.Exist || Window<SeePanelWnd>.Exist)
               {
                   U.GameRunEu();
               }
               else if (Player.NewOpen == 1)
               {
                   U.GameRunEu();
                   // The flag is cleared so this branch applies to a single completed batch.
                   Player.NewOpen = 0;
                   
               }
               else
               {
                   // Only results above 13000 are reported, and they are shown as an error number
                   // in a message box.
                   int result = Player.GetGetUploadManager().StartGameRun();
                   if (result > 13000)
                   {
                       Window<MessageBoxWnd>.Instance.Show("开始比赛的错误号:" + result, MessageBoxWnd.StyleExt.Alpha);
                   }
               }
                sw.Stop();
        }
    }

    #region 封包方式来下载图片
    /// <summary>
    /// Once this object is destroyed, AssetBundleLoger creates a new helper on its next queued
    /// load.
    /// </summary>
    public void removeloading()
    {
        UnityEngine.Object.Destroy(gameObject);
    }
    #endregion
}
