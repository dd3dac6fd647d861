/// <summary>
/// The input of each side of the run.
/// </summary>
public partial class ExchangerModel
{
    public InputSnapshot[] SideInputs { get; set; }
}
