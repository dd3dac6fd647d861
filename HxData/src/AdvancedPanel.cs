/*
 * Lets the user choose the output unit system from built-in choices or a custom one edited in
 * place, and stores that choice when options are saved. Panel_Load checks the radio button
 * matching the stored setting and fills the editor from the custom output system. Presets and file
 * loading only change the editor's contents, and nothing reaches the custom system or settings
 * until OptionsSaving runs.
 */
using System;
using Measurements.UnitSystems;
using System.Windows.Forms;
using Measurements;
using CustomForms.Options;

public partial class AdvancedPanel : OptionsPanel
{
    public AdvancedPanel()
    {
        InitializeComponent();
        // With these hidden, the Metric case in Panel_Load checks a button the user cannot see.
        metricPresetButton.Visible = false;
        metricRadioButton.Visible = false;
    }

    protected override void OptionsSaving(object sender, EventArgs e)
    {
        // Nothing is written unless PanelLoaded is true, and the editor is only filled in
        // Panel_Load.
        if (this.PanelLoaded)
        {
            try
            {
                // The editor's values go into the shared custom output instance whichever radio
                // button is checked. An IOException only shows a message, and the setting below is
                // still saved.
                this.unitSystemEditor.Save((CustomUnitSystem)CustomOutputUnitSystem.Instance);
            }
            catch (System.IO.IOException)
            {
                MessageBox.Show(String.Format("Failed to save the Custom Output Unit System to '{0}'.", CustomUnitSystem.FilePath), "File Write Error");
            }

            // When none of the first three is checked, the choice is CustomOutput.
            if (usRadioButton.Checked)
                AppSettings.OutputUnitSystem = UnitSystems.US;
            else if (siRadioButton.Checked)
                AppSettings.OutputUnitSystem = UnitSystems.SI;
            else if (metricRadioButton.Checked)
                AppSettings.OutputUnitSystem = UnitSystems.Metric;
            else
                AppSettings.OutputUnitSystem = UnitSystems.CustomOutput;

            AppSettings.Save();
        }
    }

    private void UnitSystemRadioButton_CheckedChanged(object sender, EventArgs e)
    {
        // The editor and both button panels are usable only while the custom option is checked.
        this.unitSystemEditor.Enabled = this.customRadioButton.Checked;
        this.presetPanel.Enabled = this.unitSystemEditor.Enabled;
        this.bottomPanel.Enabled = this.unitSystemEditor.Enabled;
    }

    private void Panel_Load(object sender, EventArgs e)
    {
        switch (AppSettings.OutputUnitSystem)
        {
            case UnitSystems.US:
                this.usRadioButton.Checked = true;
                break;
            case UnitSystems.SI:
                this.siRadioButton.Checked = true;
                break;
            case UnitSystems.Metric:
                this.metricRadioButton.Checked = true;
                break;
            default:
                // Any stored value other than US, SI or Metric selects the custom option.
                this.customRadioButton.Checked = true;
                break;
        }

        // The custom system is always loaded, so it is ready if the user switches to the custom
        // option.
        this.unitSystemEditor.LoadUnitSystem(CustomOutputUnitSystem.Instance);
    }

    private void UsPresetButton_Click(object sender, EventArgs e)
    {
        // Gives the editor a fresh US system as a starting point, and the custom system changes
        // only on save.
        this.unitSystemEditor.LoadUnitSystem(UnitSystem.CreateInstance(UnitSystems.US));
    }

    private void MetricPresetButton_Click(object sender, EventArgs e)
    {
        this.unitSystemEditor.LoadUnitSystem(UnitSystem.CreateInstance(UnitSystems.Metric));
    }

    private void SiPresetButton_Click(object sender, EventArgs e)
    {
        this.unitSystemEditor.LoadUnitSystem(UnitSystem.CreateInstance(UnitSystems.SI));
    }

    private void LoadButton_Click(object sender, EventArgs e)
    {
        UnitSystem unitSystem;
        using (OpenFileDialog ofd = new OpenFileDialog())
        {
            ofd.AddExtension = true;
            ofd.Title = "Load Custom Unit System";
            ofd.DefaultExt = "2un";
            ofd.Filter = "2DSolve v2.4 Unit System File|*.2un|All Files|*.*";
            ofd.CheckFileExists = true;
            ofd.Multiselect = false;
            if (ofd.ShowDialog(this) == DialogResult.OK)
            {
                unitSystem = GridHelpers.DeserializeUnitSystem(ofd.FileName);
                // Null means the file could not be read, and the editor then keeps its current
                // contents.
                if (unitSystem != null)
                    this.unitSystemEditor.LoadUnitSystem(unitSystem);
                else
                    MessageBox.Show("The file could not be loaded. The format of this file may be invalid or incompatible", "Format Error");
            }
        }
    }

    private void SaveButton_Click(object sender, EventArgs e)
    {
        using (SaveFileDialog sfd = new SaveFileDialog())
        {
            sfd.AddExtension = true;
            sfd.Title = "Save Custom Unit System";
            sfd.DefaultExt = "2un";
            sfd.Filter = "2DSolve v2.4 Unit System File|*.2un|All Files|*.*";
            sfd.OverwritePrompt = true;

            if (sfd.ShowDialog() == DialogResult.OK && sfd.FileName.Length > 0)
                this.unitSystemEditor.Save(sfd.FileName);
        }
    }
}
