using System;
using System.Collections.Generic;

/// <summary>
/// Named events: every listener added under a name is called when that name is dispatched. One
/// argument reaches the listener as itself; several arrive as an object[].
/// </summary>
public class EventDispatcher : SingerObject<EventDispatcher>
{
    private Dictionary<string, Action<object>> events = new Dictionary<string, Action<object>>();

    public void AddEvent(string name, Action<object> listener)
    {
        Action<object> cur;
        events.TryGetValue(name, out cur);
        events[name] = cur + listener;
    }

    public void DispatchEvent(string name, params object[] args)
    {
        Action<object> listener;
        if (events.TryGetValue(name, out listener) && listener != null)
        {
            listener(args == null ? null : args.Length == 1 ? args[0] : args);
        }
    }
}
