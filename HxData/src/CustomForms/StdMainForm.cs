using System.Windows.Forms;

namespace CustomForms
{
  /// <summary>
  /// The MDI main-window base of MainForm2 and MainWindow: a PersistStateForm (saved placement,
  /// UIContext, BringFormToFront) with the status bar at its foot, holding the status text
  /// (toolStripStatusLabel0) and the progress bar (sbarPrg0) that the main windows drive.
  /// </summary>
  public class StdMainForm : PersistStateForm
  {
    protected StatusStrip sbarMain;
    protected ToolStripStatusLabel toolStripStatusLabel0;
    protected ToolStripProgressBar sbarPrg0;

    public StdMainForm()
    {
      sbarMain = new StatusStrip();
      toolStripStatusLabel0 = new ToolStripStatusLabel();
      sbarPrg0 = new ToolStripProgressBar();
      sbarMain.SuspendLayout();
      SuspendLayout();

      toolStripStatusLabel0.Name = "toolStripStatusLabel0";
      toolStripStatusLabel0.Spring = true;
      toolStripStatusLabel0.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      toolStripStatusLabel0.Visible = false;
      sbarPrg0.Name = "sbarPrg0";
      sbarPrg0.Size = new System.Drawing.Size(200, 16);
      sbarPrg0.Visible = false;
      sbarMain.Items.AddRange(new ToolStripItem[] { toolStripStatusLabel0, sbarPrg0 });
      sbarMain.Name = "sbarMain";
      sbarMain.Dock = DockStyle.Bottom;

      Controls.Add(sbarMain);
      IsMdiContainer = true;
      sbarMain.ResumeLayout(false);
      sbarMain.PerformLayout();
      ResumeLayout(false);
      PerformLayout();
    }
  }
}
