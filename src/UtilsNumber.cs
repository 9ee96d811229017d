using UnityEngine;

public static class UtilsNumber
{
    /// <summary>
    /// True with the given chance in percent: 0 never, 100 always.
    /// </summary>
    public static bool GetRandomRate(int percent)
    {
        return Random.Range(0, 100) < percent;
    }
}
