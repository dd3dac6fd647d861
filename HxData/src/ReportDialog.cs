using System;
using System.Linq;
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

    /// <summary>A result window holding the channel rows of a computed sequence, one a line.</summary>
    internal static ReportDialog ForRows(string title, NodeList rows)
    {
        ReportDialog dialog = new ReportDialog();
        dialog.Text = title;
        dialog.Tag = string.Join(Environment.NewLine, rows.TakeWhile(row => row.Slot > 0)
            .Select(row => string.Join("\t", row.Slot, row.Code, row.Side, row.Channel, row.Label, row.Alias))) + Environment.NewLine;
        return dialog;
    }

    /// <summary>
    /// Shows a listing: in the result window the run opens when the details are asked for (above
    /// its channel rows), else in a window of its own.
    /// </summary>
    internal static void ShowListing(IWin32Window owner, ReportDialog results, bool detailed, string title, string listing)
    {
        if (detailed && results != null && !results.IsDisposed)
        {
            results.Listing = listing + Environment.NewLine + results.Tag;
            return;
        }
        using (ReportDialog dialog = new ReportDialog())
        {
            dialog.Text = title;
            dialog.Listing = listing;
            dialog.ShowDialog(owner);
        }
    }
}
