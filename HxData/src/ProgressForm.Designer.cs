using System;
using System.Windows.Forms;
using CustomForms;

public class ProgressForm : PersistStateForm
{
    /// <summary>
    ///  Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.Button cancelButton;
    private System.Windows.Forms.ToolTip tooltip;
    private Wintellect.Threading.AsyncProgModel.AsyncEnumerator ae;

    public ProgressForm()
    {
        InitializeComponent();
    }

    public Wintellect.Threading.AsyncProgModel.AsyncEnumerator AsyncEnumerator
    {
        get { return ae; }
        set { ae = value; }
    }

    void CancelClicked(object sender, EventArgs ea)
    {
        if (AsyncEnumerator != null)
            AsyncEnumerator.Cancel("Client Manual Add Fluid MultpiComponent Cancelled");
        
        cancelButton.Enabled = false;
        this.Text = "Cancelling...";
    }

    protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
    {
        if (AsyncEnumerator != null && !AsyncEnumerator.IsCanceled())
            AsyncEnumerator.Cancel("Client Manual Add Fluid MultpiComponent Cancelled");
        
        base.OnClosing(e);
    }
    
    /// <summary>
    ///  Clean up any resources being used.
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

    #region Windows Form Designer generated code

    /// <summary>
    ///  Required method for Designer support - do not modify
    ///  the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProgressForm));
        System.Windows.Forms.ProgressBar progressBar = new System.Windows.Forms.ProgressBar();
        this.cancelButton = new System.Windows.Forms.Button();
        this.tooltip = new System.Windows.Forms.ToolTip(this.components);
        this.SuspendLayout();
        // 
        // progressBar
        // 
        progressBar.Location = new System.Drawing.Point(11, 13);
        progressBar.Name = "progressBar";
        progressBar.Size = new System.Drawing.Size(459, 20);
        progressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
        progressBar.TabIndex = 0;
        // 
        // cancelButton
        // 
        this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.cancelButton.Location = new System.Drawing.Point(395, 39);
        this.cancelButton.Name = "cancelButton";
        this.cancelButton.Size = new System.Drawing.Size(75, 23);
        this.cancelButton.TabIndex = 1;
        this.cancelButton.Text = "Cancel";
        this.cancelButton.UseVisualStyleBackColor = true;
        this.cancelButton.Click += new System.EventHandler(this.CancelClicked);
        // 
        // tooltip
        // 
        this.tooltip.SetToolTip(this.cancelButton, "Cancel Solving Process");
        // 
        // ProgressForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(485, 73);
        this.Controls.Add(this.cancelButton);
        this.Controls.Add(progressBar);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "TemperatureSolverClientForm";
        this.SaveSize = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "Solving...";
        this.ResumeLayout(false);

    }

    #endregion
}
