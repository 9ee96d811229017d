/*
 * Loads five effect prefabs in Init and plays any of them once from the GameObjectPoolManager
 * pool. The instance is returned to the pool under the prefab's name when it ends. Init must run
 * before these fields are passed to PlayEffectOnece.
 */
using System;
using UnityEngine;

public class EffectManager : SingerObject<EffectManager>
{
	public EffectLife hechengEff;
	public EffectLife deleteEff;
	public EffectLife yanchenEff;
	public EffectLife jinbiEff;
	public EffectLife bossApearEff;

	public EffectManager()
	{
	}

	public void Init()
	{
		hechengEff = SingerObject<AssetsManager>.inst.Load<GameObject>("eff_hechengtexiao_1", false).GetComponent<EffectLife>();
		deleteEff = SingerObject<AssetsManager>.inst.Load<GameObject>("eff_shanchutexiao_1", false).GetComponent<EffectLife>();
		yanchenEff = SingerObject<AssetsManager>.inst.Load<GameObject>("eff_yanchen", false).GetComponent<EffectLife>();
		jinbiEff = SingerObject<AssetsManager>.inst.Load<GameObject>("eff_jinbi", false).GetComponent<EffectLife>();
		bossApearEff = SingerObject<AssetsManager>.inst.Load<GameObject>("eff_bosschuxiantexiao_1", false).GetComponent<EffectLife>();
	}

	public EffectLife PlayEffectOnece(EffectLife go, GameObject parent, Vector3 pos, System.Action OnEnd = null)
	{
		if (go != null)
		{
			// The prefab's name is the pool key both here and on return, so each instance goes
			// back to the pool it came from.
			EffectLife el = SingerMonoObject<GameObjectPoolManager>.inst.GetGameObjectFromPool(go.gameObject, go.name).GetComponent<EffectLife>();
            // Parent is set first, then the world position is applied.
            UtilsGameObject.SetParent(el.gameObject, parent, true);
			el.transform.position = pos;
            UtilsGameObject.SetActive(el, true);
            // The handler runs the caller's OnEnd before returning the instance. Each play assigns
            // it anew, replacing the handler from a previous use of the pooled object.
            el.OnEnd = delegate ()
            {
                UtilsEvent.Excute(OnEnd);
				SingerMonoObject<GameObjectPoolManager>.inst.ReturnGameObjectPool(el.gameObject, go.name);
			};
			return el;
		}
		// A null prefab plays nothing and returns null.
		return null;
	}

}
