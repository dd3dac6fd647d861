/*
 * Builds an options dialog on the OptionsForm base, tied to a shared settings instance passed to
 * the base constructor. Four flags, all true by default, decide which optional panels the Load
 * handler adds, so they must be set before the form loads. Two more panels are always added after
 * them. ApplyChanges highlights the OK button and hands the given arguments to it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;

using CustomForms.Options;

public class AppOptionsForm : OptionsForm
{
    private IContainer components;

    private bool showSettingsPanel = true;
    private bool showExtraPanel = true;
    private bool showHomePanel = true;
    private bool showNetworkPanel = true;

    [DefaultValue(true)]
    public bool ShowHomePanel
    {
        get { return showHomePanel; }
        set { showHomePanel = value; }
    }

    [DefaultValue(true)]
    public bool ShowSettingsPanel
    {
        get { return showSettingsPanel; }
        set { showSettingsPanel = value; }
    }

    [DefaultValue(true)]
    public bool ShowExtraPanel
    {
        get { return showExtraPanel; }
        set { showExtraPanel = value; }
    }

    [DefaultValue(true)]
    public bool ShowNetworkPanel
    {
        get { return showNetworkPanel; }
        set { showNetworkPanel = value; }
    }

    public AppOptionsForm()
        : base(IxdeTec.Properties.Settings.Instance)
    {
        InitializeComponent();
    }

    protected override void Dispose(bool disposing)
    {
        // InitializeComponent never assigns components, so it can stay null here, hence the check.
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AppOptionsForm));
        buttonPanel.SuspendLayout();
        this.SuspendLayout();
        cancelActiveButton.Location = new System.Drawing.Point(378, 7);
        okActiveButton.Location = new System.Drawing.Point(300, 7);
        ApplyAlwaysEnabled = true;
        AutomaticSaveSettings = false;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        CategoryDescrDescription = "";
        CategoryHeaderDescription = "";
        this.ClientSize = new System.Drawing.Size(586, 472);
        EnableFormSplitter = true;
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.Name = "OptionsForm";
        OptionDescrDescription = "";
        OptionsPanelPathDescription = "";
        SelectFirstPanel = true;
        ShowApply = false;
        ShowCategoryDescription = true;
        ShowCategoryHeader = true;
        ShowOptionsDescription = false;
        ShowOptionsPanelPath = true;
        this.Text = "Options";
        Load += new System.EventHandler(AppOptionsForm_Load);
        buttonPanel.ResumeLayout(false);
        this.ResumeLayout(false);
    }

    /// <summary>
    /// Adds the options panels to the form.
    /// </summary>
    private void AppOptionsForm_Load(object sender, EventArgs e)
    {
        // Panels are added in this order, so with every flag true the form lists six panels, and
        // clearing ShowNetworkPanel leaves five.
        if (ShowHomePanel) Panels.Add(new CompanyOptionsPanel());
        if (ShowSettingsPanel) Panels.Add(new UnitSystemOptionsPanel());
        if (ShowExtraPanel) Panels.Add(new UnitSystemOptionsPanel2());
        if (ShowNetworkPanel) Panels.Add(new NetworkPanel());
        Panels.Add(new DropDownOptionsPanel());
        Panels.Add(new FolderPathOptionsPanel());
    }

    /// <summary>
    /// Enables the OK button.
    /// </summary>
    public void ApplyChanges(ApplyEventArgs a)
    {
        okActiveButton.Highlighted = true;
        okActiveButton.AddValidatedControl(a);
    }
}
