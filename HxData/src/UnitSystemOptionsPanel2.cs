/*
 * Provides an options page for choosing the active unit system: built-in presets chosen by radio
 * button, or a custom output unit system edited in a PressureUnitSystemControl. On load, the radio
 * buttons are set from AppSettings2 and the editor is filled from CustomOutputUnitSystem.Instance.
 * The editor and its button rows are enabled only while the custom radio button is checked. The
 * preset and file buttons only change what the editor shows. Nothing is saved until OptionsSaving
 * writes the editor back to the shared custom instance and saves the chosen system to
 * AppSettings2.
 */
using System;
using System.Windows.Forms;
using System.IO;
using CustomForms.Options;
using Measurements;
using Measurements.UnitSystems;

public class UnitSystemOptionsPanel2 : OptionsPanel
{
    private System.ComponentModel.IContainer components;
    private RadioButton outputButton;
    private RadioButton internationalMeasurementSystem;
    private RadioButton usMeasurementSystem;
    private PressureUnitSystemControl customOutputUnitSystemPanel;
    private Panel customButtonsPanel;
    private Button customMeasurementSystemInternationalMetricButton;
    private Label customMeasurementSystemLabel;
    private Button customMeasurementSystemUsMetricButton;
    private RadioButton siMeasurementSystem;
    private Button customMeasurementSystemSiButton;
    private Panel measurementSystemsPanel;
    private Panel fileButtonsPanel;
    private Button customMeasurementSystemSaveButton;
    private Button customMeasurementSystemOpenButton;

