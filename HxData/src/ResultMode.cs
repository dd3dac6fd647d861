/// <summary>
/// How much the sizing form's result options show: nothing, the simple or the detailed checks,
/// or the standard set.
/// </summary>
public enum ResultMode
{
    None,
    Simple,
    Detailed,
    Standard
}
