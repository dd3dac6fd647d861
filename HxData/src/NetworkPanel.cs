using System;
using System.Drawing;
using System.Windows.Forms;
using Common;
using CustomForms.Options;

/// <summary>
/// The network page of AppOptionsForm: the region whose servers and database the program uses
/// (the Region setting, AppSettings2.Region).
/// </summary>
public class NetworkPanel : OptionsPanel
{
    private readonly Label regionLabel = new Label();
    private readonly ComboBox regionBox = new ComboBox();

    public NetworkPanel()
    {
        regionLabel.AutoSize = true;
        regionLabel.Location = new Point(6, 12);
        regionLabel.Text = "Region:";
        regionBox.DropDownStyle = ComboBoxStyle.DropDownList;
        regionBox.Location = new Point(80, 8);
        regionBox.Size = new Size(150, 21);
        regionBox.Items.AddRange(new object[] { Regions.US, Regions.EU, Regions.IN, Regions.CN });
        Controls.Add(regionLabel);
        Controls.Add(regionBox);
        CategoryPath = "Network";
        DisplayName = "Region";
        Name = "NetworkPanel";
        Size = new Size(356, 451);
    }

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        regionBox.SelectedItem = IxdeTec.Properties.Settings.Instance.Region;
    }

    protected override void OptionsSaving(object sender, EventArgs e)
    {
        // An unloaded page still shows no region, so nothing is stored.
        if (!PanelLoaded || regionBox.SelectedItem == null)
            return;
        IxdeTec.Properties.Settings.Instance.Region = (Regions)regionBox.SelectedItem;
        AppSettings2.Save();
    }
}
