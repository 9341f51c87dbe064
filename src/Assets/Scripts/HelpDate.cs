/*
 * Converts between local DateTime values and millisecond counts measured from the Unix epoch
 * converted to local time, so DateToC followed by CToDateTime gives back the same local time.
 * Example: a time one second past the local epoch maps to 1000 and back.
 */
using UnityEngine;
using System;

public class HelpDate : MonoBehaviour
{
    /// <summary>
    /// DateTime时间格式转换为C时间格式
    /// </summary>
    /// <param name="dateTime">DateTime时间格式</param>
    /// <returns>C时间格式</returns>
    public static long DateToC(DateTime dateTime)
    {
        DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1, 0, 0, 0, 0));
        // The long cast drops fractional milliseconds.
        return (long)(dateTime - startTime).TotalMilliseconds;
    }
    /// <summary>
    /// 时间戳转DateTime
    /// </summary>
    /// <param name="c">时间戳</param>
    /// <returns></returns>
    public static string CToDate(long c)
    {
        DateTime dt = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
        dt = dt.AddMilliseconds(c);
        return dt.ToString("yyyy-MM-dd HH:mm:ss");
    }

    /// <summary>
    /// 时间戳转DateTime类型 并返回
    /// </summary>
    /// <param name="c">时间戳</param>
    /// <returns>DateTime类型时间</returns>
    public static System.DateTime CToDateTime(long c)
    {
        System.DateTime dt = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        dt = dt.AddMilliseconds(c);
        return dt;
    }

}
