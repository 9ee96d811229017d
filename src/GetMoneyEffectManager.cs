/*
 * Hands out a pooled copy of a money popup template for each PlayEffect call, and each copy
 * returns itself to the pool when its tween ends. Init must run first: it hides the template and
 * sets the parent for new copies.
 */
using UnityEngine;

public class GetMoneyEffectManager : SingerObject<GetMoneyEffectManager> {
    private Transform            parent;
    private GameObject           sources;

    public void Init(Transform _parent, GameObject _sources) {
        UtilsGameObject.SetActive(_sources, false);
        parent  = _parent;
        sources = _sources;
    }

    public void PlayEffect(Vector3 worldPos, string money) {
        GetMoneyEffectComponent  com = GetComponent();
        com.Play(worldPos, money);
    }

    private GetMoneyEffectComponent GetComponent() {
        var     go = SingerMonoObject<GameObjectPoolManager>.inst.GetGameObjectFromPool(sources, "GetMoneyEffectComponent");
        if (go.transform.parent == null) {
            UtilsGameObject.SetParent(go, parent.gameObject);
        }
        return go.GetComponent<GetMoneyEffectComponent>();
    }

    public void returnPool(GetMoneyEffectComponent com) {
        // This pool key must match the one used in GetComponent so that returned objects are
        // reused.
        SingerMonoObject<GameObjectPoolManager>.inst.ReturnGameObjectPool(com.gameObject, "GetMoneyEffectComponent");
    }
}
