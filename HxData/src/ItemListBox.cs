using System.Windows.Forms;

/// <summary>
/// A box of the sizing form that holds a group of input controls, so that their validation runs
/// together (ValidateChildren).
/// </summary>
public class ItemListBox : UserControl
{
}
