/// <summary>A cache of values by integer key, read and written without knowing the value type.</summary>
public interface IUntypedCache
{
    void Set(int i, object value);

    object Get(int i);
}
