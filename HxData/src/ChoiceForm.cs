/*
 * Shows a two-option dialog whose message and option labels come from StringTable, with the
 * message picked by the two constructor flags. OkButton_Click copies the first radio button's
 * state into FirstSelected and closes the form, so callers read FirstSelected once the form has
 * closed.
 */
using System;
using System.Windows.Forms;

public class ChoiceForm : Form
{
    private System.ComponentModel.IContainer components;
    private RadioButton secondRadioButton;
    private RadioButton firstRadioButton;
    private Button okButton;
    private TextBox messageTextBox;
    /// <summary>
    /// Stays true when the dialog closes without OK; only OkButton_Click overwrites it.
    /// </summary>
    public bool FirstSelected = true;

    public ChoiceForm(bool isWaterfall, bool supportsAutoDetect)
    {
        // Must run first, because the lines below overwrite the designer's texts and the OK
        // button's position.
        InitializeComponent();
        firstRadioButton.Checked = true;
        string text = !isWaterfall ? StringTable.Get(22570) : StringTable.Get(22577);
        // With auto-detect support, waterfall gets its own message, replacing the one chosen
        // above.
        text = (isWaterfall && supportsAutoDetect) ? StringTable.Get(22583) : text;
        messageTextBox.Text = string.Format(StringTable.Get(22605), text);
        secondRadioButton.Text = StringTable.Get(22795);
        firstRadioButton.Text = StringTable.Get(22871);
        int width = Width;
        int width2 = okButton.Width;
        // Centers OK on the outer form width, keeping the designer's y of 125.
        okButton.Location = new System.Drawing.Point((width - width2) / 2, okButton.Location.Y);
        // The first option was checked above, so OK starts enabled.
        okButton.Enabled = firstRadioButton.Checked || secondRadioButton.Checked;
    }

    private void OkButton_Click(object sender, EventArgs e)
    {
        // Choosing the second option and pressing OK stores false here.
        FirstSelected = firstRadioButton.Checked;
        Close();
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
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChoiceForm));
        secondRadioButton = new RadioButton();
        firstRadioButton = new RadioButton();
        okButton = new Button();
        messageTextBox = new TextBox();
        SuspendLayout();
        secondRadioButton.AutoSize = true;
        secondRadioButton.Location = new System.Drawing.Point(32, 77);
        secondRadioButton.Name = StringTable.Get(22903);
        secondRadioButton.Size = new System.Drawing.Size(375, 17);
        secondRadioButton.TabIndex = 0;
        secondRadioButton.TabStop = true;
        secondRadioButton.Text = StringTable.Get(22795);
        secondRadioButton.UseVisualStyleBackColor = true;
        firstRadioButton.AutoSize = true;
        firstRadioButton.Location = new System.Drawing.Point(32, 100);
        firstRadioButton.Name = StringTable.Get(22926);
        firstRadioButton.Size = new System.Drawing.Size(157, 17);
        firstRadioButton.TabIndex = 1;
        firstRadioButton.TabStop = true;
        firstRadioButton.Text = StringTable.Get(22871);
        firstRadioButton.UseVisualStyleBackColor = true;
        okButton.Location = new System.Drawing.Point(182, 125);
        okButton.Name = StringTable.Get(22954);
        okButton.Size = new System.Drawing.Size(75, 23);
        okButton.TabIndex = 2;
        okButton.Text = StringTable.Get(22986);
        okButton.UseVisualStyleBackColor = true;
        okButton.Click += new EventHandler(OkButton_Click);
        messageTextBox.BackColor = System.Drawing.SystemColors.Control;
        messageTextBox.BorderStyle = BorderStyle.None;
        messageTextBox.Location = new System.Drawing.Point(21, 12);
        messageTextBox.Multiline = true;
        messageTextBox.Name = StringTable.Get(22989);
        messageTextBox.Size = new System.Drawing.Size(395, 56);
        messageTextBox.TabIndex = 6;
        messageTextBox.Text = StringTable.Get(22998);
        AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new System.Drawing.Size(438, 156);
        Controls.Add(messageTextBox);
        Controls.Add(okButton);
        Controls.Add(firstRadioButton);
        Controls.Add(secondRadioButton);
        Icon = (System.Drawing.Icon)resources.GetObject(StringTable.Get(8944));
        Name = StringTable.Get(23165);
        Text = StringTable.Get(4284);
        ResumeLayout(false);
        PerformLayout();
    }
}
