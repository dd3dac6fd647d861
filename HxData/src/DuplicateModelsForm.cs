/*
 * Shows duplicated model combinations as a checklist and saves the checked ones to an XML file the
 * user chooses. When the form loads it binds the list from DuplicatedModels, so that property must
 * be set before the form is shown. On OK, each checked entry is paired with its model's control
 * for the WichitaFalls production location, and the list is serialized to XML. The text is passed
 * through LicenseText.DecodeText before it is written.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;

public class DuplicateModelsForm : CustomForms.CustomInputForm
{
    private System.ComponentModel.IContainer components;
    /// <summary>
    /// Backing list for DuplicatedModels; it is read only once, when the form loads.
    /// </summary>
    private System.Collections.Generic.List<HxData.Model.DuplicateModelComb> mDuplicatedModels;

    public DuplicateModelsForm()
    {
        this.InitializeComponent();
    }
    static DuplicateModelsForm()
    {
        // Runs once per process, before the first form is created, so the resolver is registered
        // before any instance needs it.
        CachedAssemblyResolver.RegisterResolver();
    }
    /// <summary>
    /// The duplicated models shown in the list.
    /// </summary>
    public System.Collections.Generic.List<HxData.Model.DuplicateModelComb> DuplicatedModels
    {
        get { return this.mDuplicatedModels; }
        set { this.mDuplicatedModels = value; }
    }
    protected override void OnLoad(System.EventArgs e)
    {
        // The binding happens before base.OnLoad, so Load handlers already see the filled list.
        // Setting DuplicatedModels later does not rebind it.
        this.AddInList.DataSource = this.DuplicatedModels;
        base.OnLoad(e);
    }
    /// <summary>
    /// This handles what happens when you click the ok button.
    /// </summary>
    private void OnOkClick(object sender, System.EventArgs e)
    {
        System.Collections.Generic.List<IxdeTec.LiteWeight.Serialize.ModelComb> thisList = new System.Collections.Generic.List<IxdeTec.LiteWeight.Serialize.ModelComb>();
        // Only checked entries are exported. If none are checked, an empty list is still
        // serialized.
        System.Collections.Generic.List<HxData.Model.DuplicateModelComb> combList = this.AddInList.GetCheckedItems<HxData.Model.DuplicateModelComb>();

        foreach (HxData.Model.DuplicateModelComb comb in combList)
        {
            HxData.Model.ModelControl WFControl = comb.Model.GetModelControl(HxData.Model.ProductionLocations.WichitaFalls);

            thisList.Add(new IxdeTec.LiteWeight.Serialize.ModelComb(comb, WFControl)); // GetModelControl
        }

        using (var dlg = new System.Windows.Forms.SaveFileDialog())
        {
            dlg.AddExtension = true;
            dlg.DefaultExt = StringTable.GetString(38337);
            dlg.Filter = StringTable.GetString(38341);
            dlg.OverwritePrompt = true;
            dlg.Title = StringTable.GetString(38374);

            // If the dialog is cancelled or returns no file name, nothing is written.
            if (dlg.ShowDialog() == DialogResult.OK && dlg.FileName.Length > 0)
            {
                using (System.IO.StringWriter tWriter = new System.IO.StringWriter())
                {
                    System.Xml.Serialization.XmlSerializer Serializer = new System.Xml.Serialization.XmlSerializer(typeof(System.Collections.Generic.List<IxdeTec.LiteWeight.Serialize.ModelComb>));
                    Serializer.Serialize(tWriter, thisList);
                    // File.Create replaces any existing file; the dialog has already asked the
                    // user to confirm overwriting.
                    using (System.IO.StreamWriter mWriter = new System.IO.StreamWriter(System.IO.File.Create(dlg.FileName)))
                    {
                        mWriter.Write(LicenseText.DecodeText(tWriter.ToString()));
                    }
                }
            }
        }
    }

    /// <summary>
    /// This handles what happens when you click the cancel button.
    /// </summary>
    private void OnCancelClick(object sender, System.EventArgs e)
    { this.Close(); }
    /// <summary>Clean up any resources being used.</summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        // The designer container may be null when no components were added to it.
        if (disposing && (this.components != null))
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }
    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DuplicateModelsForm));
        this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
        this.AddInList = new ContextCheckedListBox();
        this.label1 = new System.Windows.Forms.Label();
        this.buttonPanel.SuspendLayout();
        this.tableLayoutPanel1.SuspendLayout();
        this.SuspendLayout();
        //
        // cancelActiveButton
        //
        this.cancelActiveButton.Location = new System.Drawing.Point(170, 9);
        this.cancelActiveButton.Text = StringTable.GetString(38405);
        this.cancelActiveButton.Click += new System.EventHandler(this.OnCancelClick);
        //
        // okActiveButton
        //
        this.okActiveButton.Location = new System.Drawing.Point(92, 9);
        this.okActiveButton.Text = StringTable.GetString(16206);
        this.okActiveButton.Click += new System.EventHandler(this.OnOkClick);
        //
        // applyActiveButton
        //
        this.applyActiveButton.Location = new System.Drawing.Point(153, 14);
        //
        // buttonPanel
        //
        this.buttonPanel.Location = new System.Drawing.Point(0, 193);
        this.buttonPanel.Size = new System.Drawing.Size(248, 41);
        //
        // tableLayoutPanel1
        //
        this.tableLayoutPanel1.ColumnCount = 2;
        this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
        this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.tableLayoutPanel1.Controls.Add(this.AddInList, 0, 0);
        this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
        this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
        this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
        this.tableLayoutPanel1.Name = StringTable.GetString(38412);
        this.tableLayoutPanel1.RowCount = 1;
        this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.tableLayoutPanel1.Size = new System.Drawing.Size(248, 193);
        this.tableLayoutPanel1.TabIndex = 3;
        //
        // AddInList
        //
        this.AddInList.Dock = System.Windows.Forms.DockStyle.Fill;
        this.AddInList.FormattingEnabled = true;
        this.AddInList.Location = new System.Drawing.Point(93, 3);
        this.AddInList.Name = StringTable.GetString(38430);
        this.AddInList.Size = new System.Drawing.Size(152, 187);
        this.AddInList.TabIndex = 2;
        //
        // label1
        //
        this.label1.Font = new System.Drawing.Font(StringTable.GetString(2913), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
        this.label1.Location = new System.Drawing.Point(3, 0);
        this.label1.Name = StringTable.GetString(4778);
        this.label1.Size = new System.Drawing.Size(84, 157);
        this.label1.TabIndex = 3;
        this.label1.Text = StringTable.GetString(38463);
        //
        // DuplicateModelsForm
        //
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(248, 234);
        this.Controls.Add(this.tableLayoutPanel1);
        this.Icon = ((System.Drawing.Icon)(resources.GetObject(StringTable.GetString(8944))));
        this.Name = StringTable.GetString(38514);
        this.ShowApply = false;
        this.Text = StringTable.GetString(38539);
        this.Controls.SetChildIndex(this.buttonPanel, 0);
        this.Controls.SetChildIndex(this.tableLayoutPanel1, 0);
        this.buttonPanel.ResumeLayout(false);
        this.tableLayoutPanel1.ResumeLayout(false);
        this.ResumeLayout(false);
    }
    #endregion
    /// <summary>
    /// Filled by InitializeComponent and bound in OnLoad.
    /// </summary>
    private ContextCheckedListBox AddInList;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    private System.Windows.Forms.Label label1;
}
