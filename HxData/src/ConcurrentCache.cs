/*
 * Stores values of one type under integer keys in a thread-safe dictionary and casts values
 * through the untyped cache interface.
 */
using System.Collections.Concurrent;

public class ConcurrentCache<T> : IUntypedCache
{
    private ConcurrentDictionary<int, T> list;
    public ConcurrentCache()
    {
        this.list = new ConcurrentDictionary<int, T>();
    }

    public ConcurrentDictionary<int, T> Items
    {
        get
        {
            return list;
        }

        private set
        {
            list = value;
        }
    }
    public bool Exists(int key)
    {
        return this.list.ContainsKey(key);
    }

    public void Set(int key, T value)
    {
        // Inserts or overwrites, and the update delegate ignores the old value.
        this.list.AddOrUpdate(key, value, (a,b) => value);
    }
    public T Get(int key)
    {
        // Throws KeyNotFoundException when the key is absent, so call Exists first.
        return this.list[key];
    }

    void IUntypedCache.Set(int i, object value)
    {
        this.Set(i, (T)value);
    }

    object IUntypedCache.Get(int i)
    {
        return this.Get(i);
    }
}
