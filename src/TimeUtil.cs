/*
 * Time helpers. They give Unix-epoch millisecond and second counts from UTC ticks, local-time Unix
 * timestamps and their reverse, and a millisecond difference between two DateTimes. Two formatters
 * turn a millisecond count into clock-style text. The methods are independent of each other. Only
 * the minute-second formatter borrows a pooled FastString buffer, which it hands back on return.
 */
using System;
using UnityEngine;

public static class TimeUtil
{
    /// <summary>
    /// This holds the ticks of 1970-01-01 UTC. A tick is 100 ns, so dividing a tick difference by
    /// 10,000 gives milliseconds and by 10,000,000 gives seconds.
    /// </summary>
    private static readonly long epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).Ticks;

    public static long ClientNow()
    {
        return (System.DateTime.UtcNow.Ticks - epoch) / 10000;
    }

    /// <summary>
    /// 服务器运行的绝对时间秒数 未进行时区转换 
    /// </summary>
    public static long ClientNowSeconds()
    {
        return (System.DateTime.UtcNow.Ticks - epoch) / 10000000;
    }

    /// <summary>
    /// 毫秒级刻度值
    /// </summary>
    public static long Now()
    {
        return ClientNow();
    }

    /// <summary>
    /// 返回基于1970年 1月 1日的秒或毫秒数
    /// </summary>
    /// <param name="tenBits">true返回秒（10位） false返回毫秒（13位）</param>
    public static long GetTimeStamp(bool tenBits = true)
    {
        var ts = DateTime.Now - TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
        // Convert.ToInt64 rounds the double to the nearest whole number instead of truncating it.
        return tenBits? Convert.ToInt64(ts.TotalSeconds): Convert.ToInt64(ts.TotalMilliseconds);
    }

    /// <summary>
    /// 转换unix时间戳为时间类型
    /// </summary>
    public static DateTime GetUnixDateTime(long unix)
    {
        return TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1)).AddSeconds(unix);
    }

    /// <summary>
    /// 计算时间差
    /// </summary>
    public static long TimeDiff(DateTime newTime, DateTime oldTime)
    {
        long retval = -1;
        var dtNew = new TimeSpan(newTime.Ticks);
        var dtOld = new TimeSpan(oldTime.Ticks);
        var dtResult = TimeSpan.Zero;
        try
        {
            // Only the Hours, Minutes, Seconds and Milliseconds parts of the span feed the result.
            // For example, new 10:01:05 and old 10:00:00 give 65,000. When every part is zero or
            // negative, as for equal times, 24 hours are added, which gives 86,400,000.
            dtResult = dtNew.Subtract(dtOld);
            var hours = dtResult.Hours;
            var mins = dtResult.Minutes;
            var secs = dtResult.Seconds;
            var milliseconds = dtResult.Milliseconds;
            if (hours <= 0 && mins <= 0 && secs <= 0 && milliseconds <= 0)
            {
                hours += 24;
            }

            retval = hours * 3600 * 1000 + mins * 60 * 1000 + secs * 1000 + milliseconds;
        }
        catch (Exception e)
        {
            throw new Exception(e.Message);
        }

        return retval;
    }

    /// <summary>
    /// 毫秒转秒转 时:分:秒  等格式
    /// </summary>
    /// <returns>The millisecond to second string.</returns>
    /// <param name="l">L.</param>
    public static string FormatMillisecondToSecondStr(long l)
    {
        int hour = 0;
        int minutes = 0;
        int seconds = 0;
        // Convert.ToInt32 throws OverflowException outside int range. For example, 3,725,000 ms is
        // 3725 s, then 62 min 5 s, then 1 h 2 min 5 s, which gives "1:2:5:".
        seconds = Convert.ToInt32(l) / 1000;

        if (seconds >= 60)
        {
            minutes = seconds / 60;
            seconds = seconds % 60;
        }

        if (minutes >= 60)
        {
            hour = minutes / 60;
            minutes = minutes % 60;
        }

        return $"{hour}:{minutes}:{seconds}:";
    }

    /// <summary>
    /// 毫秒转分钟：秒 格式
    /// </summary>
    /// <returns>The millisecond to minute second string.</returns>
    /// <param name="l">L.</param>
    public static string FormatMillisecondToMinuteSecondStr(long l)
    {
        int minutes = 0;
        int seconds = 0;
        // Hours are dropped by the modulo below, and each field is padded to two digits. So 65,000
        // ms gives "01:05" and 3,725,000 ms gives "02:05".
        seconds = Convert.ToInt32(l) / 1000;

        if (seconds >= 60)
        {
            minutes = seconds / 60;
            seconds %= 60;
        }

        if (minutes >= 60)
        {
            minutes %= 60;
        }

        FastString result = FastStringCache.Acquire(256);
        if (minutes <= 0)
        {
            result.Append("00:");
        }

        if (minutes > 0)
        {
            if (minutes < 10)
            {
                result.Append("0").Append(minutes).Append(":");
            }
            else
            {
                result.Append(minutes).Append(":");
            }
        }

        if (seconds <= 0)
        {
            result.Append("00");
        }

        if (seconds > 0)
        {
            if (seconds < 10)
            {
                result.Append("0").Append(seconds);
            }
            else
            {
                result.Append(seconds);
            }
        }

        return FastStringCache.GetStringAndRelease(result);
    }
}
