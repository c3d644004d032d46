/*
 * Builds request 407, and its constructor serializes at once: the fight type byte first, then the
 * box id int. A write exception is logged and rethrown, so the constructor returns no packet.
 */
using System;

/// <summary>
/// 章节/副本    领取宝箱
/// </summary>
public class ChapDuplicateCTOS : LinkWriteOnlyPacket
{
    /// <summary>
    /// 副本类型  1 为无尽  2 为章节
    /// </summary>
    byte fightType;
    /// <summary>
    /// 宝箱id
    /// </summary>
    int boxid;

    public ChapDuplicateCTOS(byte fightType, int boxid) : base(407)
    {
        this.fightType = fightType;
        this.boxid = boxid;
        toDo();
    }

    private void toDo()
    {
        try
        {
            writeByte(fightType);
            writeInt(boxid);            

        }
        catch (Exception ex)
        {
            Log4NetUitl.unityLog(ex);
            throw;
        }
    }
}
