/*
 * Invokes an optional callback with zero to four typed arguments and does nothing when the
 * delegate is null, so callers can fire hooks such as a click or top-window notification that were
 * never assigned.
 */
using System;

/// <summary>
/// Calls a callback when one is set.
/// </summary>
public static class UtilsEvent
{
    public static void Excute(Action action)
    {
        if (action != null)
        {
            // A multicast delegate runs its targets in order, and an exception in one skips the
            // rest.
            action();
        }
    }

    public static void Excute<T1>(Action<T1> action, T1 a1)
    {
        if (action != null)
        {
            action(a1);
        }
    }

    public static void Excute<T1, T2>(Action<T1, T2> action, T1 a1, T2 a2)
    {
        if (action != null)
        {
            action(a1, a2);
        }
    }

    public static void Excute<T1, T2, T3>(Action<T1, T2, T3> action, T1 a1, T2 a2, T3 a3)
    {
        if (action != null)
        {
            action(a1, a2, a3);
        }
    }

    public static void Excute<T1, T2, T3, T4>(Action<T1, T2, T3, T4> action, T1 a1, T2 a2, T3 a3, T4 a4)
    {
        if (action != null)
        {
            action(a1, a2, a3, a4);
        }
    }
}
