/*
 * Form deriving from PersistStateForm whose constructor only runs InitializeComponent.
 */
using System.Windows.Forms;
using CustomForms;

public partial class MainForm3 : PersistStateForm
{
    public MainForm3()
    {
        InitializeComponent();
    }
}
