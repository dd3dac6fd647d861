/// <summary>
/// A sizing window whose input controls a menu item or button follows while it is active: Accept
/// hands the window's controls to the group, Complete empties it again.
/// </summary>
public interface IConversionView
{
    void Accept(ControlGroup group);

    void Complete(ControlGroup group);
}
