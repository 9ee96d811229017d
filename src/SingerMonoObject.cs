using UnityEngine;

/// <summary>
/// A singleton component: the first read of inst puts it on a game object of its own, kept for the
/// whole session.
/// </summary>
public class SingerMonoObject<T> : MonoBehaviour where T : SingerMonoObject<T>
{
    private static T _inst;
    public static T inst
    {
        get
        {
            if (_inst == null)
            {
                GameObject go = new GameObject(typeof(T).Name);
                DontDestroyOnLoad(go);
                _inst = go.AddComponent<T>();
            }
            return _inst;
        }
    }
}
