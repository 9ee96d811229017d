using System;
using UnityEngine;

/// <summary>
/// Fires ExcuteEvent once after idleTime seconds without a Reset. The time only runs while
/// CanUpdate (when set) allows it; after firing it waits for the next Reset.
/// </summary>
public class IdelExcuteComponent : MonoBehaviour
{
    public float idleTime = 5f;
    public Func<bool> CanUpdate;
    public Action ExcuteEvent;
    private float curTime;
    private bool isExcuted;

    /// <summary>
    /// Starts the idle time again.
    /// </summary>
    public void Reset()
    {
        curTime = 0;
        isExcuted = false;
    }

    void Update()
    {
        if (isExcuted)
        {
            return;
        }
        if (CanUpdate != null && !CanUpdate())
        {
            return;
        }
        curTime += Time.deltaTime;
        if (curTime >= idleTime)
        {
            isExcuted = true;
            UtilsEvent.Excute(ExcuteEvent);
        }
    }
}
