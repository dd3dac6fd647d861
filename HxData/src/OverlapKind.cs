/// <summary>
/// Where a level in a tank lies: in the bottom head, in the shell, in the top head, or above it.
/// </summary>
public enum OverlapKind
{
    InBottomHead,
    InShell,
    InTopHead,
    AboveTop
}
