/*
 * Carries the computed results for one side of the exchanger and converts them to and from the
 * engine's EngineAnswerSide. Values arrive through the field-wise constructor, which clones every
 * argument, or through the EngineAnswerSide constructor, which stores the engine's values as they
 * are; ToEngineAnswerSide maps them back. The hump flags, VaporLoads and Approaches are set by
 * neither constructor and are not passed back by ToEngineAnswerSide, so they exist only on this
 * model. Derived properties add up the first two entries of the pass and channel arrays and pick
 * the higher end temperature.
 */
using Measurements;
using HxRemoting.Output.v2;

public partial class AnswerSideModel
{

    /// <summary>
    /// Leaves every property at its default, so NoOfPasses and NoOfChannels are null. TotalPasses
    /// and TotalChannels throw until those arrays are set.
    /// </summary>
    public AnswerSideModel()
    {
    }
    /// <summary>
    /// Every reference argument is cloned so the model holds its own instances, while Ntu,
    /// ReynoldsNumber and the two double-port flags are plain values and are simply assigned. A
    /// null array argument throws NullReferenceException partway through, leaving the object
    /// incomplete.
    /// </summary>
    public AnswerSideModel(Temperature Inlet, Temperature Outlet, VaporFraction InletVaporQuality, VaporFraction OutletVaporQuality, MassFlow MassFlowRate, VolumeFlow VolumeFlow,
        Viscosity WallViscosity, HeatCoefficient FilmCoefficient, double Ntu, double ReynoldsNumber,
        Pressure PressureDrop, Pressure ShearStress, Pressure ChannelPressureDrop, Velocity ChannelVelocity, Pressure NozzlePressureDrop,
        Velocity InletNozzleVelocity, Velocity OutletNozzleVelocity, Length InletPortDiameter, Length OutletPortDiameter, Pressure PortPressureDrop, Velocity InletPortVelocity,
        Velocity OutletPortVelocity, string[] ChannelName, int[] NoOfChannels, int[] NoOfPasses, double[] Phi, bool HasDoubleInlet, bool HasDoubleOutlet, Volume Volume)
    {
        #region Properties
        this.Inlet = Inlet.Clone();
        this.InletVaporQuality = InletVaporQuality.Clone();
        // Array.Clone makes a new array with the same elements. With double, int and string
        // elements, later changes to the caller's array do not reach this model.
        this.Phi = (double[])Phi.Clone();
        this.ChannelVelocity = ChannelVelocity.Clone();
        this.MassFlowRate = MassFlowRate.Clone();
        this.InletPortVelocity = InletPortVelocity.Clone();
        this.FilmCoefficient = FilmCoefficient.Clone();
        this.ChannelName = (string[])ChannelName.Clone();
        this.Ntu = Ntu;
        this.InletNozzleVelocity = InletNozzleVelocity.Clone();
        this.OutletNozzleVelocity = OutletNozzleVelocity.Clone();
        this.OutletPortVelocity = OutletPortVelocity.Clone();
        this.HasDoubleOutlet = HasDoubleOutlet;
        this.ChannelPressureDrop = ChannelPressureDrop.Clone();
        this.PortPressureDrop = PortPressureDrop.Clone();
        this.Outlet = Outlet.Clone();
        this.PressureDrop = PressureDrop.Clone();
        this.Volume = Volume.Clone();
        this.NozzlePressureDrop = NozzlePressureDrop.Clone();
        this.InletPortDiameter = InletPortDiameter.Clone();
        this.OutletVaporQuality = OutletVaporQuality.Clone();
        this.OutletPortDiameter = OutletPortDiameter.Clone();
        this.ReynoldsNumber = ReynoldsNumber;
        this.NoOfChannels = (int[])NoOfChannels.Clone();
        this.NoOfPasses = (int[])NoOfPasses.Clone();
        this.ShearStress = ShearStress.Clone();
        this.HasDoubleInlet = HasDoubleInlet;
        this.WallViscosity = WallViscosity.Clone();
        this.VolumeFlow = VolumeFlow.Clone();
        #endregion
    }

    /// <summary>
    /// No Clone is called here, unlike the field-wise constructor. Each value Eas returns is stored
    /// as is, so arrays and measurement objects may be shared with Eas.
    /// </summary>
    public AnswerSideModel(EngineAnswerSide Eas)
    {
        #region Properties
        ChannelName = Eas.ChannelName;
        OutletNozzleVelocity = Eas.OutletNozzleVelocity;
        Outlet = Eas.Outlet;
        InletVaporQuality = Eas.InletVaporQuality;
        OutletPortDiameter = Eas.OutletPortDiameter;
        InletNozzleVelocity = Eas.InletNozzleVelocity;
        Phi = Eas.Phi;
        VolumeFlow = Eas.VolumeFlow;
        NozzlePressureDrop = Eas.NozzlePressureDrop;
        NoOfChannels = Eas.NoOfChannels;
        PortPressureDrop = Eas.PortPressureDrop;
        ShearStress = Eas.ShearStress;
        ChannelPressureDrop = Eas.ChannelPressureDrop;
        WallViscosity = Eas.WallViscosity;
        Inlet = Eas.Inlet;
        ChannelVelocity = Eas.ChannelVelocity;
        Ntu = Eas.Ntu;
        OutletPortVelocity = Eas.OutletPortVelocity;
        InletPortVelocity = Eas.InletPortVelocity;
        ReynoldsNumber = Eas.ReynoldsNumber;
        HasDoubleInlet = Eas.HasDoubleInlet;
        HasDoubleOutlet = Eas.HasDoubleOutlet;
        PressureDrop = Eas.PressureDrop;
        InletPortDiameter = Eas.InletPortDiameter;
        FilmCoefficient = Eas.FilmCoefficient;
        OutletVaporQuality = Eas.OutletVaporQuality;
        NoOfPasses = Eas.NoOfPasses;
        MassFlowRate = Eas.MassFlowRate;
        Volume = Eas.Volume;
        #endregion
    }

