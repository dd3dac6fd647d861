/// <summary>
/// The members of BaseExchanger whose types come with the thermal solver's files.
/// </summary>
public partial class BaseExchanger
{
    internal ChannelModel[][] ChannelModels { get; set; }
    internal ChannelModel[][] Cells { get { return ChannelModels; } set { ChannelModels = value; } }
    internal ShellGeometry CalcConfig { get; set; }
    internal NozzleSet[] PerformanceFactors { get; set; }
}
