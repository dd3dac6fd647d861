using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// The prompt an empty box shows in grey over its combo (the sizing form's channel box), gone
/// while the combo has the focus or holds text.
/// </summary>
public partial class ComboBoxHost
{
    private Label promptLabel;

    /// <summary>Keeps the prompt and shows it now if the box is empty.</summary>
    public void ShowPrompt(string prompt)
    {
        SetPrompt(prompt);
        promptLabel.Visible = Text.Length == 0 && !comboBox.Focused;
    }

    /// <summary>Keeps the prompt, shown once the box is left empty; the text there stays.</summary>
    public void SetPrompt(string prompt)
    {
        if (promptLabel == null)
        {
            promptLabel = new Label();
            promptLabel.AutoSize = true;
            promptLabel.ForeColor = SystemColors.GrayText;
            promptLabel.BackColor = comboBox.BackColor;
            promptLabel.Location = new Point(Padding.Left + 3, Padding.Top + 3);
            promptLabel.Visible = false;
            promptLabel.Click += delegate { comboBox.Focus(); };
            Controls.Add(promptLabel);
            promptLabel.BringToFront();
            comboBox.Enter += delegate { promptLabel.Visible = false; };
            comboBox.Leave += delegate { promptLabel.Visible = Text.Length == 0; };
            comboBox.TextChanged += delegate { promptLabel.Visible = Text.Length == 0 && !comboBox.Focused; };
        }
        promptLabel.Text = prompt;
    }
}
