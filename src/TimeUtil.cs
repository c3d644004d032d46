/*
 * Returns the milliseconds elapsed since the Unix epoch, in UTC.
 */
using UnityEngine;
using System;

public class TimeUtil  {

    public TimeUtil()
	{}

    public static long GetTimeStamp()
    {
        return Convert.ToInt64((DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalMilliseconds);
    }
}