    public UnitSystemOptionsPanel2()
    {
        InitializeComponent();

        // These controls are hidden but stay in the logic, so a stored Metric setting still checks
        // the hidden radio button on load.
        customMeasurementSystemInternationalMetricButton.Visible = false;
        internationalMeasurementSystem.Visible = false;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.siMeasurementSystem = new System.Windows.Forms.RadioButton();
        this.outputButton = new System.Windows.Forms.RadioButton();
        this.internationalMeasurementSystem = new System.Windows.Forms.RadioButton();
        this.usMeasurementSystem = new System.Windows.Forms.RadioButton();
        this.customOutputUnitSystemPanel = new PressureUnitSystemControl();
        this.customButtonsPanel = new System.Windows.Forms.Panel();
        this.customMeasurementSystemSiButton = new System.Windows.Forms.Button();
        this.customMeasurementSystemLabel = new System.Windows.Forms.Label();
        this.customMeasurementSystemUsMetricButton = new System.Windows.Forms.Button();
        this.customMeasurementSystemInternationalMetricButton = new System.Windows.Forms.Button();
        this.measurementSystemsPanel = new System.Windows.Forms.Panel();
        this.fileButtonsPanel = new System.Windows.Forms.Panel();
        this.customMeasurementSystemSaveButton = new System.Windows.Forms.Button();
        this.customMeasurementSystemOpenButton = new System.Windows.Forms.Button();
        this.customButtonsPanel.SuspendLayout();
        this.measurementSystemsPanel.SuspendLayout();
        this.fileButtonsPanel.SuspendLayout();
        this.SuspendLayout();
        // 
        // siMeasurementSystem
        // 
        this.siMeasurementSystem.AutoSize = true;
        this.siMeasurementSystem.Location = new System.Drawing.Point(151, 7);
        this.siMeasurementSystem.Name = StringTable.GetText2(43375);
        this.siMeasurementSystem.Size = new System.Drawing.Size(35, 17);
        this.siMeasurementSystem.TabIndex = 3;
        this.siMeasurementSystem.Text = StringTable.GetText2(43392);
        this.siMeasurementSystem.UseVisualStyleBackColor = true;
        // 
        // outputButton
        // 
        this.outputButton.AutoSize = true;
        this.outputButton.Location = new System.Drawing.Point(200, 7);
        this.outputButton.Name = StringTable.GetText2(43395);
        this.outputButton.Size = new System.Drawing.Size(60, 17);
        this.outputButton.TabIndex = 2;
        this.outputButton.Text = StringTable.GetText2(43416);
        this.outputButton.UseVisualStyleBackColor = true;
        this.outputButton.CheckedChanged += new System.EventHandler(this.outputMeasurementSystem_CheckedChanged);
        // 
        // internationalMeasurementSystem
        // 
        this.internationalMeasurementSystem.AutoSize = true;
        this.internationalMeasurementSystem.Location = new System.Drawing.Point(3, 7);
        this.internationalMeasurementSystem.Name = StringTable.GetText2(43423);
        this.internationalMeasurementSystem.Size = new System.Drawing.Size(54, 17);
        this.internationalMeasurementSystem.TabIndex = 1;
        this.internationalMeasurementSystem.Text = StringTable.GetText2(43444);
        this.internationalMeasurementSystem.UseVisualStyleBackColor = true;
        this.internationalMeasurementSystem.CheckedChanged += new System.EventHandler(this.outputMeasurementSystem_CheckedChanged);
        // 
        // usMeasurementSystem
        // 
        this.usMeasurementSystem.AutoSize = true;
        this.usMeasurementSystem.Checked = true;
        this.usMeasurementSystem.Location = new System.Drawing.Point(97, 7);
        this.usMeasurementSystem.Name = StringTable.GetText2(43451);
        this.usMeasurementSystem.Size = new System.Drawing.Size(40, 17);
        this.usMeasurementSystem.TabIndex = 0;
        this.usMeasurementSystem.TabStop = true;
        this.usMeasurementSystem.Text = StringTable.GetText2(938);
        this.usMeasurementSystem.UseVisualStyleBackColor = true;
        this.usMeasurementSystem.CheckedChanged += new System.EventHandler(this.outputMeasurementSystem_CheckedChanged);
        // 
        // customOutputUnitSystemPanel
        // 
        this.customOutputUnitSystemPanel.Dock = System.Windows.Forms.DockStyle.Fill;
        this.customOutputUnitSystemPanel.Enabled = false;
        this.customOutputUnitSystemPanel.Location = new System.Drawing.Point(0, 62);
        this.customOutputUnitSystemPanel.Name = StringTable.GetText2(43582);
        this.customOutputUnitSystemPanel.Size = new System.Drawing.Size(356, 357);
        this.customOutputUnitSystemPanel.TabIndex = 73;
        // 
        // customButtonsPanel
        // 
        this.customButtonsPanel.BackColor = System.Drawing.Color.Transparent;
        this.customButtonsPanel.Controls.Add(this.customMeasurementSystemSiButton);
        this.customButtonsPanel.Controls.Add(this.customMeasurementSystemLabel);
        this.customButtonsPanel.Controls.Add(this.customMeasurementSystemUsMetricButton);
        this.customButtonsPanel.Dock = System.Windows.Forms.DockStyle.Top;
        this.customButtonsPanel.Enabled = false;
        this.customButtonsPanel.Location = new System.Drawing.Point(0, 30);
        this.customButtonsPanel.Name = StringTable.GetText2(43468);
        this.customButtonsPanel.Size = new System.Drawing.Size(356, 32);
        this.customButtonsPanel.TabIndex = 74;
        // 
        // customMeasurementSystemSiButton
        // 
        this.customMeasurementSystemSiButton.Location = new System.Drawing.Point(256, 6);
        this.customMeasurementSystemSiButton.Name = StringTable.GetText2(43484);
        this.customMeasurementSystemSiButton.Size = new System.Drawing.Size(45, 22);
        this.customMeasurementSystemSiButton.TabIndex = 3;
        this.customMeasurementSystemSiButton.Text = StringTable.GetText2(43392);
        this.customMeasurementSystemSiButton.UseVisualStyleBackColor = true;
        this.customMeasurementSystemSiButton.Click += new System.EventHandler(this.customMeasurementSystemSiButton_Click);
        // 
        // customMeasurementSystemLabel
        // 
        this.customMeasurementSystemLabel.AutoSize = true;
        this.customMeasurementSystemLabel.Location = new System.Drawing.Point(56, 11);
        this.customMeasurementSystemLabel.Name = StringTable.GetText2(4778);
        this.customMeasurementSystemLabel.Size = new System.Drawing.Size(143, 13);
        this.customMeasurementSystemLabel.TabIndex = 1;
        this.customMeasurementSystemLabel.Text = StringTable.GetText2(43516);
        // 
        // customMeasurementSystemUsMetricButton
        // 
        this.customMeasurementSystemUsMetricButton.Location = new System.Drawing.Point(205, 6);
        this.customMeasurementSystemUsMetricButton.Name = StringTable.GetText2(43547);
        this.customMeasurementSystemUsMetricButton.Size = new System.Drawing.Size(45, 22);
        this.customMeasurementSystemUsMetricButton.TabIndex = 0;
        this.customMeasurementSystemUsMetricButton.Text = StringTable.GetText2(938);
        this.customMeasurementSystemUsMetricButton.UseVisualStyleBackColor = true;
        this.customMeasurementSystemUsMetricButton.Click += new System.EventHandler(this.customMeasurementSystemUsMetricButton_Click);
        // 
        // customMeasurementSystemInternationalMetricButton
        // 
        this.customMeasurementSystemInternationalMetricButton.Location = new System.Drawing.Point(297, 5);
        this.customMeasurementSystemInternationalMetricButton.Name = StringTable.GetText2(43493);
        this.customMeasurementSystemInternationalMetricButton.Size = new System.Drawing.Size(45, 22);
        this.customMeasurementSystemInternationalMetricButton.TabIndex = 2;
        this.customMeasurementSystemInternationalMetricButton.Text = StringTable.GetText2(43444);
        this.customMeasurementSystemInternationalMetricButton.UseVisualStyleBackColor = true;
        this.customMeasurementSystemInternationalMetricButton.Click += new System.EventHandler(this.customMeasurementSystemInternationalMetricButton_Click);
        // 
        // measurementSystemsPanel
        // 
        this.measurementSystemsPanel.Controls.Add(this.usMeasurementSystem);
        this.measurementSystemsPanel.Controls.Add(this.customMeasurementSystemInternationalMetricButton);
        this.measurementSystemsPanel.Controls.Add(this.siMeasurementSystem);
        this.measurementSystemsPanel.Controls.Add(this.outputButton);
        this.measurementSystemsPanel.Controls.Add(this.internationalMeasurementSystem);
        this.measurementSystemsPanel.Dock = System.Windows.Forms.DockStyle.Top;
        this.measurementSystemsPanel.Location = new System.Drawing.Point(0, 0);
        this.measurementSystemsPanel.Name = StringTable.GetText2(43566);
        this.measurementSystemsPanel.Size = new System.Drawing.Size(356, 30);
        this.measurementSystemsPanel.TabIndex = 4;
        // 
        // fileButtonsPanel
        // 
        this.fileButtonsPanel.BackColor = System.Drawing.Color.Transparent;
        this.fileButtonsPanel.Controls.Add(this.customMeasurementSystemSaveButton);
        this.fileButtonsPanel.Controls.Add(this.customMeasurementSystemOpenButton);
        this.fileButtonsPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.fileButtonsPanel.Enabled = false;
        this.fileButtonsPanel.Location = new System.Drawing.Point(0, 419);
        this.fileButtonsPanel.Name = StringTable.GetText2(43610);
        this.fileButtonsPanel.Size = new System.Drawing.Size(356, 32);
        this.fileButtonsPanel.TabIndex = 79;
        // 
        // customMeasurementSystemSaveButton
        // 
        this.customMeasurementSystemSaveButton.Location = new System.Drawing.Point(111, 5);
        this.customMeasurementSystemSaveButton.Name = StringTable.GetText2(21292);
        this.customMeasurementSystemSaveButton.Size = new System.Drawing.Size(96, 23);
        this.customMeasurementSystemSaveButton.TabIndex = 0;
        this.customMeasurementSystemSaveButton.Text = StringTable.GetText2(21309);
        this.customMeasurementSystemSaveButton.UseVisualStyleBackColor = true;
        this.customMeasurementSystemSaveButton.Click += new System.EventHandler(this.customMeasurementSystemSaveButton_Click);
        // 
        // customMeasurementSystemOpenButton
        // 
        this.customMeasurementSystemOpenButton.Location = new System.Drawing.Point(12, 5);
        this.customMeasurementSystemOpenButton.Name = StringTable.GetText2(43627);
        this.customMeasurementSystemOpenButton.Size = new System.Drawing.Size(93, 23);
        this.customMeasurementSystemOpenButton.TabIndex = 0;
        this.customMeasurementSystemOpenButton.Text = StringTable.GetText2(21274);
        this.customMeasurementSystemOpenButton.UseVisualStyleBackColor = true;
        this.customMeasurementSystemOpenButton.Click += new System.EventHandler(this.customMeasurementSystemOpenButton_Click);
        // 
        // UnitSystemOptionsPanel2
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CategoryPath = StringTable.GetText2(43736);
        this.Controls.Add(this.customOutputUnitSystemPanel);
        this.Controls.Add(this.fileButtonsPanel);
        this.Controls.Add(this.customButtonsPanel);
        this.Controls.Add(this.measurementSystemsPanel);
        this.DisplayName = StringTable.GetText2(43775);
        this.Location = new System.Drawing.Point(0, 0);
        this.Name = StringTable.GetText2(43794);
        this.Size = new System.Drawing.Size(356, 451);
        this.Load += new System.EventHandler(this.UnitSystemsPanel_Load);
        this.customButtonsPanel.ResumeLayout(false);
        this.customButtonsPanel.PerformLayout();
        this.measurementSystemsPanel.ResumeLayout(false);
        this.measurementSystemsPanel.PerformLayout();
        this.fileButtonsPanel.ResumeLayout(false);
        this.ResumeLayout(false);
    }

