/*
 * Dialog for picking a recall version and a vessel number, with a draft option that applies to one
 * version. Picking a version refills the vessel list and shows or hides the draft check box and
 * its label. The vessel box is validated as an integer, and Selection builds a RecallInfo from the
 * current inputs.
 */
using CustomForms;
using IxdeTec;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

public class RecallVersionForm : CustomInputForm
{
    #region Components

    private System.ComponentModel.IContainer components = null;
    private CheckBox BurstTestCheck;
    private Label OffsetLabel;
    private ComboBoxHost VesselNumberBox;
    private ComboBox VersionBox;
    private Label vesselLabel;
    private Label errorLabel;

    #endregion
    #region Constructors

    public RecallVersionForm()
    {
        InitializeComponent();

        // The order of these items sets the index values, so setting index 0 below selects
        // ConductorIII.
        VersionBox.Items.Add(new RecallVersionHolder(IxdeTec.RecallVersion.ConductorIII));
        VersionBox.Items.Add(new RecallVersionHolder(IxdeTec.RecallVersion.ConductorII));
        VersionBox.Items.Add(new RecallVersionHolder(IxdeTec.RecallVersion.ConductorIIPlatecoil));
        // The handler is attached before SelectedIndex is set, so the assignment below fills the
        // vessel list and sets the check box visibility on the first load.
        VersionBox.SelectedIndexChanged += VersionBox_SelectedIndexChanged;
        VersionBox.SelectedIndex = 0;
        okActiveButton.AddValidationControl(VesselNumberBox);
        VesselNumberBox.TextModified += otherValidating;
        VesselNumberBox.Select();
        // This runs the integer check once at construction, so the vessel box starts with its
        // error state matching its current text.
        otherValidating(VesselNumberBox, new System.ComponentModel.CancelEventArgs());

        this.CancelButton = this.cancelActiveButton;
        this.AcceptButton = this.okActiveButton;

        // Matches the drop-down width to the control's final width, replacing the 117 set in
        // InitializeComponent.
        VesselNumberBox.DropDownWidth = VesselNumberBox.Width;
    }

    #endregion
    #region Methods

    void VersionBox_SelectedIndexChanged(object sender, EventArgs e)
    {
        RecallVersionHolder selectedVersion = VersionBox.SelectedItem as RecallVersionHolder;
        if (selectedVersion != null)
        {
            ComboBox.ObjectCollection items = VesselNumberBox.ItemCollection;
            items.Clear();
            // UseAlternateItems is read only here, so setting it after construction has no effect
            // until the version selection changes again.
            if (UseAlternateItems == true)
            {
                VesselNumberBox.ItemCollection.AddRange(AppSettings2.PlatecoilOptions);
            }
            else
            {
                if (selectedVersion.Version == IxdeTec.RecallVersion.ConductorII)
                    VesselNumberBox.ItemCollection.AddRange(AppSettings2.ConductorIIOptions);//Use II only
                else
                    VesselNumberBox.ItemCollection.AddRange(AppSettings2.DefaultOptions);
            }
            // Only ConductorIII shows and enables the draft check box. Other versions hide and
            // disable it, and Selection then reports draft as false.
            if (selectedVersion.Version == IxdeTec.RecallVersion.ConductorIII)
            {
                this.BurstTestCheck.Visible = true;
                this.BurstTestCheck.Enabled = true;
                this.errorLabel.Visible = true;
            }
            else
            {
                this.BurstTestCheck.Visible = false;
                this.BurstTestCheck.Enabled = false;
                this.errorLabel.Visible = false;
            }
        }
    }

    private void otherValidating(object sender, EventArgs e)
    {
        (sender as ComboBoxHost).Validate();
    }
    #endregion
    #region Properties

    /// <summary>
    /// Reads and writes the draftVisible field. Nothing else in this class reads that field.
    /// </summary>
    internal bool IsModified
    {
        get { return draftVisible; }
        set { draftVisible = value; }
    }
    private bool draftVisible=false;

