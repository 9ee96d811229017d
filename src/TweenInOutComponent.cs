using System;
using UnityEngine;

/// <summary>
/// A cover that tweens in when its object is shown and out on PlayTweenOut: its tween plays
/// forward to come in and back to go out. OnTweenInEvent runs when it is fully in,
/// OnTweenOutEvent when it is fully out. Without a tween of its own it fades its object in and
/// out.
/// </summary>
public class TweenInOutComponent : MonoBehaviour
{
    public Action OnTweenInEvent;
    public Action OnTweenOutEvent;
    public UITweener tween;
    private bool isIn;

    void Awake()
    {
        if (tween == null)
        {
            tween = GetComponent<UITweener>();
        }
        if (tween == null)
        {
            TweenAlpha fade = gameObject.AddComponent<TweenAlpha>();
            fade.from = 0f;
            fade.to = 1f;
            tween = fade;
        }
        UtilsNGUI.SetTweenFinishEvent(tween, (UITweener _tw) =>
        {
            UtilsEvent.Excute(isIn ? OnTweenInEvent : OnTweenOutEvent);
        });
    }

    void OnEnable()
    {
        PlayTweenIn();
    }

    public void PlayTweenIn()
    {
        isIn = true;
        UtilsNGUI.PlayTween(tween);
    }

    public void PlayTweenOut()
    {
        isIn = false;
        UtilsNGUI.PlayTween(tween, true);
    }
}
