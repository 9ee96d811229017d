/*
 * Pools CombineEffectComponent objects cloned from a template and keeps one running component per
 * integer key in usedIndex. PlayEffect either reuses the component already mapped to a key,
 * restarting it, or takes a new one from the pool. When its animation ends, the component calls
 * RemoveEff, which reports the end through ExcuteEnd, drops the key and returns the object to the
 * pool. Init must run first so that sources and parent are set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CombineEffectManager : SingerObject<CombineEffectManager> {
    public Action<int, int>                         OnCombineEnd;
    private Transform                              parent;
    private Dictionary<int, CombineEffectComponent> usedIndex = new Dictionary<int, CombineEffectComponent>();
    private GameObject                             sources;

    public void Init(GameObject _sources, Transform _parent = null) {
        UtilsGameObject.SetActive(_sources, false);
        parent  = _parent;
        sources = _sources;

        // With no explicit parent, clones go under the template's own parent.
        if (parent == null && sources != null) {
            parent = sources.transform.parent;
        }
    }

    public void PlayEffect(Vector3 pos, int data, int lId, int rId, int _sceneIndex) {
        CombineEffectComponent  com;
        if (usedIndex.ContainsKey(data)) {
            com = usedIndex[data];
        } else {
            com = GetComponent();
            usedIndex[data] = com;
        }

        com.PlayEffect(pos, data, lId, rId, _sceneIndex);
    }

    /// <summary>
    /// Only forgets the mappings. Components still playing later find no entry in RemoveEff, so
    /// their end is not reported.
    /// </summary>
    public void RemoveAllEff() {
        usedIndex.Clear();
    }

    public void RemoveEff(int index) {
        if (usedIndex.ContainsKey(index)) {
            CombineEffectComponent   com = usedIndex[index];
            com.ExcuteEnd();
            usedIndex.Remove(index);
            returnPool(com);
        }
    }

    private CombineEffectComponent GetComponent() {
        var     go = SingerMonoObject<GameObjectPoolManager>.inst.GetGameObjectFromPool(sources, "CombineEffectComponent");
        // The parent is set only when the object taken from the pool has none.
        if (go.transform.parent == null) {
            UtilsGameObject.SetParent(go, parent.gameObject);
        }
        return go.GetComponent<CombineEffectComponent>();
    }

    public void returnPool(CombineEffectComponent com) {
        SingerMonoObject<GameObjectPoolManager>.inst.ReturnGameObjectPool(com.gameObject, "CombineEffectComponent");
    }

    public void ExcuteEnd(int ind, int j) {
        UtilsEvent.Excute(OnCombineEnd, ind, j);
    }
}
