/*
 * Shows a drop-down of cultures and saves the chosen one. On load it fetches the culture list,
 * sorts it, fills the combo and selects the entry matching the saved LCID. When options are saved
 * after loading, the chosen LCID is stored, persisted and passed to the localizer and the
 * translation cache.
 */
using System;
using System.Collections.Generic;

public class AutoCompleteOptionsPanel : CustomForms.Options.OptionsPanel
{
	private System.ComponentModel.IContainer components = null;

	public AutoCompleteOptionsPanel()
	{
		
		InitializeComponent();
		
		// Switches to Segoe UI only when that font file is in the Windows fonts folder; otherwise
		// the combo keeps the font set in InitializeComponent.
		if(System.IO.File.Exists(Environment.GetEnvironmentVariable("WINDIR") + "\\Fonts\\segoeuisl.ttf"))
		{
			customComboText1.Font = new System.Drawing.Font("Segoe UI", 8.25F);
		}
	}

	static AutoCompleteOptionsPanel()
	{
		// A static constructor runs once, before the first instance is created, so the resolver is
		// registered before InitializeComponent runs.
		CachedAssemblyResolver.RegisterResolver();
	}

	protected override void OnLoad(EventArgs e)
	{
		base.OnLoad(e);
		
		List<CultureItem> templates;
		
		LoadCultures(out templates);
		
		var q = templates;
		
		// q refers to the same list, so this sorts templates in place before the combo is filled.
		q.Sort();
		
		customComboText1.Items.AddRange(templates.ToArray());
		
		SelectCurrentCulture(templates);
	}
	
	void LoadCultures(out List<CultureItem> a)
	{
		a = CultureItem.GetCultures();
	}
	
	void SelectCurrentCulture(List<CultureItem> a)
	{
		customComboText1.SelectedItem = CultureItem.GetCultureById(AppSettings.Lcid);
		
		if(customComboText1.SelectedItem == null)
		{
			// The saved LCID matched no culture, so fall back to the first sorted entry. This
			// throws if the culture list is empty.
			customComboText1.SelectedIndex = 0;
		}
	}
	
	protected override void OptionsSaving(object sender, EventArgs e)
	{
		// Before OnLoad the combo holds no items, so saving would dereference a null selection.
		if(PanelLoaded)
		{
			// One LCID value goes to settings, the localizer and the cache version, so all three
			// stay in step.
			AppSettings.Lcid = (customComboText1.SelectedItem as CultureItem).Lcid;
			
			AppSettings.Save();
			
			Localizer.CurrentLcid = AppSettings.Lcid;
			
			TranslationCache.CacheVersion = AppSettings.Lcid;
		}
	}
	
	protected override void Dispose(bool disposing)
	{
		if(disposing && (components != null))
		{
			components.Dispose();
		}
		
		base.Dispose(disposing);
	}
	
	void InitializeComponent()
	{
		this.grpTemplates = new System.Windows.Forms.GroupBox();
		
		this.customComboText1 = new BindableComboBox();
		
		this.grpTemplates.SuspendLayout();
		
		this.SuspendLayout();

		grpTemplates.Controls.Add(customComboText1);
		
		this.Location = new System.Drawing.Point(0, 0);
		
		this.Name = "Temp";
		
		this.Size = new System.Drawing.Size(384, 215);
		
		grpTemplates.Location = new System.Drawing.Point(3, 3);
		
		grpTemplates.Name = "grpTemplates";
		
		grpTemplates.Size = new System.Drawing.Size(378, 75);
		
		grpTemplates.TabIndex = 0;
		
		grpTemplates.TabStop = false;
		
		grpTemplates.Text = "Temp";
		
		customComboText1.BackColor = System.Drawing.Color.Transparent;
		
		customComboText1.Location = new System.Drawing.Point(15, 26);
		
		customComboText1.Margin = new System.Windows.Forms.Padding(3, 0, 20, 0);
		
		customComboText1.Name = "custComboTemp";
		
		customComboText1.Size = new System.Drawing.Size(221, 25);
		
		customComboText1.TabIndex = 0;
		
		customComboText1.FormatProvider = null;
		
		customComboText1.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
		
		customComboText1.ItemHeight = 13;
		
		customComboText1.Padding = new System.Windows.Forms.Padding(2);
		
		customComboText1.FormattingEnabled = true;
		
		customComboText1.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
		
		customComboText1.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
		
		customComboText1.DataSource = null;
		
		customComboText1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		
		customComboText1.DropDownWidth = 217;
		
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;

		this.CategoryPath = "Temp";

		this.Controls.Add(this.grpTemplates);

		this.DisplayName = "Temp";
		
		this.grpTemplates.ResumeLayout(false);
		
		this.ResumeLayout(false);
	}

	System.Windows.Forms.GroupBox grpTemplates;
	BindableComboBox customComboText1;
}
