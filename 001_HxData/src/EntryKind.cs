/// <summary>
/// How tubes enter a tube sheet or a nozzle joins: the tube patterns (inline, staggered), the
/// nozzle positions (left, center, right), the style variants and the ordinal slots the sizing
/// tables index.
/// </summary>
public enum EntryKind
{
    Inline,
    Staggered,
    Left,
    Center,
    Right,
    Standard,
    Extended,
    Custom,
    Primary,
    Secondary,
    First,
    Second,
    Third,
    Fourth,
    Fifth
}