    public Pressure ChannelPressureDrop { get; set; }
    public Velocity ChannelVelocity { get; set; }
    public HeatCoefficient FilmCoefficient { get; set; }
    public Temperature Inlet { get; set; }
    public VaporFraction InletVaporQuality { get; set; }
    public MassFlow MassFlowRate { get; set; }
    public Pressure NozzlePressureDrop { get; set; }
    public Velocity InletNozzleVelocity { get; set; }
    public Velocity OutletNozzleVelocity { get; set; }
    public double Ntu { get; set; }
    public Temperature Outlet { get; set; }
    public VaporFraction OutletVaporQuality { get; set; }
    public Length InletPortDiameter { get; set; }
    public Length OutletPortDiameter { get; set; }
    public Pressure PortPressureDrop { get; set; }
    public Velocity InletPortVelocity { get; set; }
    public Velocity OutletPortVelocity { get; set; }
    public Pressure PressureDrop { get; set; }
    public double ReynoldsNumber { get; set; }
    public Pressure ShearStress { get; set; }
    public VolumeFlow VolumeFlow { get; set; }
    public Viscosity WallViscosity { get; set; }
    public int[] NoOfChannels { get; set; }
    public int[] NoOfPasses { get; set; }
    public string[] ChannelName { get; set; }
    public double[] Phi { get; set; }
    public bool HasDoubleInlet { get; set; }
    public bool HasDoubleOutlet { get; set; }
    public Volume Volume { get; set; }
    /// <summary>
    /// Whether the inlet or outlet port needs a hump (a raised port), as the size check reads it
    /// for the channels that allow one.
    /// </summary>
    public bool InletHumpNeeded { get; set; }
    public bool OutletHumpNeeded { get; set; }
    /// <summary>
    /// The vapour load (mass vapour fraction) and the temperature approach (K) at each point along
    /// the side, first point first: the plate calculator gives the side's inlet and outlet.
    /// </summary>
    public double[] VaporLoads { get; set; }
    public double[] Approaches { get; set; }

    // The pass groups and channel names as the Maxchanger name reads them (PlateCounts, Descriptions).
    public int[] PlateCounts { get { return NoOfPasses; } }
    /// <summary>
    /// Both properties return the underlying arrays themselves. Writing an element through
    /// PlateCounts or Descriptions therefore changes NoOfPasses or ChannelName.
    /// </summary>
    public string[] Descriptions { get { return ChannelName; } }

    /// <summary>
    /// Adds only the first two pass entries. For example, NoOfPasses {2, 1} gives 3; a third
    /// element would be ignored, and an array with fewer than two elements throws
    /// IndexOutOfRangeException.
    /// </summary>
    public int TotalPasses
    {
        get { return NoOfPasses[0] + NoOfPasses[1]; }
    }
    /// <summary>
    /// Follows the same two-entry rule for channels. For example, NoOfChannels {10, 9} gives 19.
    /// </summary>
    public int TotalChannels
    {
        get { return NoOfChannels[0] + NoOfChannels[1]; }
    }

    /// <summary>
    /// The higher of the inlet and outlet temperatures, in the database unit the settings hold
    /// their limits in.
    /// </summary>
    public double MaxTemperature
    {
        // Both ends are converted to the same database unit before comparing, so inputs held in
        // different units still compare correctly. For an inlet of 80 and an outlet of 35 in that
        // unit it returns 80, and on a side that heats up it returns the outlet instead.
        get { return System.Math.Max(Inlet.Convert(Temperature.GetDatabaseUOM()), Outlet.Convert(Temperature.GetDatabaseUOM())); }
    }

    /// <summary>
    /// Mirrors the EngineAnswerSide constructor field for field and does no cloning, so a round
    /// trip through both keeps every field the constructor reads. The hump flags, VaporLoads,
    /// Approaches and the derived totals are not sent.
    /// </summary>
    public EngineAnswerSide ToEngineAnswerSide()
    {
        EngineAnswerSide output = new EngineAnswerSide();
        output.ChannelName = ChannelName;
        output.Outlet = Outlet;
        output.InletVaporQuality = InletVaporQuality;
        output.OutletPortDiameter = OutletPortDiameter;
        output.Phi = Phi;
        output.VolumeFlow = VolumeFlow;
        output.NozzlePressureDrop = NozzlePressureDrop;
        output.NoOfChannels = NoOfChannels;
        output.PortPressureDrop = PortPressureDrop;
        output.ShearStress = ShearStress;
        output.ChannelPressureDrop = ChannelPressureDrop;
        output.WallViscosity = WallViscosity;
        output.Inlet = Inlet;
        output.ChannelVelocity = ChannelVelocity;
        output.Ntu = Ntu;
        output.InletPortVelocity = InletPortVelocity;
        output.ReynoldsNumber = ReynoldsNumber;
        output.HasDoubleInlet = HasDoubleInlet;
        output.HasDoubleOutlet = HasDoubleOutlet;
        output.PressureDrop = PressureDrop;
        output.InletPortDiameter = InletPortDiameter;
        output.FilmCoefficient = FilmCoefficient;
        output.OutletVaporQuality = OutletVaporQuality;
        output.NoOfPasses = NoOfPasses;
        output.MassFlowRate = MassFlowRate;
        output.Volume = Volume;
        output.InletNozzleVelocity = InletNozzleVelocity;
        output.OutletNozzleVelocity = OutletNozzleVelocity;
        output.OutletPortVelocity = OutletPortVelocity;
        return output;
    }
}
