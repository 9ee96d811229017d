using System;

public static class UtilsTime
{
    /// <summary>
    /// The real time at the start, less the frames' time run before the first call.
    /// </summary>
    static readonly long startMilSecond = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() - (long)(UnityEngine.Time.time * 1000);

    /// <summary>
    /// Seconds since 1970-01-01 UTC: the real time at the start plus the time the frames have run since.
    /// </summary>
    public static long GetNowSecond()
    {
        return GetNowMilSecond() / 1000;
    }

    public static long GetNowMilSecond()
    {
        return startMilSecond + (long)(UnityEngine.Time.time * 1000);
    }
}
