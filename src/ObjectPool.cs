/*
 * A pool of plain objects: Get reuses a pushed object or creates one through the create delegate,
 * and Push runs the reset delegate before keeping the object for the next Get.
 */
using System;
using System.Collections.Generic;

public class ObjectPool<T>
{
    private readonly Stack<T> _pool = new Stack<T>();
    private readonly Func<T> _create;
    private readonly Action<T> _reset;

    public ObjectPool(Func<T> create, Action<T> reset)
    {
        _create = create;
        _reset = reset;
    }

    public T Get()
    {
        return _pool.Count > 0 ? _pool.Pop() : _create();
    }

    public void Push(T item)
    {
        if (_reset != null)
        {
            _reset(item);
        }
        _pool.Push(item);
    }
}
