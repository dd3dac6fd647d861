/// <summary>
/// A list entry that tells whether it is a valid choice.
/// </summary>
public interface IValidatable
{
    bool IsValid { get; }
}

/// <summary>
/// The same contract under the name the default entries of DefaultEntries.cs use.
/// </summary>
public interface IDefaultable : IValidatable
{
}
