/*
 * A borderless, centered splash form whose timer fills a progress bar over its centered background
 * image.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public class ProgressForm : Form
{
    private IContainer components;
    private ProgressBar progressBar1;
    private Timer timer1;

    public ProgressForm()
    {
        InitializeComponent();
    }

    private void timer1_Tick(object sender, EventArgs e)
    {
        // At a 32 ms interval, 100 single increments reach 100 after about 3.2 seconds, and then
        // the timer stops.
        progressBar1.Increment(1);

        if (progressBar1.Value == 100)
        {
            timer1.Stop();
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
        components = new Container();
        ComponentResourceManager resources = new ComponentResourceManager(typeof(ProgressForm));
        progressBar1 = new ProgressBar();
        timer1 = new Timer(components);
        SuspendLayout();
        // 
        // progressBar1
        // 
        progressBar1.Location = new Point(12, 140);
        progressBar1.Name = StringTable.GetText2(72305);
        progressBar1.Size = new Size(461, 15);
        progressBar1.TabIndex = 0;
        // 
        // timer1
        // 
        timer1.Enabled = true;
        timer1.Interval = 32;
        timer1.Tick += new EventHandler(timer1_Tick);
        // 
        // ProgressForm
        // 
        AutoScaleDimensions = new SizeF(6F, 13F);
        AutoScaleMode = AutoScaleMode.Font;
        BackgroundImage = (Image)resources.GetObject(StringTable.GetText2(72323));
        BackgroundImageLayout = ImageLayout.Center;
        ClientSize = new Size(485, 201);
        Controls.Add(progressBar1);
        FormBorderStyle = FormBorderStyle.None;
        Name = StringTable.GetText2(72345);
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterScreen;
        Text = StringTable.GetText2(72345);
        ResumeLayout(false);
    }
}
