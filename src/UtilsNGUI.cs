using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Null-safe helpers for NGUI widgets, touch events and tweens. Every click and drag set through
/// here is first checked with CanControl (the guide uses it to let only the guided objects take
/// input); a click that gets through is then reported to OnClickGo.
/// </summary>
public static class UtilsNGUI
{
    /// <summary>
    /// Whether an object may take input now; null lets everything through.
    /// </summary>
    public static Func<GameObject, bool> CanControl;

    /// <summary>
    /// Called with the clicked object after its click handler has run.
    /// </summary>
    public static Action<GameObject> OnClickGo;

    private static bool Allowed(GameObject go)
    {
        return CanControl == null || CanControl(go);
    }

    public static void SetText(UILabel lab, object txt)
    {
        if (lab != null)
        {
            lab.text = txt == null ? string.Empty : txt.ToString();
        }
    }

    public static void SetSprite(UISprite sp, string spriteName)
    {
        if (sp != null)
        {
            sp.spriteName = spriteName;
        }
    }

    /// <summary>
    /// Sets (replaces) the click handler of go.
    /// </summary>
    public static void SetOnClick(GameObject go, UIEventListener.VoidDelegate callBack)
    {
        if (go == null)
        {
            return;
        }
        UIEventListener.Get(go).onClick = (_go) =>
        {
            if (!Allowed(_go))
            {
                return;
            }
            if (callBack != null)
            {
                callBack(_go);
            }
            UtilsEvent.Excute(OnClickGo, _go);
        };
    }

    public static void SetOnClick(Component com, UIEventListener.VoidDelegate callBack)
    {
        if (com != null)
        {
            SetOnClick(com.gameObject, callBack);
        }
    }

    public static void SetOnDragStart(GameObject go, UIEventListener.VoidDelegate callBack)
    {
        if (go == null)
        {
            return;
        }
        UIEventListener.Get(go).onDragStart = (_go) =>
        {
            if (Allowed(_go) && callBack != null)
            {
                callBack(_go);
            }
        };
    }

    public static void SetOnDrag(GameObject go, UIEventListener.VectorDelegate callBack)
    {
        if (go == null)
        {
            return;
        }
        UIEventListener.Get(go).onDrag = (_go, delta) =>
        {
            if (Allowed(_go) && callBack != null)
            {
                callBack(_go, delta);
            }
        };
    }

    public static void SetOnDragEnd(GameObject go, UIEventListener.VoidDelegate callBack)
    {
        if (go == null)
        {
            return;
        }
        UIEventListener.Get(go).onDragEnd = (_go) =>
        {
            if (Allowed(_go) && callBack != null)
            {
                callBack(_go);
            }
        };
    }

    /// <summary>
    /// Plays the tween again from its start: forward from `from` to `to`, or with reverse from `to`
    /// back to `from`.
    /// </summary>
    public static void PlayTween(UITweener tw, bool reverse = false)
    {
        if (tw == null)
        {
            return;
        }
        tw.Play(!reverse);
        tw.ResetToBeginning();
    }

    public static void PlayTweens(List<UITweener> tws)
    {
        if (tws == null)
        {
            return;
        }
        foreach (UITweener tw in tws)
        {
            PlayTween(tw);
        }
    }

    /// <summary>
    /// Stops the tweens where they are.
    /// </summary>
    public static void DisabledTweens(List<UITweener> tws)
    {
        if (tws == null)
        {
            return;
        }
        foreach (UITweener tw in tws)
        {
            if (tw != null)
            {
                tw.enabled = false;
            }
        }
    }

    /// <summary>
    /// Sets (replaces) what runs each time the tween finishes.
    /// </summary>
    public static void SetTweenFinishEvent(UITweener tw, Action<UITweener> callBack)
    {
        if (tw != null)
        {
            tw.SetOnFinished(callBack);
        }
    }

    /// <summary>
    /// The same for a callback without the tween. It is generic over the tween's type so that a
    /// parameterless `delegate { }` picks this form rather than being ambiguous.
    /// </summary>
    public static void SetTweenFinishEvent<T>(T tw, Action callBack) where T : UITweener
    {
        SetTweenFinishEvent(tw, callBack == null ? null : (Action<UITweener>)((_tw) => callBack()));
    }

    /// <summary>
    /// Adds to what runs each time the tween finishes.
    /// </summary>
    public static void AddTweenFinishEvent(UITweener tw, Action<UITweener> callBack)
    {
        if (tw != null)
        {
            tw.AddOnFinished(callBack);
        }
    }

    /// <summary>
    /// Plays the sprite animation from its first frame.
    /// </summary>
    public static void PlayAnimatiob(UISpriteAnimation ani)
    {
        if (ani != null)
        {
            ani.ResetToBeginning();
            ani.Play();
        }
    }
}
