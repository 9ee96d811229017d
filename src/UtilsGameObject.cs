using UnityEngine;

/// <summary>
/// Null-safe helpers for game objects.
/// </summary>
public static class UtilsGameObject
{
    public static void SetActive(GameObject go, bool active)
    {
        if (go != null && go.activeSelf != active)
        {
            go.SetActive(active);
        }
    }

    public static void SetActive(Component com, bool active)
    {
        if (com != null)
        {
            SetActive(com.gameObject, active);
        }
    }

    /// <summary>
    /// A copy of go; with sameParent it is placed under go's parent with go's local position.
    /// </summary>
    public static GameObject Clone(GameObject go, bool sameParent)
    {
        if (go == null)
        {
            return null;
        }
        GameObject copy = Object.Instantiate(go, sameParent ? go.transform.parent : null);
        copy.name = go.name;
        return copy;
    }

    /// <summary>
    /// With resetTransform the child sits at the parent's origin at scale one; without it, it
    /// keeps its local position.
    /// </summary>
    public static void SetParent(GameObject go, GameObject parent, bool resetTransform = false)
    {
        if (go == null)
        {
            return;
        }
        go.transform.SetParent(parent == null ? null : parent.transform, false);
        if (resetTransform)
        {
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
        }
    }

    public static T MayComponent<T>(GameObject go) where T : Component
    {
        T com = go.GetComponent<T>();
        if (com == null)
        {
            com = go.AddComponent<T>();
        }
        return com;
    }
}
