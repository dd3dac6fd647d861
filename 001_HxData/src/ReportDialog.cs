using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// The channel editor's result window: the plate listing of a computed sequence and, when the
/// details are asked for, its channel rows.
/// </summary>
public class ReportDialog : Form
{
    private readonly TextBox listingBox;

    public ReportDialog()
    {
        listingBox = new TextBox();
        listingBox.Multiline = true;
        listingBox.ReadOnly = true;
        listingBox.ScrollBars = ScrollBars.Both;
        listingBox.WordWrap = false;
        listingBox.Dock = DockStyle.Fill;
        listingBox.Font = new Font(FontFamily.GenericMonospace, 9f);
        Controls.Add(listingBox);
        ClientSize = new Size(640, 480);
        StartPosition = FormStartPosition.CenterParent;
        ShowInTaskbar = false;
    }

    /// <summary>The text the window shows.</summary>
    public string Listing
    {
        get { return listingBox.Text; }
        set { listingBox.Text = value; }
    }
}
