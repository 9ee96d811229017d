using UnityEngine;

/// <summary>
/// Loads assets from Resources. A prefab is placed as a copy under the UI root when instantiate is
/// set, else the prefab itself is returned.
/// </summary>
public class AssetsManager : SingerObject<AssetsManager>
{
    public T Load<T>(string path, bool instantiate = true) where T : Object
    {
        T asset = Resources.Load<T>(path);
        if (instantiate && asset is GameObject)
        {
            GameObject go = Object.Instantiate(asset as GameObject, SingerObject<UIManager>.inst.uiRoot.transform);
            go.name = (asset as GameObject).name;
            return go as T;
        }
        return asset;
    }
}
