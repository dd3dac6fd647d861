/// <summary>
/// Assigns an untyped value to a slot chosen by an integer index.
/// </summary>
public interface IValueSetter
{
    void SetValue(int index, object value);
}
