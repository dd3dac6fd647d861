using System.Collections;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Lists the messages of a sizing run that gave no result (MainForm2) or the errors of a
/// platecoil run (ConversionForm), one a line.
/// </summary>
internal class ErrorDialog : Form
{
    private ListBox messageList;
    private Button okButton;

    public ErrorDialog()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Shows each message by its text.
    /// </summary>
    public void SetMessages(IEnumerable messages)
    {
        messageList.Items.Clear();
        foreach (object message in messages)
        {
            messageList.Items.Add(message);
        }
    }

    public void SetErrors(IEnumerable errors)
    {
        SetMessages(errors);
    }

    private void InitializeComponent()
    {
        messageList = new ListBox();
        okButton = new Button();
        SuspendLayout();
        messageList.Dock = DockStyle.Top;
        messageList.HorizontalScrollbar = true;
        messageList.Size = new Size(460, 180);
        okButton.DialogResult = DialogResult.OK;
        okButton.Location = new Point(385, 188);
        okButton.Size = new Size(75, 23);
        okButton.Text = "OK";
        AcceptButton = okButton;
        ClientSize = new Size(460, 220);
        Controls.Add(messageList);
        Controls.Add(okButton);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        ResumeLayout(false);
    }
}
