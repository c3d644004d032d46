/*
 * Reads an achievement type byte and a count int from the message; logic does nothing with them,
 * so the reply is only consumed.
 */
using UnityEngine;
/// <summary>
/// 查看属性返回
/// </summary>
public class GetScheduleSTOC : LinkReadAndWritePacket
{
    /// <summary>
    /// 成就类型
    /// </summary>
    private sbyte type;
    /// <summary>
    /// 成就数量
    /// </summary>
    private int schedule;

    public GetScheduleSTOC(int code, byte[] readData)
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

    }
}
