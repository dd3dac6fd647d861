/// <summary>
/// The members of ExchangerModel whose types come with the thermal part's files.
/// </summary>
public partial class ExchangerModel
{
    public InputSnapshot[] SideInputs { get; set; }
}
