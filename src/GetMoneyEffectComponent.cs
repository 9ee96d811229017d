/*
 * Shows a floating money amount. Play formats the text, places and shows the pooled object, and
 * starts its move and fade tweens. When the move tween ends, the object hides and goes back to
 * GetMoneyEffectManager's pool.
 */
using UnityEngine;

public class GetMoneyEffectComponent : MonoBehaviour {
    public UILabel     lab;
    public TweenPosition tp;
    public TweenAlpha  ta;

    public void Play(Vector3 worldPos, string money) {
        // A null amount shows nothing.
        if (money == null) {
            return;
        }
        UtilsNGUI.SetText(lab, SingerObject<SLongUnitTransform>.inst.Transform(money));
        this.gameObject.transform.position = worldPos;
        UtilsGameObject.SetActive(this.gameObject, true);
        UtilsNGUI.PlayTween(tp, false);
        UtilsNGUI.PlayTween(ta, false);
    }

    void Start() {
        UtilsNGUI.SetTweenFinishEvent(tp, (_tw) => {
            UtilsGameObject.SetActive(gameObject, false);
            SingerObject<GetMoneyEffectManager>.inst.returnPool(this);
        });
    }
}
