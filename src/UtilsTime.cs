using System;

public static class UtilsTime
{
    /// <summary>
    /// Seconds since 1970-01-01 UTC.
    /// </summary>
    public static long GetNowSecond()
    {
        return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }

    public static long GetNowMilSecond()
    {
        return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
    }
}
