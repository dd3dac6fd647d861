/// <summary>The designer constructor that OutputReportForm(ExchangerDataForm) chains to.</summary>
public partial class OutputReportForm
{
    public OutputReportForm()
    {
        InitializeComponent();
    }
}
