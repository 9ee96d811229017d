/*
 * Keeps one stack per type. GetFromPool pops the most recently returned object or creates a new
 * one.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Reuses plain objects by type.
/// </summary>
public class ObjectPoolManager : SingerObject<ObjectPoolManager>
{
    private Dictionary<Type, Stack<object>> pools = new Dictionary<Type, Stack<object>>();

    public T GetFromPool<T>() where T : new()
    {
        Stack<object> pool;
        if (pools.TryGetValue(typeof(T), out pool) && pool.Count > 0)
        {
            return (T)pool.Pop();
        }
        return new T();
    }

    public void ReturnPool<T>(T obj)
    {
        if (obj == null)
        {
            return;
        }
        Stack<object> pool;
        // Pools are keyed by the generic argument, not the runtime type.
        if (!pools.TryGetValue(typeof(T), out pool))
        {
            pool = new Stack<object>();
            pools[typeof(T)] = pool;
        }
        // The Contains check stops one instance from being queued twice and then handed to two
        // callers.
        if (!pool.Contains(obj))
        {
            pool.Push(obj);
        }
    }
}
