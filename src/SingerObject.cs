/// <summary>
/// A plain singleton: the first read of inst makes the one instance.
/// </summary>
public class SingerObject<T> where T : new()
{
    private static T _inst;
    public static T inst
    {
        get
        {
            if (_inst == null)
            {
                _inst = new T();
            }
            return _inst;
        }
    }
}
