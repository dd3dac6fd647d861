/*
 * An options dialog over the shared settings instance that builds its pages on Load. Four Show
 * flags decide which optional pages are added, and two fixed pages always follow them. A static
 * constructor registers an assembly resolver before the form is first used. EnableOkForPanel lets
 * a page register with the OK button.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CustomForms.Options;
using IxdeTec.Properties;

public class HxSettingsForm : OptionsForm
{
	public HxSettingsForm() : base(IxdeTec.Properties.Settings.Instance)
	{
		this.InitializeComponent();
	}

	/// <summary>
	/// Runs once, before the first instance is created or any static member is used.
	/// </summary>
	static HxSettingsForm()
	{
		CachedAssemblyResolver.RegisterResolver();
	}

	/// <summary>
	/// The attribute only tells the designer the default; the value true comes from the field
	/// initialisers below.
	/// </summary>
	[DefaultValue(true)]
	public bool ShowGeneralPanel
	{
		get
		{
			return this.showGeneralPanel;
		}
		set
		{
			this.showGeneralPanel = value;
		}
	}

	[DefaultValue(true)]
	public bool ShowCategoryPanel
	{
		get
		{
			return this.showCategoryPanel;
		}
		set
		{
			this.showCategoryPanel = value;
		}
	}

	[DefaultValue(true)]
	public bool ShowShortcutsPanel
	{
		get
		{
			return this.showShortcutsPanel;
		}
		set
		{
			this.showShortcutsPanel = value;
		}
	}

	[DefaultValue(true)]
	public bool ShowAdvancedPanel
	{
		get
		{
			return this.showAdvancedPanel;
		}
		set
		{
			this.showAdvancedPanel = value;
		}
	}

	/// <summary>
	/// Pages are built on Load, so the Show properties must be set before the form is first shown;
	/// changing them afterwards has no effect on the pages.
	/// </summary>
	private void HxSettingsForm_Load(object sender, EventArgs e)
	{
		if (this.showGeneralPanel)
		{
			base.Panels.Add(new CompanyOptionsPanel());
		}
		// ShowCategoryPanel controls the UnitSystemOptionsPanel page, and ShowShortcutsPanel
		// controls UnitSystemOptionsPanel2. The properties only wrap the fields, so reading either
		// gives the same value.
		if (this.ShowCategoryPanel)
		{
			base.Panels.Add(new UnitSystemOptionsPanel());
		}
		if (this.ShowShortcutsPanel)
		{
			base.Panels.Add(new UnitSystemOptionsPanel2());
		}
		if (this.showAdvancedPanel)
		{
			base.Panels.Add(new AdvancedPanel());
		}
		// The auto-complete and folder-path pages are always added, and after the optional pages,
		// so they always come last.
		base.Panels.Add(new AutoCompleteOptionsPanel());
		base.Panels.Add(new FolderPathOptionsPanel());
	}

	/// <summary>
	/// Highlights OK whenever a panel is passed, whatever that panel's state, and adds the panel to
	/// the selectables the button tracks.
	/// </summary>
	public void EnableOkForPanel(ISelectable panel)
	{
		base.okActiveButton.Highlighted = true;
		base.okActiveButton.AddSelectable(panel);
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && this.components != null)
		{
			this.components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// The Load handler is wired here, so the page-building code depends on InitializeComponent
	/// running in the constructor.
	/// </summary>
	private void InitializeComponent()
	{
		ComponentResourceManager resources = new ComponentResourceManager(typeof(HxSettingsForm));
		this.buttonPanel.SuspendLayout();
		this.SuspendLayout();
		this.ShowCategoryHeader = true;
		this.CategoryHeaderDescription = "";
		this.ShowCategoryDescription = true;
		this.CategoryDescrDescription = "";
		this.ShowOptionsPanelPath = true;
		this.OptionsPanelPathDescription = "";
		this.ShowOptionsDescription = false;
		this.OptionDescrDescription = "";
		this.ShowApply = false;
		this.AutomaticSaveSettings = false;
		this.SelectFirstPanel = true;
		this.EnableFormSplitter = true;
		this.ApplyAlwaysEnabled = true;
		this.cancelActiveButton.Location = new Point(378, 7);
		this.Icon = (Icon)resources.GetObject("$this.Icon");
		this.AutoScaleDimensions = new SizeF(6f, 13f);
		this.AutoScaleMode = AutoScaleMode.Font;
		base.ClientSize = new Size(586, 472);
		this.Name = "HxSettingsForm";
		this.Text = "Options";
		this.okActiveButton.Location = new Point(300, 7);
		base.Load += new EventHandler(this.HxSettingsForm_Load);
		this.buttonPanel.ResumeLayout(false);
		this.ResumeLayout(false);
	}

	private bool showCategoryPanel = true;

	private bool showShortcutsPanel = true;

	private bool showGeneralPanel = true;

	private bool showAdvancedPanel = true;

	private IContainer components;
}
