/// <summary>
/// The members of ExchangerModel whose types come with the thermal part's files.
/// </summary>
public partial class ExchangerModel
{
    public PerformanceFactorSet wld { get; set; }
    public PerformanceFactorSet PerformanceFactors { get { return wld; } set { wld = value; } }
    public InputSnapshot[] SideInputs { get; set; }
    public InputSnapshot[] wkm { get { return SideInputs; } set { SideInputs = value; } }
    public InputSnapshot[] Paths { get { return SideInputs; } }
}
