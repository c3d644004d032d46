/*
 * Reads the achievement reply, an id array and a progress array, reorders both so claimable
 * entries come first, and passes each entry to the achievement window. Position j in the received
 * arrays stands for task type j+1, and typeList keeps that type through the reordering.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Linq;
/// <summary>
/// 查看成就系统返回
/// </summary>
public class GetAchievementSTOC : LinkReadAndWritePacket
{
    /// <summary>
    /// 成就系统大小
    /// </summary>
    private int achievementArraySize;
    /// <summary>
    /// 成就系统数组
    /// </summary>
    private int[] achievementIDArray;
    /// <summary>
    /// 进度条大小
    /// </summary>
    private int scheduleArraySize;
    /// <summary>
    /// 进度条数组
    /// </summary>
    private int[] scheduleArray;
    /// <summary>
    /// 任务类型
    /// </summary>
    private List<int> typeList = new List<int>();

    public GetAchievementSTOC(int code, byte[] readData)
        : base(code, readData)
    {
    }
    public override void process()
    {
        // Each array arrives as an int count followed by that many ints, ids before progress.
        achievementIDArray = readIntArray(readInt());
        achievementArraySize = achievementIDArray.Length;
        scheduleArray = readIntArray(readInt());
        scheduleArraySize = scheduleArray.Length;
        logic();
    }
    private int[] readIntArray(int count)
    {
        List<int> values = new List<int>();
        for (int i = 0; i < count; i++)
        {
            values.Add(readInt());
        }
        return values.ToArray();
    }
    private void logic()
    {
        sortList();
        for (int i=0;i<scheduleArraySize;i++)
        {
            // typeList[i] is the original task type of the entry now in slot i.
            Window<AchievementWnd>.Instance.SetData(achievementArraySize, achievementIDArray, scheduleArraySize, scheduleArray, i, typeList[i]);
        }
    }
    private void sortList()
    {
        List<Achievement> itemList = Singleton<AchievementManager>.Instance.GetAllItem().ToList<Achievement>();
        List<int> achIndex = new List<int>();
        for (int j=0;j<achievementIDArray.Length;j++)
        {
            Achievement acI = null;
            // An id of zero means nothing reached yet for type j+1; the entry is claimable if its
            // progress meets the Schedule of any achievement of that task type.
            if (achievementIDArray[j] == 0)
            {
                List<Achievement> typeLists = new List<Achievement>();
                for(int k=0;k<itemList.Count;k++)
                {
                    if(itemList[k].TaskType==(j+1))
                    {
                        typeLists.Add(itemList[k]);
                    }
                }
                for (int l=0;l<typeLists.Count;l++)
                {
                    if (scheduleArray[j] >= typeLists[l].Schedule)
                    {
                        Log4NetUitl.unityLog("有奖励可领取但是任务次数满足了", null);
                        acI = typeLists[l];
                        break;
                    }
                }
                if (acI == null)
                    continue;
                else
                    achIndex.Add(j);
            }
            else
            {
                 // Otherwise the next achievement is the current id plus one: id 12 with progress
                 // 50 is claimable if achievement 13 exists with Schedule 50 or less.
                 acI = Singleton<AchievementManager>.Instance.GetItem(achievementIDArray[j] + 1);
                if (acI != null && scheduleArray[j] >= acI.Schedule)
                {
                    achIndex.Add(j);
                }
                
            }
        }
        // Adding every index not yet taken puts the other entries after the claimable ones in
        // received order, making achIndex a permutation of all indexes.
        for (int m=0;m<achievementIDArray.Length;m++)
        {
            if(!achIndex.Contains(m))
            {
                achIndex.Add(m);
            }
        }
        int[] tempAchievementIDArray = new int[achievementArraySize];
        int[] tempScheduleArray = new int[achievementArraySize];
        for (int i = 0; i < achIndex.Count; i++)
        {
            // Both arrays use the same permutation, so each id stays paired with its progress.
            tempAchievementIDArray[i] = achievementIDArray[achIndex[i]];
            tempScheduleArray[i] = scheduleArray[achIndex[i]];
            typeList.Add(achIndex[i]+1);
        }
        achievementIDArray = tempAchievementIDArray;
        scheduleArray = tempScheduleArray;
    }

    private int compareByTaskId(int x, int y)
    {
        int id= x.CompareTo(y);
        return id;
    }
}