    internal bool UseAlternateItems
    {
        get { return offsetCycleModeVisible; }
        set { offsetCycleModeVisible = value; }
    }
    private bool offsetCycleModeVisible=false;

    internal RecallInfo Selection
    {
        get
        {
            // Convert.ToInt32 throws if the text is empty or not an integer. Callers should read
            // this property only after the vessel box has passed validation.
            int vnumber = Convert.ToInt32(VesselNumberBox.Text);
            RecallVersion version = (VersionBox.SelectedItem as RecallVersionHolder).Version;
            bool draft = BurstTestCheck.Checked ? true : false;
            // Draft is true only if the box is checked and also enabled. A box checked under
            // ConductorIII and then left checked after switching versions yields false.
            return new RecallInfo(vnumber, version, (draft && BurstTestCheck.Enabled));

        }
    }

    #endregion
    ///<summary>
    ///Validates the Combobox on the Vessel # box
    ///</summary>
    private void otherValidating(object sender, System.ComponentModel.CancelEventArgs e)
    {
        int tempInt;
        // Any text that int.TryParse rejects, such as an empty string or decimals, puts the
        // localized error on the box. Valid text clears the error.
        if (int.TryParse((sender as ComboBoxHost).Text, out tempInt) == false)
        {
            (sender as ComboBoxHost).SetError(Program.LanguageResource.GetString("SizingVesselNumberError"));
            return;
        }
        (sender as ComboBoxHost).ClearError();
        return;
    }

    #region Button Events

    private void closeButton_Click(object sender, EventArgs e)
    {
        this.Close();
    }

