using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// The sizing run of MainForm2 (ShowDetailsWindow): a modal window that runs the model sizing and
/// pricing (AreaCalculator2) on the input while it shows, and can cancel it. Accepted tells a run
/// that finished from one that was cancelled or failed; Result holds what the run produced.
/// </summary>
internal class ActiveDocument : Form
{
    private readonly ExchangerSpecification input;
    private AreaCalculator2 calculator;
    private ProgressBar progressBar;
    private Label statusLabel;
    private Button cancelButton;

    public ActiveDocument(ExchangerSpecification input)
    {
        this.input = input;
        InitializeComponent();
    }

    /// <summary>
    /// The run number the input is sized under (0 for a new run).
    /// </summary>
    public int NumberValue { get; set; }

    public bool Accepted { get; private set; }

    public CalculationResult3 Result { get; private set; }

    protected override void OnShown(EventArgs e)
    {
        base.OnShown(e);
        statusLabel.Text = NumberValue > 0 ? NumberValue.ToString().PadLeft(6, '0') : string.Empty;
        calculator = new AreaCalculator2(new DataContext());
        calculator.Completed += OnCalculationCompleted;
        calculator.RunAsync(input, Guid.NewGuid());
    }

    private void OnCalculationCompleted(object sender, ResultEventArgs<ExchangerSpecification, CalculationResult3> e)
    {
        if (InvokeRequired)
        {
            BeginInvoke(new EventHandler<ResultEventArgs<ExchangerSpecification, CalculationResult3>>(OnCalculationCompleted), sender, e);
            return;
        }
        if (e.Error != null)
        {
            ErrorReporter.Report(e.Error, Text);
        }
        else if (!e.Cancelled)
        {
            Result = e.Result;
            Accepted = true;
        }
        Close();
    }

    private void OnCancelClicked(object sender, EventArgs e)
    {
        cancelButton.Enabled = false;
        if (calculator != null)
        {
            calculator.CancelAsync();
        }
    }

    private void InitializeComponent()
    {
        progressBar = new ProgressBar();
        statusLabel = new Label();
        cancelButton = new Button();
        SuspendLayout();
        statusLabel.Location = new Point(11, 9);
        statusLabel.Size = new Size(459, 15);
        progressBar.Location = new Point(11, 28);
        progressBar.Size = new Size(459, 20);
        progressBar.Style = ProgressBarStyle.Marquee;
        cancelButton.Location = new Point(395, 56);
        cancelButton.Size = new Size(75, 23);
        cancelButton.Text = "Cancel";
        cancelButton.Click += OnCancelClicked;
        ClientSize = new Size(482, 88);
        Controls.Add(statusLabel);
        Controls.Add(progressBar);
        Controls.Add(cancelButton);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        Text = "Sizing...";
        ResumeLayout(false);
    }
}
