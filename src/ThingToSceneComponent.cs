/*
 * Flies a thing's image from a start position to a target object with a position tween and a scale
 * tween, then hides itself and calls OnEnd. Start puts the position tween in world space and hooks
 * its finish, so MoveToTarget works with world positions.
 */
using UnityEngine;
using System;
using System.Security;
public class ThingToSceneComponent : MonoBehaviour
{
    public ThingAnimationComponent ani;
    public TweenPosition tp;
    public TweenScale ts;
    public Action OnEnd;
    private void Start()
    {
        tp.worldSpace = true;
        UtilsNGUI.SetTweenFinishEvent(tp, _tw =>
        {
            UtilsGameObject.SetActive(gameObject, false);
            UtilsEvent.Excute(OnEnd);
        });
    }

    public void MoveToTarget(int lvlId, Vector3 startPos, GameObject target)
    {
        ani.ChangeStatus(lvlId);
        UtilsGameObject.SetActive(gameObject, true);
        gameObject.transform.position = startPos;
        tp.transform.localPosition = Vector3.one;
        tp.from = startPos;
        tp.to = target.transform.position;

        UtilsNGUI.PlayTween(tp, false);
        UtilsNGUI.PlayTween(ts, false);
    }
}
