/// <summary>
/// The amount of a pricing under the short name the report options (OutputReportForm) read.
/// </summary>
public partial class Pricing2
{
    public Money vqa { get { return Amount; } }
}
