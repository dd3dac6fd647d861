using HxData.Model;
using Measurements;

/// <summary>
/// The sizing request of a run, under the names the calculators read it: the design conditions,
/// the allowances, the standard, the sides and the spiral's channel closures.
/// </summary>
public partial class ExchangerModel
{
    public Length CorrosionAllowance { get; set; }
    public Pressure DesignPressure { get; set; }
    public Temperature DesignTemperature { get; set; }
    public EngineeringStandard EngineeringStandard { get; set; }
    public Length UndermilledTolerance { get; set; }
    public int UnitCount { get; set; }
    public HxMiddleLayer.Spiral.ChannelClosure[] ChannelClosures { get; set; }
    public Temperature MaxSideTemperature { get; set; }
    public bool woy { get; set; }
    public bool woz { get; set; }
}
