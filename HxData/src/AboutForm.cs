/*
 * Shows a small fixed-size dialog with the application's version and a stored date. The
 * constructor builds the controls, then replaces their texts with StringTable format strings.
 * These are filled with MainWindow.use, the entry assembly version, and the short date of the
 * timestamp that DataSync finds for MainWindow.yjk().
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

internal sealed class AboutForm : Form
{
	private System.ComponentModel.IContainer components;

	private Button closeButton;

	private Label versionLabel;

	private Label dateLabel;

	public AboutForm()
	{
		// Must run first: the labels are null until this creates them, and the texts it sets are
		// placeholders overwritten below.
		this.InitializeComponent();
		this.Text = string.Format(StringTable.tne(12193), MainWindow.use);
		this.versionLabel.Text = string.Format(StringTable.tne(12203), AboutForm.AssemblyVersion);
		string format = StringTable.tne(12216);
		DateTime dateTime = DataSync.FindStoredTimestamp(MainWindow.yjk());
		this.dateLabel.Text = string.Format(format, dateTime.ToShortDateString());
	}

	public string AssemblyTitle
	{
		get
		{
			object[] customAttributes = Assembly.GetEntryAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
			if (customAttributes.Length > 0)
			{
				AssemblyTitleAttribute assemblyTitleAttribute = (AssemblyTitleAttribute)customAttributes[0];
				if (assemblyTitleAttribute.Title != "")
				{
					return assemblyTitleAttribute.Title;
				}
			}
			return Path.GetFileNameWithoutExtension(Assembly.GetEntryAssembly().CodeBase);
		}
	}

	public static string AssemblyVersion => Assembly.GetEntryAssembly().GetName().Version.ToString();

	protected override void Dispose(bool disposing)
	{
		if (disposing && this.components != null)
		{
			this.components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		this.closeButton = new Button();
		this.versionLabel = new Label();
		this.dateLabel = new Label();
		this.SuspendLayout();
		this.closeButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
		this.closeButton.DialogResult = DialogResult.Cancel;
		this.closeButton.Location = new Point(110, 62);
		this.closeButton.Name = StringTable.tne(5982);
		this.closeButton.Size = new Size(75, 23);
		this.closeButton.TabIndex = 24;
		this.closeButton.Text = StringTable.tne(4528);
		this.versionLabel.AutoSize = true;
		this.versionLabel.Location = new Point(6, 9);
		this.versionLabel.Margin = new Padding(6, 0, 3, 0);
		this.versionLabel.MaximumSize = new Size(0, 17);
		this.versionLabel.Name = StringTable.tne(12243);
		this.versionLabel.Size = new Size(99, 13);
		this.versionLabel.TabIndex = 1;
		this.versionLabel.Text = StringTable.tne(12256);
		this.versionLabel.TextAlign = ContentAlignment.MiddleLeft;
		this.dateLabel.AutoSize = true;
		this.dateLabel.Location = new Point(6, 34);
		this.dateLabel.Margin = new Padding(6, 0, 3, 0);
		this.dateLabel.MaximumSize = new Size(0, 17);
		this.dateLabel.Name = StringTable.tne(12276);
		this.dateLabel.Size = new Size(184, 13);
		this.dateLabel.TabIndex = 25;
		this.dateLabel.Text = StringTable.tne(12297);
		this.dateLabel.TextAlign = ContentAlignment.MiddleLeft;
		this.AutoScaleDimensions = new SizeF(6f, 13f);
		this.AutoScaleMode = AutoScaleMode.Font;
		this.ClientSize = new Size(197, 97);
		this.Controls.Add(this.dateLabel);
		this.Controls.Add(this.closeButton);
		this.Controls.Add(this.versionLabel);
		this.FormBorderStyle = FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = StringTable.tne(12331);
		this.Padding = new Padding(9);
		this.ShowIcon = false;
		this.ShowInTaskbar = false;
		this.StartPosition = FormStartPosition.CenterParent;
		this.Text = StringTable.tne(12341);
		this.ResumeLayout(false);
		this.PerformLayout();
	}
}
