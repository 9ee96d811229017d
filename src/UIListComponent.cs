using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Names several components on one object by their place in a list, for an object that holds
/// more than one of a kind (two tweens of the same type, say).
/// </summary>
public class UIListComponent : MonoBehaviour
{
    public List<Component> coms = new List<Component>();

    /// <summary>
    /// The component at index as T. A place the list does not fill yet gets a new T on this
    /// object, standing in for what the prefab's list held.
    /// </summary>
    public T GetComponent<T>(int index) where T : Component
    {
        while (coms.Count <= index)
        {
            coms.Add(null);
        }
        if (coms[index] == null)
        {
            coms[index] = gameObject.AddComponent<T>();
        }
        return coms[index] as T;
    }
}
