/// <summary>
/// How tubes enter a tube sheet or a nozzle joins: the tube patterns (inline, staggered), the
/// nozzle positions (left, center, right), the style variants and the ordinal slots the sizing
/// tables index.
/// </summary>
public enum EntryKind
{
    Inline = 100,
    Staggered,
    Left,
    Center,
    Right,
    Standard,
    Extended,
    Custom,
    Primary,
    Secondary,
    // The five styles of the platecoil style list, numbered 1 to 5 as their saved style number.
    First = 1,
    Second,
    Third,
    Fourth,
    Fifth
}
