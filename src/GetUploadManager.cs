/*
 * Tracks progress through a chain of checkpoints and decides whether the player may move on.
 * StartNext checks the player's flower count against the next enemy checkpoint, and for battle
 * type 4 it sets isWait. StartGameRun must run after that, because it does its step only while
 * isWait is set and then clears it. AddPointCount and AddTime build up totals for a run, which
 * ClearRes resets.
 */
using System;
using UnityEngine;
using System.Linq;
using System.Drawing.Imaging;
using LitJson;
using System.Xml.Serialization;

public class GetUploadManager
{
    private int needCount = 0;
    private float useTime = 0;
    public int pointCount = 0;
    private bool isWait = false;

    //下一关
    public int StartNext()
    {
        //关闭掉宝箱窗口
        if (Window<GiftBagWnd>.Exist)
        {
            Window<GiftBagWnd>.Instance.Close(true);
        }

        // The count of checkpoints already entered is the index of the next one: with 3 entered,
        // index 3 is checked.
        int id = Player.PlayerCheckpointIDArr.Count;

        if (id < Player.EnemyCheckpointIDArr.Count)
        {
            // Example: the next checkpoint needs 10 flowers and 7 were given, so needCount is 3
            // and 13001 is returned.
            needCount = Player.EnemyCheckpointIDArr[id].FlowerNum - Player.GiveFlowerNum;
            if (needCount > 0)
            {
                return 13001;
            }
        }
        else
        {
            return 13002;
        }

        if (Player.Battletype == 4)
        {
            Player.Currentss++;
            isWait = true;
            U.GameRunWww();
        }
        return 13000;
    }
    //开始关卡
    public int StartGameRun()
    {

        if (isWait)
        {
            U.GameRunEu();
        }
        isWait = false;
        return 13000;

    }
  /// <summary>
  /// 清空数据
  /// </summary>
    public void ClearRes()
    {
        needCount = 0;
        useTime = 0;
        pointCount = 0;
        isWait = false;
    }

    internal void AddPointCount(int pointCount)
    {
        this.pointCount += pointCount;
    }

    internal void AddTime(float remainTimeRatio)
    {
        // Each call adds the used share of a 30-unit span: a ratio of 0.25 adds 22.5, and a ratio
        // of 1 adds nothing.
        useTime += (1 - remainTimeRatio) * 30;
    }


    internal float GetUseTime()
    {
        return useTime;
    }

    internal int GetPointCount()
    {
        return pointCount;
    }

    internal int StartGame(int id)
    {
        Window<UploadGameRunWnd>.Instance.Close(true);
        // Entering a checkpoint again does not add a second copy of its ID, so StartNext's count
        // stays correct.
        bool contains = Player.PlayerCheckpointIDArr.Contains(id);
        if (!contains)
        {
            Player.PlayerCheckpointIDArr.Add(id);
        }
        Window<UploadGameRunWnd>.Instance.Open();
        return 13000;

    }
}
