/*
 * Animates one coin or diamond. Play shows it and plays its sprite animation and scale tween.
 * After aniCd seconds a CutDown starts the position tween toward target, which lasts the given
 * number of seconds, and OnMoveEnd fires when that tween finishes.
 */
using System;
using UnityEngine;
/// <summary>
/// 金钱飞行效果
/// </summary>
public class MoneyMoveEffect : MonoBehaviour {
    /** 开始时间控制 **/
    public float   aniCd = 0.5f;
    /** 序号 **/
    public int     id;
    /** 结束CallBack **/
    public Action  OnMoveEnd;
    /** 光圈动画 **/
    public UISpriteAnimation   spAni;
    /** 位置渐变动画 **/
    public TweenPosition       tp;
    /** 变大动画**/
    public TweenScale          ts;
    /** 目标 **/
    public Transform           target;

    private bool     isFirst = true;
    private float    sec = 1f;
    private CutDown  cd;

    public void Play(float _sec) {
        sec = _sec;
        UtilsGameObject.SetActive(this.gameObject, true);
        // from, to and the finish handler are set only on the first Play, so the target's position
        // is read once. Later moves still start from the current position.
        if (isFirst) {
            isFirst       = false;
            tp.from       = this.transform.position;
            tp.to         = target.position;
            tp.worldSpace = true;
            UtilsNGUI.SetTweenFinishEvent(tp, (_tw) => {
                UtilsEvent.Excute(OnMoveEnd);
            });
        }
        if (tp != null) {
            tp.enabled = false;
        }
        if (ts != null) {
            ts.enabled = false;
        }
        UtilsNGUI.PlayAnimatiob(spAni);
        if (cd == null) {
            // The CutDown is added once and reused, and its callback is replaced on each Play.
            cd = this.gameObject.AddComponent<CutDown>();
        }
        cd.OnTimeEnd = (_cd) => {
            Move();
        };
        UtilsNGUI.PlayTween(ts, false);
        cd.StartCutDown(aniCd, false);
    }

    private void Move() {
        tp.duration = sec;
        tp.from = tp.transform.position;
        UtilsNGUI.PlayTween(tp, false);
    }
}
