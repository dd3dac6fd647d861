/*
 * Shows a small fixed-size dialog with the running program's version and the current user's last
 * sync time. The constructor first builds the controls through InitializeComponent and then
 * overwrites the placeholder label texts and window title it set, so that order must be kept. The
 * version is the entry assembly's version number.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;

internal sealed class AboutDialog : Form
{
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Button closeButton;
    private System.Windows.Forms.Label labelAppVersion;
    private System.Windows.Forms.Label labelBuild;

    #region Constructors

    public AboutDialog()
    {
        InitializeComponent();
        this.Text = string.Format(StringTable.GetText2(12187), MainForm2.LicenseStatusText);
        // Only the date of the sync time is shown, in the current culture's short date format, so
        // the time of day is dropped.
        DateTime linkTime = DatabaseSync.GetLastSyncTime(MainForm2.GetCurrentUser());
        String lnkText = "Link Time: {0}";
        labelAppVersion.Text = string.Format("Version {0}", AboutDialog.Version);
        labelBuild.Text = string.Format(lnkText, linkTime.ToShortDateString());
    }

    #endregion

    #region Assembly Attribute Accessors

    //Application name - from the Title
    public string ProductTitle
    {
        get
        {
            object[] attributes = System.Reflection.Assembly.GetEntryAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
            if (attributes.Length > 0)
            {
                AssemblyTitleAttribute titleAttribute = (AssemblyTitleAttribute)attributes[0];
                if (titleAttribute.Title != "")
                {
                    return titleAttribute.Title;
                }
            }
            // With no title attribute, or an empty title, the name falls back to the entry
            // assembly's file name without its extension.
            return System.IO.Path.GetFileNameWithoutExtension(System.Reflection.Assembly.GetEntryAssembly().CodeBase);
        }
    }

    public static string Version
    {
        get
        {
            return System.Reflection.Assembly.GetEntryAssembly().GetName().Version.ToString();
        }
    }

    #endregion

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.closeButton = new System.Windows.Forms.Button();
        this.labelAppVersion = new System.Windows.Forms.Label();
        this.labelBuild = new System.Windows.Forms.Label();
        this.SuspendLayout();
        // 
        // closeButton
        // 
        this.closeButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
        this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.closeButton.Location = new System.Drawing.Point(110, 62);
        this.closeButton.Name = StringTable.GetText2(5872);
        this.closeButton.Size = new System.Drawing.Size(75, 23);
        this.closeButton.TabIndex = 24;
        this.closeButton.Text = StringTable.GetText2(4528);
        // 
        // labelAppVersion
        // 
        this.labelAppVersion.AutoSize = true;
        this.labelAppVersion.Location = new System.Drawing.Point(6, 9);
        this.labelAppVersion.Margin = new System.Windows.Forms.Padding(6, 0, 3, 0);
        this.labelAppVersion.MaximumSize = new System.Drawing.Size(0, 17);
        this.labelAppVersion.Name = StringTable.GetText2(12237);
        this.labelAppVersion.Size = new System.Drawing.Size(99, 13);
        this.labelAppVersion.TabIndex = 1;
        this.labelAppVersion.Text = StringTable.GetText2(12250);
        this.labelAppVersion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // labelBuild
        // 
        this.labelBuild.AutoSize = true;
        this.labelBuild.Location = new System.Drawing.Point(6, 34);
        this.labelBuild.Margin = new System.Windows.Forms.Padding(6, 0, 3, 0);
        this.labelBuild.MaximumSize = new System.Drawing.Size(0, 17);
        this.labelBuild.Name = StringTable.GetText2(12270);
        this.labelBuild.Size = new System.Drawing.Size(184, 13);
        this.labelBuild.TabIndex = 25;
        this.labelBuild.Text = StringTable.GetText2(12291);
        this.labelBuild.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // AboutDialog
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(197, 97);
        this.Controls.Add(this.labelBuild);
        this.Controls.Add(this.closeButton);
        this.Controls.Add(this.labelAppVersion);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = StringTable.GetText2(12325);
        this.Padding = new System.Windows.Forms.Padding(9);
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = StringTable.GetText2(12335);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
