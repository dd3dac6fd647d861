/*
 * Declares the dialog's label, close button and flag, and lays them out, taking every display
 * string from StringTable by number.
 */
using System.Windows.Forms;
using IxdeTec;

partial class FileWatchDialog
{
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.Label messageLabel;
    private System.Windows.Forms.Button closeButton;

    private bool _exitByFileCreation;

    /// <summary>
    /// Also disposes the FileSystemWatcher that the constructor adds to components.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FileWatchDialog));
        this.messageLabel = new System.Windows.Forms.Label();
        this.closeButton = new System.Windows.Forms.Button();
        this.SuspendLayout();
        // 
        // messageLabel
        // 
        this.messageLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.messageLabel.Font = new System.Drawing.Font(StringTable.GetText2(2913), 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.messageLabel.Location = new System.Drawing.Point(-3, 31);
        this.messageLabel.Name = StringTable.GetText2(4778);
        this.messageLabel.Size = new System.Drawing.Size(449, 23);
        this.messageLabel.TabIndex = 0;
        this.messageLabel.Text = StringTable.GetText2(80934);
        this.messageLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
        // 
        // closeButton
        // 
        this.closeButton.Location = new System.Drawing.Point(171, 71);
        this.closeButton.Name = StringTable.GetText2(80988);
        this.closeButton.Size = new System.Drawing.Size(94, 23);
        this.closeButton.TabIndex = 1;
        this.closeButton.Text = StringTable.GetText2(81002);
        this.closeButton.UseVisualStyleBackColor = true;
        this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
        // 
        // FileWatchDialog
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(445, 119);
        this.Controls.Add(this.closeButton);
        this.Controls.Add(this.messageLabel);
        this.Icon = ((System.Drawing.Icon)(resources.GetObject(StringTable.GetText2(8944))));
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = StringTable.GetText2(81019);
        this.Text = StringTable.GetText2(8876);
        this.ResumeLayout(false);
    }
}