    protected override void OptionsSaving(object sender, EventArgs e)
    {
        // If the page was never loaded, the controls still hold their defaults, and saving would
        // overwrite the stored settings with them.
        if (!PanelLoaded)
        {
            return;
        }

        try
        {
            customOutputUnitSystemPanel.Save((CustomUnitSystem)CustomOutputUnitSystem.Instance);
        }
        catch (IOException)
        {
            MessageBox.Show(string.Format(StringTable.GetText2(43829), CustomUnitSystem.FilePath), StringTable.GetText2(42887));
        }

        if (usMeasurementSystem.Checked)
        {
            AppSettings2.ActiveUnitSystem = UnitSystems.US;
        }
        else if (siMeasurementSystem.Checked)
        {
            AppSettings2.ActiveUnitSystem = UnitSystems.SI;
        }
        else if (internationalMeasurementSystem.Checked)
        {
            AppSettings2.ActiveUnitSystem = UnitSystems.Metric;
        }
        else
        {
            AppSettings2.ActiveUnitSystem = UnitSystems.CustomOutput;
        }

        AppSettings2.Save();
    }

    /// <summary>
    /// The SI radio button has no subscription, but the custom button raises CheckedChanged
    /// whenever it gains or loses the check, so switching between SI and custom still runs this
    /// handler.
    /// </summary>
    private void outputMeasurementSystem_CheckedChanged(object sender, EventArgs e)
    {
        customOutputUnitSystemPanel.Enabled = outputButton.Checked;
        customButtonsPanel.Enabled = customOutputUnitSystemPanel.Enabled;
        fileButtonsPanel.Enabled = customOutputUnitSystemPanel.Enabled;
    }

