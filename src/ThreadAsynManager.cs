/// <summary>
/// Runs coroutines for code that is not a component itself.
/// </summary>
public class ThreadAsynManager : SingerMonoObject<ThreadAsynManager>
{
}
