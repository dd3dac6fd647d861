/// <summary>The per-type cache CacheRegistry hands out: a ConcurrentCache that can be filled by index.</summary>
public class Cache<R> : ConcurrentCache<R>, IValueSetter
{
    void IValueSetter.SetValue(int index, object value)
    {
        Set(index, (R)value);
    }
}
