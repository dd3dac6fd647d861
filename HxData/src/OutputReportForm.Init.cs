/// <summary>The designer constructor that OutputReportForm(ExchangerDataForm) chains to.</summary>
public partial class OutputReportForm
{
    public OutputReportForm()
    {
        InitializeComponent();
        // The sink of the document boxes' state, as ReportOptionsForm's layout creates it.
        reportSink = new ObservableComponent(components);
    }
}
