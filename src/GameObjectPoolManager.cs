using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reuses copies of a source object under a key: a returned copy is hidden under the pool until it
/// is taken again.
/// </summary>
public class GameObjectPoolManager : SingerMonoObject<GameObjectPoolManager>
{
    private Dictionary<string, Stack<GameObject>> pools = new Dictionary<string, Stack<GameObject>>();

    public GameObject GetGameObjectFromPool(GameObject source, string key)
    {
        Stack<GameObject> pool;
        while (pools.TryGetValue(key, out pool) && pool.Count > 0)
        {
            GameObject go = pool.Pop();
            if (go != null)
            {
                return go;
            }
        }
        GameObject copy = Object.Instantiate(source, transform);
        copy.name = source.name;
        return copy;
    }

    public void ReturnGameObjectPool(GameObject go, string key)
    {
        if (go == null)
        {
            return;
        }
        Stack<GameObject> pool;
        if (!pools.TryGetValue(key, out pool))
        {
            pool = new Stack<GameObject>();
            pools[key] = pool;
        }
        UtilsGameObject.SetActive(go, false);
        go.transform.SetParent(transform, false);
        pool.Push(go);
    }
}
