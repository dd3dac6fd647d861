/*
 * Shows the text of an error builder in a read-only box, in a window placed at a small random
 * offset, and enables the close button only while the check box is ticked.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

public partial class ScreenPlacementForm : Form
{
    public ScreenPlacementForm(StringBuilder errorbuilder)
    {
        InitializeComponent();

        // Starts disabled to match the unchecked box; the CheckedChanged handler keeps the two in
        // step afterwards.
        this.buttonClose.Enabled = this.checkBoxDone.Checked;
        Random rnd = new Random();
        Random rnd2 = new Random();

        var w = this.Width;
        var h = this.Height;

        // Each offset is 0 to 9 percent of the form's size, e.g. width 300 and a draw of 5 gives x
        // = 5 * 300 / 100 = 15.
        this.Location = new Point(rnd.Next(0, 10) * w / 100, rnd2.Next(0, 10) * h / 100);

        textBoxErrors.Text = errorbuilder.ToString();
    }
    private void checkBoxDone_CheckedChanged(object sender, EventArgs e)
    {
        this.buttonClose.Enabled = this.checkBoxDone.Checked;
    }

    private void buttonClose_Click(object sender, EventArgs e)
    {
        Close();
    }

    private void ClipboardForm_Load(object sender, EventArgs e)
    {

    }
}
