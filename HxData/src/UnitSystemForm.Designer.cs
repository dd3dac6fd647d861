using System;
using System.IO;
using System.Windows.Forms;
using Measurements.UnitSystems;

public class UnitSystemForm : CustomForms.CustomInputForm
{
    private System.ComponentModel.IContainer components = null;

    private PressureUnitSystemControl detailsPanel = null;
    private System.Windows.Forms.Panel loadPanel;
    private System.Windows.Forms.Button standardSIButton;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Button standardUSButton;
    private System.Windows.Forms.Panel savePanel;
    private System.Windows.Forms.Button loadButton;
    private System.Windows.Forms.Button saveButton;

    public UnitSystemForm()
    {
        InitializeComponent();
    }

    protected override void OnLoad(EventArgs e)
    {
        detailsPanel.LoadUnitSystem(CustomOutputUnitSystem.Instance);
        base.OnLoad(e);
    } 

    private void OnStandardUSButtonClick(object sender, EventArgs e)
    {
        this.detailsPanel.LoadUnitSystem(UnitSystem.CreateInstance(UnitSystems.US));
    }

    private void OnStandardSIButtonClick(object sender, EventArgs e)
    {
        detailsPanel.LoadUnitSystem(UnitSystem.CreateInstance(UnitSystems.SI));
    }

    private void OnOkButtonClick(object sender, EventArgs e)
    {
        try
        {
            detailsPanel.Save(CustomOutputUnitSystem.Instance);
        }
        catch (IOException)
        {
            MessageBox.Show(string.Format(MsgResources.CouldNotSaveToFile, CustomUnitSystem.FilePath), MsgResources.FileError);
        }
        Close();
    }

    private void OnLoadButtonClick(object sender, EventArgs e)
    {
        using (OpenFileDialog ofd = new OpenFileDialog())
        {
            ofd.AddExtension = true;
            ofd.DefaultExt = ConfigurationResources.FileFilter_BIN;
            ofd.CheckFileExists = true;
            ofd.Filter = ConfigurationResources.FileFilter_BIN;
            ofd.Multiselect = false;
            ofd.Title = CommonResources.LoadUnitSystem;
            if (ofd.ShowDialog(this) == DialogResult.OK)
            {
                UnitSystem loadedUnitSystem = GridHelpers.DeserializeUnitSystem(ofd.FileName);
                if (loadedUnitSystem != null)
                    detailsPanel.LoadUnitSystem(loadedUnitSystem);
                else
                    MessageBox.Show(MsgResources.UnitSystemFileCorrupt, MsgResources.FileError);
            }
        }
    }

    private void OnSaveButtonClick(object sender, EventArgs e)
    {
        using (SaveFileDialog svd = new SaveFileDialog())
        {
            svd.AddExtension = true;
            svd.DefaultExt = ConfigurationResources.FileFilter_BIN;
            svd.Filter = ConfigurationResources.FileFilter_BIN;
            svd.Title = CommonResources.SaveUnitSystem;
            svd.OverwritePrompt = true;
            if (svd.ShowDialog() == DialogResult.OK &&
                svd.FileName.Length > 0)
            {
                try
                {
                    detailsPanel.Save(svd.FileName);
                }
                catch (IOException)
                {
                    MessageBox.Show(string.Format(MsgResources.CouldNotSaveToFile, svd.FileName), MsgResources.FileError);
                }
                catch (UnauthorizedAccessException)
                {
                    MessageBox.Show(string.Format(MsgResources.CouldNotSaveToFile, svd.FileName), MsgResources.FileError);
                }
            }
        }
    }

