/*
 * Reads a task type byte and a progress int from a progress-update message, logs both, and
 * forwards them to GooglePushManager.SendAndroidAchievement with the type turned into its decimal
 * string.
 */
using UnityEngine;

/// <summary>
/// 更新任务进度
/// </summary>
public class GetNewestScheduleSTOC : LinkReadAndWritePacket
{
    /// <summary>
    /// 类型
    /// </summary>
    private sbyte type;
    /// <summary>
    /// 进度
    /// </summary>
    private int schedule;

    public GetNewestScheduleSTOC(int code, byte[] readData)
        : base(code, readData)
    {
    }
    public override void process()
    {
        type = readByte();
        schedule = readInt();

        logic();
    }

    private void logic()
    {
        Log4NetUitl.Logs(LevelLog.Debug," Achievement task type:  "+type+" Achievement task progress:  "+schedule);
        GooglePushManager.SendAndroidAchievement(type + string.Empty, schedule);
    }
}
