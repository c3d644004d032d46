/*
 * Builds the request under code 1901 to claim an achievement reward; the constructor stores the
 * task type and achievement id and writes them at once, a byte then an int.
 */
using UnityEngine;
using System.IO;

/// <summary>
/// 领取达成目标类型奖励
/// </summary>
public class CompleteAchievementCOTS : LinkWriteOnlyPacket
{
    /// <summary>
    /// 任务类型
    /// </summary>
    private sbyte type;
    /// <summary>
    /// 任务ID
    /// </summary>
    private int achievementId;
    public CompleteAchievementCOTS(sbyte types, int achievementIds)
        : base(1901)
    {
        type = types;
        achievementId = achievementIds;
        logic();
    }
    private void logic()
    {
        try
        {
            writeByte(type);
            writeInt(achievementId);
        }
        catch (IOException e)
        {
            e.ToString();
        }
    }
}