    private void OnCloseButtonClick(object sender, System.EventArgs e)
    {
        Close();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
            components.Dispose();
        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources =
            new System.ComponentModel.ComponentResourceManager(typeof(UnitSystemForm));
        
        this.loadPanel = new System.Windows.Forms.Panel();
        this.label1 = new System.Windows.Forms.Label();
        this.standardSIButton = new System.Windows.Forms.Button();
        this.standardUSButton = new System.Windows.Forms.Button();
        
        this.savePanel = new System.Windows.Forms.Panel();
        this.saveButton = new System.Windows.Forms.Button();
        this.loadButton = new System.Windows.Forms.Button();
        
        this.detailsPanel = new PressureUnitSystemControl();
        this.loadPanel.SuspendLayout();
        this.savePanel.SuspendLayout();
        this.buttonPanel.SuspendLayout();
        this.SuspendLayout();
        // 
        // buttonPanel
        // 
        this.buttonPanel.Location = new System.Drawing.Point(0, 437);
        this.buttonPanel.Size = new System.Drawing.Size(334, 30);
        // 
        // cancelActiveButton
        // 
        this.cancelActiveButton.Location = new System.Drawing.Point(256, 3);
        this.cancelActiveButton.Click += new System.EventHandler(this.OnCloseButtonClick);
        // 
        // okActiveButton
        // 
        this.okActiveButton.Location = new System.Drawing.Point(178, 3);
        this.okActiveButton.Click += new System.EventHandler(this.OnOkButtonClick);
        // 
        // applyActiveButton
        // 
        this.applyActiveButton.Location = new System.Drawing.Point(508, 3);
        // 
        // loadPanel
        // 
        this.loadPanel.BackColor = System.Drawing.Color.Transparent;
        this.loadPanel.Controls.Add(this.standardSIButton);
        this.loadPanel.Controls.Add(this.label1);
        this.loadPanel.Controls.Add(this.standardUSButton);
        this.loadPanel.Dock = System.Windows.Forms.DockStyle.Top;
        this.loadPanel.Location = new System.Drawing.Point(0, 0);
        this.loadPanel.Name = "loadPanel";
        this.loadPanel.Size = new System.Drawing.Size(334, 32);
        this.loadPanel.TabIndex = 76;
        // 
        // label1
        // 
        this.label1.AutoSize = true;
        this.label1.Location = new System.Drawing.Point(56, 11);
        this.label1.Name = "label1";
        this.label1.Size = new System.Drawing.Size(143, 13);
        this.label1.TabIndex = 1;
        this.label1.Text = "Load a standard unit system :";
        // 
        // standardSIButton
        // 
        this.standardSIButton.Location = new System.Drawing.Point(256, 6);
        this.standardSIButton.Name = "siButton";
        this.standardSIButton.Size = new System.Drawing.Size(45, 22);
        this.standardSIButton.TabIndex = 3;
        this.standardSIButton.Text = "SI";
        this.standardSIButton.UseVisualStyleBackColor = true;
        this.standardSIButton.Click += new System.EventHandler(this.OnStandardSIButtonClick);
        // 
        // standardUSButton
        // 
        this.standardUSButton.Location = new System.Drawing.Point(205, 6);
        this.standardUSButton.Name = "usButton";
        this.standardUSButton.Size = new System.Drawing.Size(45, 22);
        this.standardUSButton.TabIndex = 0;
        this.standardUSButton.Text = "US";
        this.standardUSButton.UseVisualStyleBackColor = true;
        this.standardUSButton.Click += new System.EventHandler(this.OnStandardUSButtonClick);
        // 
        // savePanel
        // 
        this.savePanel.BackColor = System.Drawing.Color.Transparent;
        this.savePanel.Controls.Add(this.saveButton);
        this.savePanel.Controls.Add(this.loadButton);
        this.savePanel.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.savePanel.Location = new System.Drawing.Point(0, 405);
        this.savePanel.Name = "savePanel";
        this.savePanel.Size = new System.Drawing.Size(334, 32);
        this.savePanel.TabIndex = 77;
        // 
        // saveButton
        // 
        this.saveButton.Location = new System.Drawing.Point(111, 5);
        this.saveButton.Name = "saveButton";
        this.saveButton.Size = new System.Drawing.Size(96, 23);
        this.saveButton.TabIndex = 0;
        this.saveButton.Text = "Save As ...";
        this.saveButton.UseVisualStyleBackColor = true;
        this.saveButton.Click += new System.EventHandler(this.OnSaveButtonClick);
        // 
        // loadButton
        // 
        this.loadButton.Location = new System.Drawing.Point(12, 5);
        this.loadButton.Name = "loadButton";
        this.loadButton.Size = new System.Drawing.Size(93, 23);
        this.loadButton.TabIndex = 0;
        this.loadButton.Text = "Load From ...";
        this.loadButton.UseVisualStyleBackColor = true;
        this.loadButton.Click += new System.EventHandler(this.OnLoadButtonClick);
        // 
        // detailsPanel
        // 
        this.detailsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
        this.detailsPanel.Location = new System.Drawing.Point(0, 32);
        this.detailsPanel.Name = "detailsPanel";
        this.detailsPanel.Size = new System.Drawing.Size(334, 373);
        this.detailsPanel.TabIndex = 75;
        // 
        // UnitSystemForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(334, 467);
        this.Controls.Add(this.detailsPanel);
        this.Controls.Add(this.savePanel);
        this.Controls.Add(this.loadPanel);
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.Name = "OutputUnitSystemForm";
        this.ShowApply = false;
        this.Text = "Units of Measurement.";
        this.Controls.SetChildIndex(this.loadPanel, 0);
        this.Controls.SetChildIndex(this.buttonPanel, 0);
        this.Controls.SetChildIndex(this.savePanel, 0);
        this.Controls.SetChildIndex(this.detailsPanel, 0);
        this.loadPanel.ResumeLayout(false);
        this.loadPanel.PerformLayout();
        this.savePanel.ResumeLayout(false);
        this.buttonPanel.ResumeLayout(false);
        this.ResumeLayout(false);

    }

    #endregion
}
