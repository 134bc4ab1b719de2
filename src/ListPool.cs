using System;
using System.Collections.Generic;

/// <summary>
/// Reusable lists: New hands out a list and the returned lease gives it back, emptied, when it is
/// disposed.
/// </summary>
public static class ListPool<T>
{
    private static readonly Stack<List<T>> pool = new Stack<List<T>>();

    public static IDisposable New(out List<T> list)
    {
        list = pool.Count > 0 ? pool.Pop() : new List<T>();
        return new Lease(list);
    }

    private class Lease : IDisposable
    {
        private List<T> list;

        public Lease(List<T> list)
        {
            this.list = list;
        }

        public void Dispose()
        {
            if (list == null)
            {
                return;
            }
            list.Clear();
            pool.Push(list);
            list = null;
        }
    }
}
