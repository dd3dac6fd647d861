using System;

/// <summary>
/// Copies of the values a model holds, so that a cloned model shares no measurement with its
/// source.
/// </summary>
internal static partial class CopyHelper
{
    /// <summary>
    /// A copy made through the value's own Clone method; a value without one, or null, is returned
    /// as it is.
    /// </summary>
    public static T DeepCopy<T>(T value)
    {
        if (value == null)
            return value;
        System.Reflection.MethodInfo clone = value.GetType().GetMethod("Clone", Type.EmptyTypes);
        if (clone == null)
            return value;
        return (T)clone.Invoke(value, null);
    }
}
