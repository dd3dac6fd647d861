/// <summary>
/// An observable component as an input the grouped menu items follow (MainForm2 adds its options
/// component to the window manager's group): it holds an error while it is disabled, so the item
/// that follows it goes inactive with it. Its value is its modified flag.
/// </summary>
public partial class ObservableComponent : ApplyEventArgs
{
    object ApplyEventArgs.AppliedValue
    {
        get { return IsModified; }
        set { IsModified = (bool)value; }
    }

    object ApplyEventArgs.EnteredValue
    {
        get { return IsModified; }
    }

    bool ApplyEventArgs.HasError()
    {
        return !Enabled;
    }
}
