using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace CustomForms
{
  partial class PersistStateForm
  {
    /// <summary>
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent ()
    {
      this.components = new System.ComponentModel.Container();
      this.keyHook = new KeyHook(this.components);
      this.SuspendLayout();
      this.keyHook.Form = this;
      this.ClientSize = new System.Drawing.Size(271, 216);
      this.KeyPreview = true;
      this.Name = "UpgraderForm";
      this.Text = "Application upgrader";
      this.ResumeLayout(false);
    }
  }
}
