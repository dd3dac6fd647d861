using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// The remarks drop-down of the sizing form (HeatExchangerForm): the run's remark, initials and
/// item number. The form shows the start of the remark on its link and saves the remarks with
/// the run.
/// </summary>
public class PageEditor : TitleBarDropDown
{
    private readonly TextBox remarkBox = new TextBox();
    private readonly TextBox initialsBox = new TextBox();
    private readonly TextBox itemNumberBox = new TextBox();
    private PlatecoilRemark remarks = new PlatecoilRemark();
    private bool showing;

    public event EventHandler RemarksChanged;

    public PageEditor()
    {
        remarkBox.Multiline = true;
        remarkBox.SetBounds(4, 24, 240, 60);
        initialsBox.SetBounds(4, 88, 116, 20);
        itemNumberBox.SetBounds(128, 88, 116, 20);
        Controls.AddRange(new Control[] { remarkBox, initialsBox, itemNumberBox });
        Size = new Size(248, 112);
        remarkBox.TextChanged += OnBoxChanged;
        initialsBox.TextChanged += OnBoxChanged;
        itemNumberBox.TextChanged += OnBoxChanged;
        InitializeDropDown();
    }

    /// <summary>
    /// Setting the remarks shows them in the boxes; null starts an empty set.
    /// </summary>
    public PlatecoilRemark Remarks
    {
        get { return remarks; }
        set
        {
            remarks = value ?? new PlatecoilRemark();
            showing = true;
            remarkBox.Text = remarks.Remark;
            initialsBox.Text = remarks.Initials;
            itemNumberBox.Text = remarks.ItemNumber;
            showing = false;
            OnRemarksChanged();
        }
    }

    private void OnBoxChanged(object sender, EventArgs e)
    {
        if (showing)
            return;
        remarks.Remark = remarkBox.Text;
        remarks.Initials = initialsBox.Text;
        remarks.ItemNumber = itemNumberBox.Text;
        OnRemarksChanged();
    }

    private void OnRemarksChanged()
    {
        EventHandler handler = RemarksChanged;
        if (handler != null)
            handler(this, EventArgs.Empty);
    }
}
