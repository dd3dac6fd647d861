/// <summary>The designer constructor that ReportOptionsForm(input, result, document) chains to.</summary>
public partial class ReportOptionsForm
{
    public ReportOptionsForm()
    {
        InitializeComponent();
    }
}
