using UnityEngine;

/// <summary>
/// Pooled flying icon that travels from a world position to the home screen; it hides itself,
/// returns to the pool and reports its index when the tween ends.
/// </summary>
public class BackHomeEffectComponent : MonoBehaviour
{
    public UISprite sp;
    public TweenPosition tp;
    private int ind;

    public void Play(Vector3 from, Vector3 to, int id,int _ind)
    {
        // A non-positive id has no sprite, so nothing is shown: the object goes straight back to
        // the pool and the index is reported at once.
        if (id<=0)
        {
            SingerObject<BackHomeEffectManager>.inst.returnPool(this);
            UtilsEvent.Excute(SingerObject<BackHomeEffectManager>.inst.OnBackHome, _ind);
            return;
        }
        this.ind = _ind;
        gameObject.transform.position = from;
        tp.from = from;
        tp.to = to;
        UtilsNGUI.SetSprite(sp, "role_" + id);
        UtilsGameObject.SetActive(this.gameObject, true);
        UtilsNGUI.PlayTween(tp, false);
    }

    void Start()
    {
        // Registered once in Start, so every later reuse from the pool fires the same handler.
        UtilsNGUI.SetTweenFinishEvent(tp, (UITweener _tw) => {
            UtilsGameObject.SetActive(this.gameObject, false);
            SingerObject<BackHomeEffectManager>.inst.returnPool(this);
            // The index is raised after the object is pooled, so a listener may already get this
            // instance back from the pool.
            UtilsEvent.Excute(SingerObject<BackHomeEffectManager>.inst.OnBackHome,this.ind);
        });
        tp.worldSpace = true;
    }
}
