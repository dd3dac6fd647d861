/*
 * Offers a choice between a default and an alternate option, shows a message picked from two
 * flags, and stores the choice in DefaultOptionSelected when OK is clicked. The constructor calls
 * InitializeComponent first. It then overwrites the message text, the radio texts and the OK
 * button position, so those steps must come after the designer setup.
 */
using System;
using System.ComponentModel;
using MelnoNia;
using System.Drawing;
using System.Windows.Forms;

public class SettingsForm : Form
{
	static SettingsForm()
	{
		Bootstrapper.tew();
	}

	public SettingsForm(bool firstFlag, bool secondFlag)
	{
		this.InitializeComponent();
		this.defaultRadioButton.Checked = true;
		string text;
		// Only both flags true picks the third message; a false first flag picks the first message
		// whatever the second flag is.
		if (!firstFlag || !secondFlag)
		{
			if (!firstFlag)
			{
				text = StringTable.GetText2(22306);
			}
			else
			{
				text = StringTable.GetText2(22313);
			}
		}
		else
		{
			text = StringTable.GetText2(22319);
		}
		string str = text;
		// The chosen message fills a placeholder in a wider format string, which becomes the text
		// box content.
		string text2 = string.Format(StringTable.GetText2(22341), str);
		this.messageTextBox.Text = text2;
		this.alternateRadioButton.Text = StringTable.GetText2(22531);
		this.defaultRadioButton.Text = StringTable.GetText2(22607);
		int width = this.Width;
		int x = this.okButton.Width;
		// Centres the button on the outer form width and keeps the designer y, replacing the designer
		// x. For example, Width 450 with a 75-wide button gives x 187.
		this.okButton.Location = new Point((width - x) / 2, this.okButton.Location.Y);
		// The default option was checked above, so the button always starts enabled.
		this.okButton.Enabled = this.defaultRadioButton.Checked || this.alternateRadioButton.Checked;
	}

	private void okButton_Click(object sender, EventArgs e)
	{
		// Both radio buttons sit directly on the form, so they exclude each other, and false here
		// means the alternate option was chosen.
		this.DefaultOptionSelected = this.defaultRadioButton.Checked;
		base.Close();
	}

	protected override void Dispose(bool disposing)
	{
		bool flag = !disposing;
		if (!flag)
		{
			bool flag2 = this.components != null;
			if (flag2)
			{
				this.components.Dispose();
			}
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		ComponentResourceManager resources = new ComponentResourceManager(typeof(SettingsForm));
		this.alternateRadioButton = new RadioButton();
		this.defaultRadioButton = new RadioButton();
		this.okButton = new Button();
		this.messageTextBox = new TextBox();
		this.SuspendLayout();

		this.alternateRadioButton.AutoSize = true;
		this.alternateRadioButton.Location = new Point(32, 77);
		this.alternateRadioButton.Name = StringTable.GetText2(22639);
		this.alternateRadioButton.Size = new Size(375, 17);
		this.alternateRadioButton.TabIndex = 0;
		this.alternateRadioButton.TabStop = true;
		this.alternateRadioButton.Text = StringTable.GetText2(22531);
		this.alternateRadioButton.UseVisualStyleBackColor = true;

		this.defaultRadioButton.AutoSize = true;
		this.defaultRadioButton.Location = new Point(32, 100);
		this.defaultRadioButton.Name = StringTable.GetText2(22662);
		this.defaultRadioButton.Size = new Size(157, 17);
		this.defaultRadioButton.TabIndex = 1;
		this.defaultRadioButton.TabStop = true;
		this.defaultRadioButton.Text = StringTable.GetText2(22607);
		this.defaultRadioButton.UseVisualStyleBackColor = true;

		this.okButton.Location = new Point(182, 125);
		this.okButton.Name = StringTable.GetText2(22690);
		this.okButton.Size = new Size(75, 23);
		this.okButton.TabIndex = 2;
		this.okButton.Text = StringTable.GetText2(22722);
		this.okButton.UseVisualStyleBackColor = true;
		this.okButton.Click += new EventHandler(this.okButton_Click);

		this.messageTextBox.BackColor = SystemColors.Control;
		this.messageTextBox.BorderStyle = BorderStyle.None;
		this.messageTextBox.Location = new Point(21, 12);
		this.messageTextBox.Multiline = true;
		this.messageTextBox.Name = StringTable.GetText2(22725);
		this.messageTextBox.Size = new Size(395, 56);
		this.messageTextBox.TabIndex = 6;
		this.messageTextBox.Text = StringTable.GetText2(22734);

		this.AutoScaleDimensions = new SizeF(6f, 13f);
		this.AutoScaleMode = AutoScaleMode.Font;
		this.ClientSize = new Size(438, 156);
		this.Controls.Add(this.messageTextBox);
		this.Controls.Add(this.okButton);
		this.Controls.Add(this.defaultRadioButton);
		this.Controls.Add(this.alternateRadioButton);
		this.Icon = (Icon)resources.GetObject(StringTable.GetText2(8944));
		this.Name = StringTable.GetText2(22901);
		this.Text = StringTable.GetText2(4284);
		this.ResumeLayout(false);
		this.PerformLayout();
	}

	private IContainer components;

	private RadioButton alternateRadioButton;

	private RadioButton defaultRadioButton;

	private Button okButton;

	private TextBox messageTextBox;

	/// <summary>
	/// Stays true if the dialog is closed without pressing OK.
	/// </summary>
	public bool DefaultOptionSelected = true;
}
