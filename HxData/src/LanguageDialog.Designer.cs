using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public class LanguageDialog : Form
{
	private ComboBox languageComboBox;
	private Label languageLabel;
	private Button okButton;
	private Container components;
	private Button cancelButton;
	public string SelectedLanguage = "";

	public LanguageDialog()
	{
		InitializeComponent();
		okButton.DialogResult = DialogResult.OK;
		cancelButton.DialogResult = DialogResult.Cancel;
	}

	static LanguageDialog()
	{
		Bootstrapper.Initialize();
	}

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
		languageComboBox = new ComboBox();
		languageLabel = new Label();
		okButton = new Button();
		cancelButton = new Button();
		SuspendLayout();
		languageComboBox.Items.AddRange(new object[]
		{
			StringTable.GetText2(99487),
			StringTable.GetText2(99499)
		});
		languageComboBox.Location = new Point(40, 38);
		languageComboBox.Name = StringTable.GetText2(99509);
		languageComboBox.Size = new Size(121, 21);
		languageComboBox.TabIndex = 0;
		languageLabel.Font = new Font(StringTable.GetText2(2913), 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
		languageLabel.Location = new Point(184, 40);
		languageLabel.Name = StringTable.GetText2(99519);
		languageLabel.Size = new Size(88, 16);
		languageLabel.TabIndex = 0;
		languageLabel.Text = StringTable.GetText2(99533);
		okButton.Location = new Point(40, 88);
		okButton.Name = StringTable.GetText2(99542);
		okButton.Size = new Size(48, 23);
		okButton.TabIndex = 1;
		okButton.Text = StringTable.GetText2(22722);
		okButton.Click += OkButton_Click;
		cancelButton.Location = new Point(136, 88);
		cancelButton.Name = StringTable.GetText2(99555);
		cancelButton.TabIndex = 2;
		cancelButton.Text = StringTable.GetText2(35243);
		AutoScaleBaseSize = new Size(5, 13);
		ClientSize = new Size(304, 138);
		Controls.Add(cancelButton);
		Controls.Add(okButton);
		Controls.Add(languageLabel);
		Controls.Add(languageComboBox);
		Name = StringTable.GetText2(99572);
		Text = StringTable.GetText2(99584);
		Load += LanguageDialog_Load;
		ResumeLayout(false);
	}

	private void LanguageDialog_Load(object sender, EventArgs e)
	{
		if (languageComboBox.SelectedIndex < 0)
		{
			languageComboBox.SelectedIndex = 0;
		}
	}

	public void SelectLanguage(string language)
	{
		SelectedLanguage = language;
		languageComboBox.SelectedIndex = languageComboBox.Items.IndexOf(language);
	}

	private void OkButton_Click(object sender, EventArgs e)
	{
		SelectedLanguage = languageComboBox.Text;
	}
}
