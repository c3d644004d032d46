/*
 * Holds one daily task's id, current count and two sbyte state values behind plain properties. It
 * has no reader method, so whatever builds it has to set each property itself.
 */
using System;
/// <summary>
/// 每日任务信息
/// </summary>
public class DailyTask_Struct
{
   private Int32 taskId;
   private Int32 currNum;
    private sbyte done_state;
    private sbyte receive_state;

    public int TaskId
    {
        get
        {
            return taskId;
        }

        set
        {
            taskId = value;
        }
    }

    public int CurrNum
    {
        get
        {
            return currNum;
        }

        set
        {
            currNum = value;
        }
    }

    public sbyte Done_state
    {
        get
        {
            return done_state;
        }

        set
        {
            done_state = value;
        }
    }

    public sbyte Receive_state
    {
        get
        {
            return receive_state;
        }

        set
        {
            receive_state = value;
        }
    }
}
