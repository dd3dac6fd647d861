using Measurements;

/// <summary>
/// One side's answer under the names the results window (ExchangerDataForm) reads through
/// ModelOutput.Run.Streams.
/// </summary>
public partial class AnswerSideModel
{
    /// <summary>
    /// Every property here is a read-only rename of another member of this class. The value always
    /// comes from the member in the getter, whatever the name suggests: FrictionFactor returns Ntu
    /// and HangerLength returns InletPortDiameter.
    /// </summary>
    public Temperature InletTemperature { get { return Inlet; } }
    public Temperature OutletTemperature { get { return Outlet; } }
    public MassFlow MassFlow { get { return MassFlowRate; } }
    public Pressure Pressure { get { return PressureDrop; } }
    public Pressure WallShearStress { get { return ShearStress; } }
    public Viscosity Viscosity { get { return WallViscosity; } }
    public HeatCoefficient HeatCoefficient { get { return FilmCoefficient; } }
    public double Reynolds { get { return ReynoldsNumber; } }
    public double FrictionFactor { get { return Ntu; } }
    public Velocity PeakVelocity { get { return InletNozzleVelocity; } }
    public Velocity Velocity { get { return OutletNozzleVelocity; } }
    public Velocity PortVelocity { get { return OutletPortVelocity; } }
    public Length HangerLength { get { return InletPortDiameter; } }
    public Velocity HangerVelocity { get { return InletPortVelocity; } }
    public Length ChannelLength { get { return OutletPortDiameter; } }
    public int[] ChannelConstants { get { return NoOfChannels; } }
    public int[] Factors { get { return NoOfPasses; } }
}
