/*
 * Pops an object with a scale tween while showing an EffectLife child. Reset restores scale 1 and
 * hides the child, and OnEnd fires when the scale tween finishes.
 */
using System;
using UnityEngine;

public class MoneyMoveScaleEffect : MonoBehaviour {
    public Action OnEnd;
    public TweenScale   ts;
    public EffectLife   eff;

    void Awake() {
        UtilsNGUI.SetTweenFinishEvent(ts, (_tw) => {
            UtilsEvent.Excute(OnEnd);
        });
    }

    public void Reset() {
        ts.transform.localScale = Vector3.one;
        ts.enabled = false;
        UtilsGameObject.SetActive(eff, false);
    }

    public void Play() {
        UtilsGameObject.SetActive(eff, true);
        UtilsNGUI.PlayTween(ts, false);
    }
}
