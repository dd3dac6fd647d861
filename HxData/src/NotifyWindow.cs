using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// A notice that shows for a while in the lower right corner of the given area (the main
/// window without its status bar) and then closes by itself.
/// </summary>
internal class NotifyWindow : Form
{
    private readonly Rectangle area;
    private readonly Label textLabel;
    private readonly Timer closeTimer;

    public NotifyWindow(string text, Rectangle area)
    {
        this.area = area;
        textLabel = new Label();
        textLabel.AutoSize = true;
        textLabel.Padding = new Padding(8);
        textLabel.Text = text;
        closeTimer = new Timer();
        closeTimer.Tick += OnCloseTimerTick;
        Controls.Add(textLabel);
        FormBorderStyle = FormBorderStyle.FixedToolWindow;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.Manual;
        TopMost = true;
        WaitTime = TimeSpan.FromSeconds(5.0);
    }

    /// <summary>How long the notice stays.</summary>
    public TimeSpan WaitTime { get; set; }

    /// <summary>The width and height the text takes.</summary>
    public int ActualWidth
    {
        get { return textLabel.PreferredSize.Width; }
    }

    public int ActualHeight
    {
        get { return textLabel.PreferredSize.Height; }
    }

    public void SetDimensions(int width, int height)
    {
        ClientSize = new Size(width, height);
    }

    /// <summary>
    /// Shows the notice without taking the focus and starts its time.
    /// </summary>
    public void Notify()
    {
        Location = new Point(area.Right - Width, area.Bottom - Height);
        Show();
        closeTimer.Interval = Math.Max(1, (int)WaitTime.TotalMilliseconds);
        closeTimer.Start();
    }

    protected override bool ShowWithoutActivation
    {
        get { return true; }
    }

    protected override void OnFontChanged(EventArgs e)
    {
        base.OnFontChanged(e);
        textLabel.Font = Font;
    }

    private void OnCloseTimerTick(object sender, EventArgs e)
    {
        closeTimer.Stop();
        Close();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            closeTimer.Dispose();
        }
        base.Dispose(disposing);
    }
}
