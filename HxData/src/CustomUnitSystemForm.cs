/*
 * Lets the user edit the output unit system in a dialog. On load the editor is filled from the
 * saved custom set. The SI and US preset buttons and file import replace the editor's contents,
 * and export writes them to a chosen file. OK saves them into the shared custom instance and
 * closes the form. Every handler goes through the editor's LoadUnitSystem or Save, so the editor
 * alone holds the pending values.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Measurements.UnitSystems;
using CustomForms;

/// <summary>
/// buttonPanel and the OK, cancel and apply buttons used in InitializeComponent come from
/// CustomInputForm. Here only OK and cancel get handlers, and ShowApply is set false.
/// </summary>
public class CustomUnitSystemForm : CustomForms.CustomInputForm
{
    private System.ComponentModel.IContainer components;
    /// <summary>
    /// Presets and import overwrite whatever the user has typed here without asking for
    /// confirmation.
    /// </summary>
    private UnitSystemEditor unitSystemEditor;
    private System.Windows.Forms.Panel unitSystemPanel;
    private System.Windows.Forms.Button btnUnitSystemSI;
    private System.Windows.Forms.Label lblUnitSystem;
    private System.Windows.Forms.Button btnUnitSystemUS;
    private System.Windows.Forms.Panel importExportPanel;
    private System.Windows.Forms.Button btnExport;
    private System.Windows.Forms.Button btnImport;

    public CustomUnitSystemForm()
    {
        InitializeComponent();
    }

    /// <summary>
    /// The static constructor runs once, before the first instance, so the resolver is registered
    /// before the editor is created.
    /// </summary>
    static CustomUnitSystemForm()
    {
        CachedAssemblyResolver.RegisterResolver();
    }

    #region  Events

    /// <summary>
    /// The editor is filled from the saved custom set before base.OnLoad raises Load, so Load
    /// handlers already see those values.
    /// </summary>
    protected override void OnLoad(EventArgs e) {
        
        // This is the same shared instance that btnApply_Click casts to CustomUnitSystem and saves
        // back into.
        unitSystemEditor.LoadUnitSystem(Measurements.UnitSystems.CustomOutputUnitSystem.Instance);
        base.OnLoad(e);
    }

#region  Buttons

    /// <summary>
    /// Presets only refill the editor; nothing is stored until OK.
    /// </summary>
    void btnUnitSystemSI_Click(object sender, EventArgs e) {
        
        unitSystemEditor.LoadUnitSystem(
            UnitSystem.CreateInstance(UnitSystems.SI));

    }

    void btnUnitSystemUS_Click(object sender, EventArgs e) {
        
        unitSystemEditor.LoadUnitSystem(
            UnitSystem.CreateInstance(UnitSystems.US));

    }

    /// <summary>
    /// An IOException is reported and the form still closes, so those edits are lost. Other
    /// exceptions escape and leave it open.
    /// </summary>
    void btnApply_Click(object sender, EventArgs e) {
                
        try{
            
            // The cast must succeed for the save to run. An IOException here is reported against
            // CustomUnitSystem.FilePath.
            unitSystemEditor.Save(
                (CustomUnitSystem)CustomOutputUnitSystem.Instance);
       
        } catch (IOException){

            MessageBox.Show(string.Format("Unable to open file '{0}' for writing.",
                                          CustomUnitSystem.FilePath),
                            "Unit System - Input");
                        
        }

        // Runs both after a successful save and after a reported IOException.
        Close();
    }

    void btnImport_Click(object sender, EventArgs e) {
        
        using(OpenFileDialog dialog = new OpenFileDialog()) {
            
            dialog.AddExtension = true;
            // The dialog refuses names of files that do not exist, so DeserializeUnitSystem is
            // always given an existing path.
            dialog.CheckFileExists = true;
            dialog.DefaultExt = "osfz";
            dialog.Filter = "Optimal Size Files Zipped (*.osfz)|*.osfz|All Files (*.*)|*.*";
            dialog.Multiselect = false;
            dialog.Title = "Import Unit System File";
            
            // If the dialog is cancelled, the editor is left untouched.
            if (dialog.ShowDialog(this) == DialogResult.OK) {
                
                // Null means the file could not be read as a unit system; the editor keeps its
                // current values.
                UnitSystem unitSystem = GridHelpers.DeserializeUnitSystem(dialog.FileName);
                
                if (unitSystem != null) {

                    unitSystemEditor.LoadUnitSystem(unitSystem);

                } else {
                    
                    MessageBox.Show("Attempted to load an invalid file.",
                                    "Unit System - Input");
                    
                }
            }
        }
    }

    void btnExport_Click(object sender, EventArgs e) {
        
        using(SaveFileDialog dialog = new SaveFileDialog()) {
            
            dialog.AddExtension = true;
            dialog.DefaultExt = "osfz";
            dialog.Filter = "Optimal Size File (*.osfz)|*.osfz|All Files (*.*)|*.*";
            dialog.OverwritePrompt = true;
            dialog.Title = "Export Unit System File";

            // An empty file name is skipped even when the dialog returns OK.
            if (dialog.ShowDialog() == DialogResult.OK
                    && dialog.FileName.Length > 0) {

                // Writes the editor's current values, which may not have been saved yet.
                try {
                    unitSystemEditor.Save(dialog.FileName);
                } catch (IOException) {
                    // IOException and UnauthorizedAccessException show the same message. Any other
                    // exception escapes the handler.
                    MessageBox.Show(string.Format("Unable to open file '{0}' for writing.", dialog.FileName), "Unit System - Input");
                } catch (UnauthorizedAccessException) {
                    MessageBox.Show(string.Format("Unable to open file '{0}' for writing.", dialog.FileName), "Unit System - Input");
                }
            }
        }
    }
#endregion

    void cancelButton_Click(object sender, EventArgs e) {
        
        // Save is never called on this path, so the shared custom unit system keeps the values it
        // had when the form loaded.
        Close();
        
    }

#endregion        

    protected override void Dispose(bool disposing)
    {
        // base.Dispose still runs when components is null or disposing is false.
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// The editor is set to child index 0 last, so its Fill dock takes only the space the
    /// edge-docked panels leave.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomUnitSystemForm));
        this.unitSystemEditor = new UnitSystemEditor();
        this.unitSystemPanel = new System.Windows.Forms.Panel();
        this.btnUnitSystemSI = new System.Windows.Forms.Button();
        this.lblUnitSystem = new System.Windows.Forms.Label();
        this.btnUnitSystemUS = new System.Windows.Forms.Button();
        this.importExportPanel = new System.Windows.Forms.Panel();
        this.btnExport = new System.Windows.Forms.Button();
        this.btnImport = new System.Windows.Forms.Button();
        this.buttonPanel.SuspendLayout();
        this.unitSystemPanel.SuspendLayout();
        this.importExportPanel.SuspendLayout();
        this.SuspendLayout();
        // 
        // cancelActiveButton
        // 
        this.cancelActiveButton.Location = new System.Drawing.Point(256, 3);
        this.cancelActiveButton.Click += new System.EventHandler(this.cancelButton_Click);
        // 
        // okActiveButton
        // 
        this.okActiveButton.Location = new System.Drawing.Point(178, 3);
        this.okActiveButton.Click += new System.EventHandler(this.btnApply_Click);
        // 
        // applyActiveButton
        // 
        this.applyActiveButton.Location = new System.Drawing.Point(508, 3);
        // 
        // buttonPanel
        // 
        this.buttonPanel.Location = new System.Drawing.Point(0, 437);
        this.buttonPanel.Size = new System.Drawing.Size(334, 30);
        // 
        // unitSystemEditor
        // 
        this.unitSystemEditor.Dock = System.Windows.Forms.DockStyle.Fill;
        this.unitSystemEditor.Location = new System.Drawing.Point(0, 32);
        this.unitSystemEditor.Name = StringTable.Get(43993);
        this.unitSystemEditor.Size = new System.Drawing.Size(334, 373);
        this.unitSystemEditor.TabIndex = 75;
        // 
        // unitSystemPanel
        // 
        this.unitSystemPanel.BackColor = System.Drawing.Color.Transparent;
        this.unitSystemPanel.Controls.Add(this.btnUnitSystemSI);
        this.unitSystemPanel.Controls.Add(this.lblUnitSystem);
        this.unitSystemPanel.Controls.Add(this.btnUnitSystemUS);
        this.unitSystemPanel.Dock = System.Windows.Forms.DockStyle.Top;
        this.unitSystemPanel.Location = new System.Drawing.Point(0, 0);
        this.unitSystemPanel.Name = StringTable.Get(43879);
        this.unitSystemPanel.Size = new System.Drawing.Size(334, 32);
        this.unitSystemPanel.TabIndex = 76;
        // 
        // btnUnitSystemSI
        // 
        this.btnUnitSystemSI.Location = new System.Drawing.Point(256, 6);
        this.btnUnitSystemSI.Name = StringTable.Get(43895);
        this.btnUnitSystemSI.Size = new System.Drawing.Size(45, 22);
        this.btnUnitSystemSI.TabIndex = 3;
        this.btnUnitSystemSI.Text = StringTable.Get(43803);
        this.btnUnitSystemSI.UseVisualStyleBackColor = true;
        this.btnUnitSystemSI.Click += new System.EventHandler(this.btnUnitSystemSI_Click);
        // 
        // lblUnitSystem
        // 
        this.lblUnitSystem.AutoSize = true;
        this.lblUnitSystem.Location = new System.Drawing.Point(56, 11);
        this.lblUnitSystem.Name = StringTable.Get(4778);
        this.lblUnitSystem.Size = new System.Drawing.Size(143, 13);
        this.lblUnitSystem.TabIndex = 1;
        this.lblUnitSystem.Text = StringTable.Get(43927);
        // 
        // btnUnitSystemUS
        // 
        this.btnUnitSystemUS.Location = new System.Drawing.Point(205, 6);
        this.btnUnitSystemUS.Name = StringTable.Get(43958);
        this.btnUnitSystemUS.Size = new System.Drawing.Size(45, 22);
        this.btnUnitSystemUS.TabIndex = 0;
        this.btnUnitSystemUS.Text = StringTable.Get(938);
        this.btnUnitSystemUS.UseVisualStyleBackColor = true;
        this.btnUnitSystemUS.Click += new System.EventHandler(this.btnUnitSystemUS_Click);
        // 
        // importExportPanel
        // 
        this.importExportPanel.BackColor = System.Drawing.Color.Transparent;
        this.importExportPanel.Controls.Add(this.btnExport);
        this.importExportPanel.Controls.Add(this.btnImport);
        this.importExportPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.importExportPanel.Location = new System.Drawing.Point(0, 405);
        this.importExportPanel.Name = StringTable.Get(27019);
        this.importExportPanel.Size = new System.Drawing.Size(334, 32);
        this.importExportPanel.TabIndex = 77;
        // 
        // btnExport
        // 
        this.btnExport.Location = new System.Drawing.Point(111, 5);
        this.btnExport.Name = StringTable.Get(21556);
        this.btnExport.Size = new System.Drawing.Size(96, 23);
        this.btnExport.TabIndex = 0;
        this.btnExport.Text = StringTable.Get(21573);
        this.btnExport.UseVisualStyleBackColor = true;
        this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
        // 
        // btnImport
        // 
        this.btnImport.Location = new System.Drawing.Point(12, 5);
        this.btnImport.Name = StringTable.Get(44038);
        this.btnImport.Size = new System.Drawing.Size(93, 23);
        this.btnImport.TabIndex = 0;
        this.btnImport.Text = StringTable.Get(21538);
        this.btnImport.UseVisualStyleBackColor = true;
        this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
        // 
        // CustomUnitSystemForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(334, 467);
        this.Controls.Add(this.unitSystemEditor);
        this.Controls.Add(this.importExportPanel);
        this.Controls.Add(this.unitSystemPanel);
        this.Icon = ((System.Drawing.Icon)(resources.GetObject(StringTable.Get(8944))));
        this.Name = StringTable.Get(44405);
        this.ShowApply = false;
        this.Text = StringTable.Get(44436);
        this.Controls.SetChildIndex(this.unitSystemPanel, 0);
        this.Controls.SetChildIndex(this.buttonPanel, 0);
        this.Controls.SetChildIndex(this.importExportPanel, 0);
        this.Controls.SetChildIndex(this.unitSystemEditor, 0);
        this.buttonPanel.ResumeLayout(false);
        this.unitSystemPanel.ResumeLayout(false);
        this.unitSystemPanel.PerformLayout();
        this.importExportPanel.ResumeLayout(false);
        this.ResumeLayout(false);
    }

    #endregion
}
