// Stand-in for the NGUI package (not NGUI's code): the tweens, which move a value from `from` to
// `to` over frames and then call their finish callbacks, written from the game's calls.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the tweens. A tween runs while it is enabled: each frame its factor moves by
/// Time.deltaTime / duration towards 1 (playing forward) or 0 (playing in reverse) and OnUpdate
/// samples the value there. On reaching the end it turns itself off and calls its finish callbacks,
/// once per play. Turning it off (enabled = false) stops it where it is. A tween stays still until
/// it is played: one that nobody has played yet is turned off when it wakes, as a prefab keeps off
/// the tweens that its code plays.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;

    private float factor;
    private bool forward = true;
    private bool played;
    private readonly List<Action<UITweener>> finished = new List<Action<UITweener>>();

    protected virtual void Awake()
    {
        if (!played)
        {
            enabled = false;
        }
    }

    /// <summary>Runs the tween towards `to` (forward) or towards `from`, from where it is.</summary>
    public void Play(bool playForward)
    {
        forward = playForward;
        played = true;
        enabled = true;
    }

    public void PlayForward()
    {
        Play(true);
    }

    /// <summary>
    /// Puts the tween at the start of its direction (factor 0 forward, 1 in reverse) and samples
    /// the value there.
    /// </summary>
    public void ResetToBeginning()
    {
        factor = forward ? 0f : 1f;
        OnUpdate(factor, false);
    }

    /// <summary>Replaces the finish callbacks with this one.</summary>
    public void SetOnFinished(Action<UITweener> callBack)
    {
        finished.Clear();
        AddOnFinished(callBack);
    }

    /// <summary>Adds a finish callback.</summary>
    public void AddOnFinished(Action<UITweener> callBack)
    {
        if (callBack != null)
        {
            finished.Add(callBack);
        }
    }

    protected virtual void Update()
    {
        float step = duration > 0f ? Time.deltaTime / duration : 1f;
        factor = Mathf.Clamp01(factor + (forward ? step : -step));
        bool isFinished = forward ? factor >= 1f : factor <= 0f;
        OnUpdate(factor, isFinished);
        if (isFinished)
        {
            enabled = false;
            // A callback may play the tween again or change the callbacks.
            foreach (Action<UITweener> call in finished.ToArray())
            {
                call(this);
            }
        }
    }

    /// <summary>Sets the tweened value at factor (0 = from, 1 = to).</summary>
    protected virtual void OnUpdate(float factor, bool isFinished)
    {
    }
}

/// <summary>
/// Moves its object from `from` to `to`: world positions when worldSpace is set, else local ones.
/// </summary>
public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;
    public bool worldSpace = false;

    /// <summary>The position in the tween's space.</summary>
    public Vector3 value
    {
        get { return worldSpace ? transform.position : transform.localPosition; }
        set
        {
            if (worldSpace)
            {
                transform.position = value;
            }
            else
            {
                transform.localPosition = value;
            }
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = Vector3.Lerp(from, to, factor);
    }

    /// <summary>
    /// Moves go from where it is to pos (in its tween's space: world when worldSpace is set) over
    /// duration seconds, with the TweenPosition on go (added when it has none).
    /// </summary>
    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition tw = go.GetComponent<TweenPosition>();
        if (tw == null)
        {
            tw = go.AddComponent<TweenPosition>();
        }
        tw.from = tw.value;
        tw.to = pos;
        tw.duration = duration;
        tw.PlayForward();
        tw.ResetToBeginning();
        return tw;
    }
}

/// <summary>Scales its object from `from` to `to` (local scale).</summary>
public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    public Vector3 value
    {
        get { return transform.localScale; }
        set { transform.localScale = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = Vector3.Lerp(from, to, factor);
    }

    /// <summary>Scales go from its scale now to scale over duration seconds.</summary>
    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale tw = go.GetComponent<TweenScale>();
        if (tw == null)
        {
            tw = go.AddComponent<TweenScale>();
        }
        tw.from = tw.value;
        tw.to = scale;
        tw.duration = duration;
        tw.PlayForward();
        tw.ResetToBeginning();
        return tw;
    }
}

/// <summary>Fades the widget (or else the panel) on its object from `from` to `to` alpha.</summary>
public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;
    private float alpha = 1f;

    public float value
    {
        get
        {
            UIWidget w = GetComponent<UIWidget>();
            if (w != null)
            {
                return w.alpha;
            }
            UIPanel p = GetComponent<UIPanel>();
            return p != null ? p.alpha : alpha;
        }
        set
        {
            alpha = value;
            UIWidget w = GetComponent<UIWidget>();
            if (w != null)
            {
                w.alpha = value;
                return;
            }
            UIPanel p = GetComponent<UIPanel>();
            if (p != null)
            {
                p.alpha = value;
            }
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = Mathf.Lerp(from, to, factor);
    }
}

/// <summary>Turns its object from `from` to `to` (local Euler angles, in degrees).</summary>
public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    public Quaternion value
    {
        get { return transform.localRotation; }
        set { transform.localRotation = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = Quaternion.Euler(Vector3.Lerp(from, to, factor));
    }
}