    private void UnitSystemsPanel_Load(object sender, EventArgs e)
    {
        // Any value without a case leaves the designer default, so US stays checked.
        switch (AppSettings2.ActiveUnitSystem)
        {
            case UnitSystems.US:
                usMeasurementSystem.Checked = true;
                break;

            case UnitSystems.SI:
                siMeasurementSystem.Checked = true;
                break;

            case UnitSystems.Metric:
                internationalMeasurementSystem.Checked = true;
                break;

            case UnitSystems.CustomOutput:
                // Checking this raises outputMeasurementSystem_CheckedChanged, which enables the
                // editor and both button rows.
                outputButton.Checked = true;
                break;
        }

        customOutputUnitSystemPanel.LoadUnitSystem(CustomOutputUnitSystem.Instance);
    }

    private void customMeasurementSystemUsMetricButton_Click(object sender, EventArgs e)
    {
        // Only the editor is reset to the preset's values, and nothing is stored until
        // OptionsSaving runs.
        customOutputUnitSystemPanel.LoadUnitSystem(UnitSystem.CreateInstance(UnitSystems.US));
    }

    private void customMeasurementSystemInternationalMetricButton_Click(object sender, EventArgs e)
    {
        customOutputUnitSystemPanel.LoadUnitSystem(UnitSystem.CreateInstance(UnitSystems.Metric));
    }

    private void customMeasurementSystemSiButton_Click(object sender, EventArgs e)
    {
        customOutputUnitSystemPanel.LoadUnitSystem(UnitSystem.CreateInstance(UnitSystems.SI));
    }

    private void customMeasurementSystemOpenButton_Click(object sender, EventArgs e)
    {
        using (OpenFileDialog dialog = new OpenFileDialog())
        {
            dialog.AddExtension = true;
            dialog.CheckFileExists = true;
            dialog.DefaultExt = StringTable.GetText2(43229);
            dialog.Filter = StringTable.GetText2(43233);
            dialog.Multiselect = false;
            dialog.Title = StringTable.GetText2(43269);
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                UnitSystem unitSystem = GridHelpers.DeserializeUnitSystem(dialog.FileName);

                // A null result is treated as an unreadable file, so the editor keeps its current
                // contents.
                if (unitSystem != null)
                {
                    customOutputUnitSystemPanel.LoadUnitSystem(unitSystem);
                }
                else
                {
                    MessageBox.Show(StringTable.GetText2(43286), StringTable.GetText2(43338));
                }
            }
        }
    }

    private void customMeasurementSystemSaveButton_Click(object sender, EventArgs e)
    {
        using (SaveFileDialog dialog = new SaveFileDialog())
        {
            dialog.AddExtension = true;
            dialog.DefaultExt = StringTable.GetText2(43229);
            dialog.Filter = StringTable.GetText2(43233);
            dialog.OverwritePrompt = true;
            dialog.Title = StringTable.GetText2(43358);

            if (dialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            // Returns without writing anything if the dialog gave back an empty file name.
            if (dialog.FileName.Length <= 0)
            {
                return;
            }

            // Writes only to the chosen file, so neither the shared custom instance nor the active
            // setting changes.
            customOutputUnitSystemPanel.Save(dialog.FileName);
        }
    }
}
