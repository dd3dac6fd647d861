/*
 * Lists LcdLoader entries in a drop-down and stores the chosen name in settings. On load it
 * fetches every entry, sorts them, fills the combo box and preselects the entry matching
 * AppSettings2.LcdName. On saving it writes the selected entry's name to AppSettings2 and copies
 * it to Labels and FluidNameHandler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

public class DropDownOptionsPanel : CustomForms.Options.OptionsPanel
{
    private IContainer components;
    private GroupBox groupBox;
    private ComboBoxHost comboBox;

    /// <summary>
    /// Bootstrapper.Initialize runs once, before the type is first used.
    /// </summary>
    static DropDownOptionsPanel()
    {
        Bootstrapper.Initialize();
    }

    public DropDownOptionsPanel()
    {
        InitializeComponent();
        // The font changes only when the file, whose path joins an environment variable's value
        // and a suffix, exists.
        if (File.Exists(Environment.GetEnvironmentVariable(StringTable.GetText2(24053)) + StringTable.GetText2(24064)))
            comboBox.Font = new Font(StringTable.GetText2(22222), 8.25f);
    }

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        List<LcdLoader> items = new List<LcdLoader>();
        LoadItems(ref items);
        // Sorting uses LcdLoader's own comparison.
        items.Sort();
        comboBox.ItemCollection.AddRange(items.ToArray());
        SelectCurrent(items);
    }

    private void LoadItems(ref List<LcdLoader> items)
    {
        items = LcdLoader.Load();
    }

    private void SelectCurrent(List<LcdLoader> items)
    {
        comboBox.SelectedEntry = LcdLoader.Load(AppSettings2.LcdName);
        // With no stored match, the first sorted entry is selected.
        if (comboBox.SelectedEntry == null)
            comboBox.SelectedItemIndex = 0;
    }

    protected override void OptionsSaving(object sender, EventArgs e)
    {
        // An unloaded panel has an empty combo box, so saving is skipped to keep the stored name.
        if (!PanelLoaded)
            return;
        AppSettings2.LcdName = (comboBox.SelectedEntry as LcdLoader).Name;
        AppSettings2.Save();
        // The saved name is copied to these holders only after the settings are persisted.
        Labels.LcdName = AppSettings2.LcdName;
        FluidNameHandler.LcdName = AppSettings2.LcdName;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
            components.Dispose();
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        groupBox = new GroupBox();
        comboBox = new ComboBoxHost();
        groupBox.SuspendLayout();
        SuspendLayout();
        groupBox.Controls.Add(comboBox);
        groupBox.Location = new Point(3, 3);
        groupBox.Name = StringTable.GetText2(44061);
        groupBox.Size = new Size(378, 75);
        groupBox.TabIndex = 0;
        groupBox.TabStop = false;
        groupBox.Text = StringTable.GetText2(44078);
        comboBox.AutoCompleteBehavior = AutoCompleteMode.Suggest;
        comboBox.AutoCompleteOrigin = AutoCompleteSource.ListItems;
        comboBox.BackColor = Color.Transparent;
        comboBox.BoundDataSource = null;
        comboBox.DropDownMode = ComboBoxStyle.DropDownList;
        comboBox.DropDownWidth = 217;
        comboBox.AppearanceStyle = FlatStyle.Standard;
        comboBox.FormatProvider = null;
        comboBox.IsFormattingEnabled = true;
        comboBox.ItemHeight = 13;
        comboBox.Location = new Point(15, 26);
        comboBox.Margin = new Padding(3, 0, 20, 0);
        comboBox.Name = StringTable.GetText2(3297);
        comboBox.Padding = new Padding(2);
        comboBox.Size = new Size(221, 25);
        comboBox.TabIndex = 0;
        AutoScaleDimensions = new SizeF(6f, 13f);
        AutoScaleMode = AutoScaleMode.Font;
        CategoryPath = StringTable.GetText2(44097);
        Controls.Add(groupBox);
        DisplayName = StringTable.GetText2(44116);
        Location = new Point(0, 0);
        Name = StringTable.GetText2(44126);
        Size = new Size(384, 215);
        groupBox.ResumeLayout(false);
        ResumeLayout(false);
    }
}
