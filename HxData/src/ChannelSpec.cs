using Measurements;

/// <summary>
/// One side's input for a sizing: InputSnapshot under the names the sizing form, the fluid panel
/// and ExchangerSpecification use (the pass and channel counts under the names of the boxes
/// that give them), with the flags the sizing form adds.
/// </summary>
public class ChannelSpec : InputSnapshot
{
    public ChannelSpec() { }

    /// <summary>
    /// Copies the side into the base. TrueVapor, TrueCondensate, IsSecondMode and the hump flags
    /// live only on this class, so they start false here.
    /// </summary>
    public ChannelSpec(HxRemoting.Input.v2.InputSide side) : base(side) { }

    /// <summary>
    /// Both names read and write the same Fluid, so setting one changes the other.
    /// </summary>
    public Fluids.Fluid DesignFluid { get { return Fluid; } set { Fluid = value; } }
    public Fluids.Fluid FluidInfo { get { return Fluid; } set { Fluid = value; } }

    public Temperature InletTemperature { get { return Inlet; } set { Inlet = value; } }
    public Temperature OutletTemperature { get { return Outlet; } set { Outlet = value; } }
    /// <summary>
    /// Every Inlet name here and InletTemperatureFixed share InletUserSpecified, and every Outlet
    /// name shares OutletUserSpecified. Changing the flag through one name changes it for all of
    /// them.
    /// </summary>
    public bool IsInletTemperatureKnown { get { return InletUserSpecified; } set { InletUserSpecified = value; } }
    public bool IsOutletTemperatureKnown { get { return OutletUserSpecified; } set { OutletUserSpecified = value; } }
    public bool InletTemperatureUserDefined { get { return InletUserSpecified; } set { InletUserSpecified = value; } }
    public bool OutletTemperatureUserDefined { get { return OutletUserSpecified; } set { OutletUserSpecified = value; } }

    public VaporFraction InletVaporFraction { get { return InletVaporQuality; } set { InletVaporQuality = value; } }
    public VaporFraction OutletVaporFraction { get { return OutletVaporQuality; } set { OutletVaporQuality = value; } }
    public bool IsInletVaporFractionKnown { get { return InletVaporQualityUserSpecified; } set { InletVaporQualityUserSpecified = value; } }
    public bool IsOutletVaporFractionKnown { get { return OutletVaporQualityUserSpecified; } set { OutletVaporQualityUserSpecified = value; } }

    public Temperature SideTemperature { get { return PhaseChangeTemperature; } set { PhaseChangeTemperature = value; } }
    public bool IsSideTemperatureKnown { get { return PhaseChangeTemperatureUserSpecified; } set { PhaseChangeTemperatureUserSpecified = value; } }

    public bool IsVolumeFlowKnown { get { return VolumeFlowUserSpecified; } set { VolumeFlowUserSpecified = value; } }
    public bool IsMassFlowKnown { get { return MassFlowUserSpecified; } set { MassFlowUserSpecified = value; } }
    /// <summary>
    /// Read-only views of the same flags that IsVolumeFlowKnown and IsMassFlowKnown set.
    /// </summary>
    public bool HasVolumeFlow { get { return VolumeFlowUserSpecified; } }
    public bool HasMassFlow { get { return MassFlowUserSpecified; } }

    public bool InletTemperatureFixed { get { return InletUserSpecified; } }
    public bool OutletTemperatureFixed { get { return OutletUserSpecified; } }
    public Pressure Pressure { get { return MaxPressureDrop; } }
    public bool IsPressureKnown { get { return OperatingPressureUserDefined; } set { OperatingPressureUserDefined = value; } }
    public Pressure AllowedPressureDrop { get { return MaxPressureDrop; } set { MaxPressureDrop = value; } }

    /// <summary>
    /// Kept only on this class, so code that reads the InputSnapshot base never sees these.
    /// </summary>
    public bool TrueVapor { get; set; }
    public bool TrueCondensate { get; set; }
    public bool IsSecondMode { get; set; }
    public Pressure MechanicalPressure { get { return DesignPressure; } set { DesignPressure = value; } }
    public Temperature MechanicalTemperature { get { return DesignTemperature; } set { DesignTemperature = value; } }
    public Pressure BreachPressure { get { return TestPressure; } set { TestPressure = value; } }
    /// <summary>
    /// These four are stored in the base's split channel and pass counts. Setting one overwrites
    /// that count for every reader of InputSnapshot.
    /// </summary>
    public int TemperatureClassLower { get { return NoOfChannelsSplit1; } set { NoOfChannelsSplit1 = value; } }
    public int CoverType { get { return NoOfChannelsSplit2; } set { NoOfChannelsSplit2 = value; } }
    public int CsaCode { get { return NoOfPassesSplit1; } set { NoOfPassesSplit1 = value; } }
    public int SheetMaterialCode { get { return NoOfPassesSplit2; } set { NoOfPassesSplit2 = value; } }
    // Whether the side's inlet or outlet port may get a hump when the sizing calls for one.
    public bool InletHumpAllowed { get; set; }
    public bool OutletHumpAllowed { get; set; }
}
