/*
 * Borderless splash window, centred on screen, whose progress bar advances only from a timer that
 * is enabled when the form is built.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public class ProgressSplashForm : System.Windows.Forms.Form
{
	private IContainer components;
	private ProgressBar progressBar;
	private Timer progressTimer;

	#region Initialized Values
	public ProgressSplashForm()
	{
		InitializeComponent();
	}
	#endregion

	/// <summary>
	/// At a 32 ms interval and steps of 1, the bar reaches 100 after about 100 ticks, roughly 3.2
	/// seconds, and then the timer stops.
	/// </summary>
	private void OnProgressTimerTick(object sender, System.EventArgs e)
	{
		this.progressBar.Increment(1);

		if (this.progressBar.Value == 100)
		{
			this.progressTimer.Stop();
		}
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
		this.components = new Container();
		ComponentResourceManager resources = new ComponentResourceManager(typeof(ProgressSplashForm));
		this.progressBar = new ProgressBar();
		this.progressTimer = new Timer(this.components);
		this.SuspendLayout();
		// 
		// progressBar
		// 
		this.progressBar.Location = new Point(12, 140);
		this.progressBar.Name = "progressBar";
		this.progressBar.Size = new Size(461, 15);
		this.progressBar.TabIndex = 0;
		// 
		// progressTimer
		// 
		this.progressTimer.Enabled = true;
		this.progressTimer.Interval = 32;
		this.progressTimer.Tick += new EventHandler(this.OnProgressTimerTick);
		// 
		// ProgressSplashForm
		// 
		this.AutoScaleDimensions = new SizeF(6F, 13F);
		this.AutoScaleMode = AutoScaleMode.Font;
		this.BackgroundImage = (Image)resources.GetObject("$this.BackgroundImage");
		this.BackgroundImageLayout = ImageLayout.Center;
		this.ClientSize = new Size(485, 201);
		this.Controls.Add(this.progressBar);
		this.FormBorderStyle = FormBorderStyle.None;
		this.Name = "ProgressSplashForm";
		this.ShowInTaskbar = false;
		this.StartPosition = FormStartPosition.CenterScreen;
		this.Text = "ProgressSplashForm";
		this.ResumeLayout(false);
	}
}
