/*
 * Plays one merge animation. PlayEffect places the object, starts the left and right slide tweens
 * and sets the three ThingAnimationComponent statuses. When the left tween finishes, a burst
 * effect plays, the two halves hide and the big result scales in. When the scale tween finishes,
 * everything hides and the manager's RemoveEff is called with the same key, which in turn calls
 * ExcuteEnd here. PlayEffect stores intData and sceneIndex so that the tween callbacks and
 * ExcuteEnd can report them later.
 */
using System;
using UnityEngine;
public class CombineEffectComponent : MonoBehaviour {
    public Action<int, int> OnCombineEnd;
    public TweenPosition    leftTw;
    public TweenPosition    rightTw;
    public TweenScale       ts;
    public ThingAnimationComponent leftAni;
    public ThingAnimationComponent rightAni;
    public ThingAnimationComponent bigAni;
    public GameObject       maskGo;
    
    private int             intData;
    private int             sceneIndex;

    /// <summary>
    /// The finish handlers are registered once. Only the left tween's finish drives the next step;
    /// nothing listens for the end of the right tween.
    /// </summary>
    void Start () {
        UtilsNGUI.SetTweenFinishEvent(leftTw, (_tw) => {
            playEff();
            UtilsGameObject.SetActive(leftAni, false);
            UtilsGameObject.SetActive(rightAni, false);
            UtilsGameObject.SetActive(bigAni, true);
            UtilsNGUI.PlayTween(ts, false);
        });
        UtilsNGUI.SetTweenFinishEvent(ts, (_tw) => {
            UtilsGameObject.SetActive(this.gameObject, false);
            UtilsGameObject.SetActive(maskGo, false);
            UtilsGameObject.SetActive(bigAni, false);
            SingerObject<CombineEffectManager>.inst.RemoveEff(intData);
        });
    }

    public void PlayEffect(Vector3 pos, int data, int lId, int rId, int _sceneIndex) {
        intData = data;
        sceneIndex = _sceneIndex;
        UtilsGameObject.SetActive(gameObject, true);
        transform.position = pos;
        // The result shows the status after the right one, so rId 3 gives bigAni status 4. It
        // stays hidden until the slide ends.
        bigAni.ChangeStatus(rId + 1);
        UtilsGameObject.SetActive(bigAni, false);
        UtilsNGUI.PlayTween(leftTw, false);
        UtilsNGUI.PlayTween(rightTw, false);
        UtilsGameObject.SetActive(maskGo, true);

        leftAni.ChangeStatus(lId);
        rightAni.ChangeStatus(rId);

        SingerMonoObject<SoundManager>.inst.PlaySe(SoundClassify.SeType.Combine);
    }

    public void ExcuteEnd() {
        UtilsEvent.Excute(OnCombineEnd, intData, sceneIndex);
        SingerObject<CombineEffectManager>.inst.ExcuteEnd(intData, sceneIndex);
    }

    private void playEff() {
        SingerObject<EffectManager>.inst.PlayEffectOnece(SingerObject<EffectManager>.inst.hechengEff, 
                                                         transform.parent.gameObject,
                                                         transform.position);
    }
}
