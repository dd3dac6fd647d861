/// <summary>
/// What the user asks to do with a report document (PageEventArgs.Page, ItemEventArgs.Item).
/// </summary>
public enum ActionKind
{
    View,
    Print,
    Export,
    Open,
    Save
}
