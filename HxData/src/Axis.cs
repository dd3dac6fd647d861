/// <summary>
/// The axis of a property table that a lookup key is read on.
/// </summary>
public enum Axis
{
    X,
    Y
}
