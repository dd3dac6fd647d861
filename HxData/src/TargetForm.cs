using System;

/// <summary>
/// This class is a thin wrapper with the sole purpose of adding persist window state to the hosted panel
/// </summary>
public class TargetForm : CustomForms.PersistStateForm
{
    /// <summary>
    /// Runs once, before the first instance is built or a static member is used, so the resolver is
    /// registered before InitializeComponent creates the panel.
    /// </summary>
    static TargetForm() { CachedAssemblyResolver.RegisterResolver(); }

    /// <summary>
    /// Constructor used when initializing the form
    /// </summary>
    public TargetForm() : base() { InitializeComponent(); }

    /// <summary>
    /// Constructor used for unit tests
    /// </summary>
    /// <param name="documents">The data store to use</param>
    [Obsolete("ONLY FOR TESTING, USE THE EMPTY CONSTRUCTOR")]
    public TargetForm(CalculationResult documents) : this() { this.ApplyTarget(this, documents); }

    /// <summary>
    /// Shaped like an event handler, so it can be attached directly; the sender is ignored. Null
    /// data clears the panel's documents and restores the plain title.
    /// </summary>
    public void ApplyTarget(object sender, CalculationResult data)
    {
        // Once the panel is disposed it is left alone, but the title below is still updated.
        if (!this.hostPanel.IsDisposed)
        {
            this.hostPanel.Documents = data;
        }

        if (data != null)
        {
            // If GetDisplayName returns "Case 1", the title becomes "On Off Charge - Case 1".
            this.Text = string.Format("{0} - {1}", "On Off Charge", data.GetDisplayName());
        }
        else
        {
            this.Text = "On Off Charge";
        }
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.hostPanel = new HostPanel();
        this.SuspendLayout();
        // 
        // hostPanel
        // 
        this.hostPanel.Documents = null;
        this.hostPanel.Dock = System.Windows.Forms.DockStyle.Fill;
        this.hostPanel.Location = new System.Drawing.Point(0, 0);
        this.hostPanel.Name = "tsOnOffCharge";
        this.hostPanel.Size = new System.Drawing.Size(271, 216);
        this.hostPanel.TabIndex = 0;
        // 
        // TargetForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(271, 216);
        this.Controls.Add(this.hostPanel);
        this.MaximizeBox = false;
        this.Name = "frmOnOffCharge";
        this.PersistState = false;
        this.SaveLocation = false;
        this.SaveSize = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
        this.Text = "On Off Charge";
        this.ResumeLayout(false);
    }

    #region Windows Form Designer generated code

    private System.ComponentModel.IContainer components = null;
    internal HostPanel hostPanel;

    #endregion
}
