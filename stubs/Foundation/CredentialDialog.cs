// Stand-in for the Windows credential prompt (credui) that CredentialStore.PromptForCredentials
// shows: a plain Windows Forms dialog asking for user name and password, with a "remember" box.
// The prompt's option flags (ufd, ufe, uff) are kept but change nothing here.
using System.Drawing;
using System.Windows.Forms;

internal sealed class CredentialDialog
{
    private readonly string caption;
    private readonly string message;

    public CredentialDialog(string target, string caption, string message)
    {
        this.caption = caption;
        this.message = message;
    }

    public bool ufd { get; set; }

    public bool ufe { get; set; }

    public bool uff { get; set; }

    /// <summary>User name, shown and read back.</summary>
    public string ufh { get; set; }

    /// <summary>Password, shown and read back.</summary>
    public string ufi { get; set; }

    /// <summary>Whether "remember" is ticked.</summary>
    public bool ufj { get; set; }

    /// <summary>Whether "remember" is offered.</summary>
    public bool ufk { get; set; }

    /// <summary>
    /// Shows the prompt; OK keeps what was typed.
    /// </summary>
    public DialogResult faq(IWin32Window owner)
    {
        using (Form form = new Form())
        {
            form.Text = caption;
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.StartPosition = FormStartPosition.CenterParent;
            form.MinimizeBox = form.MaximizeBox = false;
            form.ClientSize = new Size(320, 150);
            Label label = new Label { Text = message, Location = new Point(10, 8), Size = new Size(300, 30) };
            TextBox user = new TextBox { Text = ufh, Location = new Point(10, 42), Width = 300 };
            TextBox password = new TextBox { Text = ufi, Location = new Point(10, 70), Width = 300, UseSystemPasswordChar = true };
            CheckBox remember = new CheckBox { Text = "Remember", Checked = ufj, Visible = ufk, Location = new Point(10, 96), Width = 150 };
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(154, 118) };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(235, 118) };
            form.Controls.AddRange(new Control[] { label, user, password, remember, ok, cancel });
            form.AcceptButton = ok;
            form.CancelButton = cancel;
            DialogResult result = form.ShowDialog(owner);
            if (result == DialogResult.OK)
            {
                ufh = user.Text;
                ufi = password.Text;
                ufj = remember.Checked;
            }
            return result;
        }
    }
}
