using System;
using UnityEngine;

/// <summary>
/// A countdown: StartCutDown(seconds) counts curSecond down with the frame time and calls
/// OnTimeEnd when it runs out. A looping one starts over each time; a single one stops (isStop) and
/// keeps the overshoot below zero in curSecond. Nothing counts while the game (when set) is
/// stopped.
/// </summary>
public class CutDown : MonoBehaviour
{
    public Action<CutDown> OnTimeEnd;
    // Set by code only, not kept with the object.
    [NonSerialized]
    public CKGame game;
    public float curSecond;
    public bool isStop = true;
    private bool isLoop;
    private float totalSecond;

    public void StartCutDown(float seconds, bool loop = false)
    {
        totalSecond = seconds;
        curSecond = seconds;
        isLoop = loop;
        isStop = false;
    }

    protected virtual void Update()
    {
        if (isStop || (game != null && game.isStop))
        {
            return;
        }
        curSecond -= Time.deltaTime;
        OnTick();
        if (curSecond > 0)
        {
            return;
        }
        if (isLoop)
        {
            curSecond += totalSecond;
            if (curSecond <= 0)
            {
                curSecond = totalSecond;
            }
        }
        else
        {
            isStop = true;
        }
        // Called last, so the callback may start the countdown again.
        UtilsEvent.Excute(OnTimeEnd, this);
    }

    /// <summary>
    /// Runs each frame that the countdown goes on, after curSecond has moved.
    /// </summary>
    protected virtual void OnTick()
    {
    }

    /// <summary>
    /// The part of the time still to run, from 1 at the start to 0.
    /// </summary>
    protected float leftRate
    {
        get { return totalSecond > 0 ? Mathf.Clamp01(curSecond / totalSecond) : 0; }
    }
}