    #endregion

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds and positions the child controls and sets the dialog's fixed border, size and
    /// localized title.
    /// </summary>
    private void InitializeComponent()
    {
        this.VersionBox = new System.Windows.Forms.ComboBox();
        this.BurstTestCheck = new System.Windows.Forms.CheckBox();
        this.vesselLabel = new System.Windows.Forms.Label();
        this.VesselNumberBox = new ComboBoxHost();
        this.OffsetLabel = new System.Windows.Forms.Label();
        this.errorLabel = new System.Windows.Forms.Label();
        this.buttonPanel.SuspendLayout();
        this.SuspendLayout();
        // 
        // buttonPanel
        // 
        this.buttonPanel.Location = new System.Drawing.Point(0, 99);
        this.buttonPanel.Size = new System.Drawing.Size(234, 30);
        // 
        // applyActiveButton
        // 
        this.applyActiveButton.Location = new System.Drawing.Point(276, 3);
        // 
        // okActiveButton
        // 
        this.okActiveButton.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.okActiveButton.Location = new System.Drawing.Point(78, 3);
        // 
        // cancelActiveButton
        // 
        this.cancelActiveButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.cancelActiveButton.Location = new System.Drawing.Point(156, 3);
        this.cancelActiveButton.TabIndex = 1;
        this.cancelActiveButton.Click += new System.EventHandler(this.closeButton_Click);
        // 
        // VersionBox
        // 
        this.VersionBox.FormattingEnabled = true;
        this.VersionBox.Location = new System.Drawing.Point(89, 12);
        this.VersionBox.Name = "VersionBox";
        this.VersionBox.Size = new System.Drawing.Size(116, 21);
        this.VersionBox.TabIndex = 7;
        this.VersionBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        // 
        // BurstTestCheck
        // 
        this.BurstTestCheck.AutoSize = true;
        this.BurstTestCheck.Location = new System.Drawing.Point(89, 64);
        this.BurstTestCheck.Name = "BurstTestCheck";
        this.BurstTestCheck.Size = new System.Drawing.Size(15, 14);
        this.BurstTestCheck.TabIndex = 4;
        this.BurstTestCheck.UseVisualStyleBackColor = true;
        // 
        // vesselLabel
        // 
        this.vesselLabel.AutoSize = true;
        this.vesselLabel.Location = new System.Drawing.Point(33, 15);
        this.vesselLabel.Name = "vesselLabel";
        this.vesselLabel.Size = new System.Drawing.Size(45, 13);
        this.vesselLabel.TabIndex = 5;
        this.vesselLabel.Text = "Version:";
        // 
        // VesselNumberBox
        // 
        this.VesselNumberBox.BackColor = System.Drawing.Color.Transparent;
        this.VesselNumberBox.BoundDataSource = null;
        this.VesselNumberBox.DropDownMode = System.Windows.Forms.ComboBoxStyle.DropDown;
        this.VesselNumberBox.DropDownWidth = 117;
        this.VesselNumberBox.AppearanceStyle = System.Windows.Forms.FlatStyle.Standard;
        this.VesselNumberBox.FormatProvider = null;
        this.VesselNumberBox.IsFormattingEnabled = true;
        this.VesselNumberBox.ItemHeight = 13;
        this.VesselNumberBox.Location = new System.Drawing.Point(86, 36);
        this.VesselNumberBox.Margin = new System.Windows.Forms.Padding(3, 0, 20, 0);
        this.VesselNumberBox.MaxVisibleItems = 10;
        this.VesselNumberBox.MaximumSize = new System.Drawing.Size(500, 24);
        this.VesselNumberBox.MaxTextLength = 32767;
        this.VesselNumberBox.MinimumSize = new System.Drawing.Size(0, 24);
        this.VesselNumberBox.Name = "VesselNumberBox";
        this.VesselNumberBox.Padding = new System.Windows.Forms.Padding(2);
        this.VesselNumberBox.Size = new System.Drawing.Size(121, 24);
        this.VesselNumberBox.TabIndex = 6;
        this.VesselNumberBox.TextValidating += new System.ComponentModel.CancelEventHandler(this.otherValidating);
        this.VesselNumberBox.AutoCompleteOrigin = System.Windows.Forms.AutoCompleteSource.ListItems;
        this.VesselNumberBox.AutoCompleteBehavior = System.Windows.Forms.AutoCompleteMode.None;
        // 
        // OffsetLabel
        // 
        this.OffsetLabel.AutoSize = true;
        this.OffsetLabel.Location = new System.Drawing.Point(8, 42);
        this.OffsetLabel.Name = "OffsetLabel";
        this.OffsetLabel.Size = new System.Drawing.Size(70, 13);
        this.OffsetLabel.TabIndex = 5;
        this.OffsetLabel.Text = "Sizing Offset Cycle:";
        // 
        // errorLabel
        // 
        this.errorLabel.AutoSize = true;
        this.errorLabel.Location = new System.Drawing.Point(8, 64);
        this.errorLabel.Name = "errorLabel";
        this.errorLabel.Size = new System.Drawing.Size(75, 13);
        this.errorLabel.TabIndex = 5;
        this.errorLabel.Text = "Use draft settings";
        // 
        // CreateVessel
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this.cancelActiveButton;
        this.ClientSize = new System.Drawing.Size(234, 129);
        this.Controls.Add(this.VersionBox);
        this.Controls.Add(this.VesselNumberBox);
        this.Controls.Add(this.vesselLabel);
        this.Controls.Add(this.OffsetLabel);
        this.Controls.Add(this.errorLabel);
        this.Controls.Add(this.BurstTestCheck);
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "CreateVessel";
        this.SaveSize = false;
        this.ShowApply = false;
        this.Text = Program.LanguageResource.GetString("NewSizingHeader");
        this.Controls.SetChildIndex(this.BurstTestCheck, 0);
        this.Controls.SetChildIndex(this.errorLabel, 0);
        this.Controls.SetChildIndex(this.OffsetLabel, 0);
        this.Controls.SetChildIndex(this.vesselLabel, 0);
        this.Controls.SetChildIndex(this.VesselNumberBox, 0);
        this.Controls.SetChildIndex(this.VersionBox, 0);
        this.Controls.SetChildIndex(buttonPanel, 0);
        this.buttonPanel.ResumeLayout(false);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
