using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One item of a ListView; keeps the objects its init found, by name.
/// </summary>
public class ListItem : MonoBehaviour
{
    private Dictionary<string, object> customObjs = new Dictionary<string, object>();

    public void AddCustomObj<T>(string key, T obj)
    {
        customObjs[key] = obj;
    }

    public T GetCustomObj<T>(string key)
    {
        return UtilsObjectTransform.TransformObj<object, T>(UtilsCollections.GetByKey(customObjs, key));
    }
}
