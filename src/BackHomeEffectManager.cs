/*
 * Pools and places the fly-back-home sprite effects. Init hides the template object and stores the
 * parent for copies. PlayEffect takes a pooled copy under the "BackHomeEffectComponent" key and
 * passes it positions, sprite id and index. The component later hands itself back through
 * returnPool, and OnBackHome receives the index.
 */
using System;
using UnityEngine;

/// <summary>
/// 返回主界面飞行效果管理
/// </summary>
public class BackHomeEffectManager : SingerObject<BackHomeEffectManager>
{
    /// <summary>
    /// Receives the index given to PlayEffect, either when the tween finishes or at once when the
    /// id is not positive.
    /// </summary>
    public Action<int> OnBackHome;
    private Transform parent;
    private GameObject sources;

    public void Init(Transform _parent,GameObject _sources)
    {
        // The template stays hidden, so only pooled copies, which Play activates, are seen.
        UtilsGameObject.SetActive(_sources, false);
        this.parent = _parent;
        this.sources = _sources;
    }

    /// <summary>
    /// 播放回主界面飞行效果
    /// </summary> 
    public void PlayEffect(Vector3 from,Vector3 to, int id,int ind)
    {
        BackHomeEffectComponent com = GetComponent();
        com.Play(from, to,id,ind);
    }

    private BackHomeEffectComponent GetComponent()
    {
        GameObject tempGo = SingerMonoObject<GameObjectPoolManager>.inst.GetGameObjectFromPool(sources, "BackHomeEffectComponent");
        // Objects that already have a parent keep it; only parentless ones are placed under the
        // stored parent.
        if (tempGo.transform.parent == null)
        {
            UtilsGameObject.SetParent(tempGo, this.parent.gameObject,true);
        }
        return tempGo.GetComponent<BackHomeEffectComponent>();
    }

    public void returnPool(BackHomeEffectComponent com)
    {
        SingerMonoObject<GameObjectPoolManager>.inst.ReturnGameObjectPool(com.gameObject,"BackHomeEffectComponent");
    }
}
