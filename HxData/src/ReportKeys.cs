// The row and key enums of the report models (PlatecoilDocument, PlatecoilReport and their blocks):
// each names the rows a report writer adds and reads back by key.

public enum FieldKey
{
    /// <summary>
    /// Members take implicit values from 0 in declaration order, here Company = 0 through Value =
    /// 13. Adding a name in alphabetical place renumbers every later member, which matters wherever
    /// a value is stored or cast to int.
    /// </summary>
    Company,
    Customer,
    Description,
    Footer,
    Label,
    Model,
    Notes,
    Passes,
    Project,
    Reference,
    Subtitle,
    Supplier,
    Title,
    Value,
}

public enum ComponentKey
{
    Frame,
    Heading,
    Remarks,
}

public enum MaterialKey
{
    FluidName,
    FluidNames,
    PropertySource,
    RunType,
}

public enum DetailTable
{
    Density,
    Header,
    Heading,
    LatentHeat,
    SpecificGravity,
    SpecificHeat,
    ThermalConductivity,
    Viscosity,
}

/// <summary>
/// Has no members, so its only value without a cast is the default 0, which ToString renders as
/// "0".
/// </summary>
public enum ProcessKey
{
}

public enum HeaderKey
{
    Connection,
    FlangeType,
    Location,
    Material,
    Rating,
    Size,
    Title,
}

public enum FooterKey
{
    BoltMaterial,
    CeCategory,
    ChannelClosures,
    ChannelGroups,
    Connections,
    Dimensions,
    EngineeringStandard,
    FrameMaterial,
    NozzleMaterial,
    NumberOfPlates,
    Passes,
    PlateMaterial,
    Pressures,
    Reference,
    Remarks,
    Sections,
    SpiralChannelLength,
    SpiralChannels,
    SpiralCore,
    SpiralPlate,
    SpiralShell,
    SpiralTurns,
    Temperatures,
    Title,
    Volumes,
    Weights,
}

public enum RowKind
{
    BasicDataDescription,
    BasicDataHeading,
    BasicDataMass,
    BasicDataPressure,
    BasicDataTemperature,
    BasicDataVolume,
    ContainerVolume,
    DimensionForFill,
    ReportHeading,
    ResultModule,
}

public enum TotalKey
{
}

public enum ColumnKey
{
    /// <summary>
    /// Shares names with MaterialKey but not all numbers: RunType is 2 here and 3 there, so
    /// converting between the two must go by name, not by int cast.
    /// </summary>
    FluidName,
    FluidNames,
    RunType,
    Title,
}

public enum DetailKey
{
    Diameter,
    FlowVelocity,
    FoulingTemperature,
    Header,
    MassFlow,
    Temperatures,
    TubeCount,
    WallTemperature,
}

public enum ChargeKey
{
    Configuration,
    Duration,
    FlowArea,
    FlowRate,
    HeatLoad,
    OverallCoefficient,
    PressureDrop,
    TemperatureDifference,
}

public enum ConnectionKey
{
    Area,
    BatchSize,
    Efficiency,
    FoulingResistance,
    HeatLoad,
    HeatTransferCoefficient,
    LiquidFlow,
    OperatingPressure,
    OverallCoefficient,
    PressureDrop,
    Temperature,
    TemperatureInterval,
    Title,
    VaporFlow,
}

public enum ReportRowKind
{
}

public enum FinishKey
{
    Bolting,
    ChannelClosure,
    ChannelHeight,
    ChannelMaterial,
    CoreDiameter,
    DesignCode,
    DesignPressure,
    DesignTemperature,
    Dimensions,
    FlowArrangement,
    FrameMaterial,
    Gaskets,
    HoldUpVolume,
    Notes,
    NumberOfCoils,
    NumberOfPlates,
    NumberOfUnits,
    OuterDimensions,
    Passes,
    PedCategory,
    PlateExpansion,
    PlateMaterial,
    PlateSize,
    StudPitch,
    Title,
    Weight,
}

public enum CompanyRowKind
{
    Address,
    City,
    CompanyName,
    Date,
    Email,
    Fax,
    Name,
    Phone,
    PostalCode,
    PublishDate,
    State,
    Title,
    Version,
}

/// <summary>
/// The page header's detail slots, in the order HeaderFooterBuilder lays them out (left, right, left,
/// ...); the report writers fill them under these names.
/// </summary>
public enum HeaderField
{
    /// <summary>
    /// Values run 0 to 10 in declaration order, so inserting or moving a member renumbers every
    /// later one.
    /// </summary>
    CompanyName,
    Date,
    UserName,
    Reference,
    ProjectName,
    Quotation,
    Location,
    Revision,
    SlabSize,
    Model,
    LanguageName
}

public enum SectionKind
{
    Address,
    CheckNumber,
    Company,
    Contact,
    Customer,
    Date,
    Description,
    Email,
    Initials,
    Model,
    Passes,
    Project,
    Quantity,
    Reference,
    Rfq,
    Sequence,
}

public enum CompanySection
{
    Address,
    /// <summary>
    /// AddressLine1 has no match in CompanyRowKind and shifts the numbers after it: City is 2 here
    /// and 1 there.
    /// </summary>
    AddressLine1,
    City,
    CompanyName,
    Date,
    Email,
    Fax,
    Name,
    Phone,
    PostalCode,
    ReportDate,
    State,
    Title,
    Version,
    ZipCode,
}

public enum ReportSection2
{
    Area,
    Duty,
    FilmCoefficient,
    FlowValue,
    Fouling,
    Margin,
    OverallCoefficient,
    PressureDrop,
    RequiredCoefficient,
    Temperature,
    TemperatureDifference,
    Title,
    VaporQuality,
}

public enum DetailSection
{
    /// <summary>
    /// LatentHeat is 2 here but 3 in DetailTable, which has an extra Heading member; map between
    /// them by name.
    /// </summary>
    Density,
    Header,
    LatentHeat,
    SpecificGravity,
    SpecificHeat,
    ThermalConductivity,
    Viscosity,
}

public enum Category6
{
    Direct,
    Export,
    Extended,
    International,
    Representative,
    Standard,
}

public enum PricingCategory
{
    /// <summary>
    /// Alternate is 0, so a field of this type left unset reads as Alternate.
    /// </summary>
    Alternate,
    EUR,
    JPY,
    Japanese,
    Option,
    Standard,
    UK,
    US,
}

public enum PageLayoutKind
{
    Both,
    IMPERIAL,
    Pdf,
    Text,
}

public enum ColumnInfo
{
    Area,
    FilmCoefficient,
    Fouling,
    Header,
    HeatLoad,
    MeanTemperatureDifference,
    Oversurface,
    PressureDrop,
    ReynoldsNumber,
    Temperatures,
    UClean,
    URequired,
    VaporFraction,
}

public enum ReportTarget
{
    /// <summary>
    /// Pdf is the only member and equals 0, so a default ReportTarget is Pdf.
    /// </summary>
    Pdf,
}

/// <summary>
/// What a report is written for: the model family (ReportWriter2.GetModelType), the label set of a
/// nozzle (NozzleLabel.Parts) and the sheets and units a report carries, each its own bit.
/// </summary>
[System.Flags]
public enum ReportFlags
{
    /// <summary>
    /// No member is 0, so an empty set prints as "0". Combinations print as a list: Standard |
    /// Imperial is 0x8001 and prints "Standard, Imperial".
    /// </summary>
    Standard = 0x1,
    Extended = 0x2,
    Detailed = 0x4,
    Custom = 0x8,
    Named = 0x10,
    Compact = 0x20,
    SuperMax = 0x40,
    MaxChanger = 0x80,
    UltraMaxChanger = 0x100,
    Wetted = 0x200,
    UltraMax = 0x400,
    Results = 0x800,
    SpiralSheet = 0x1000,
    CalcSheet = 0x2000,
    CustomerSheet = 0x4000,
    /// <summary>
    /// Imperial holds bit 15. A new flag must take an unused bit such as 0x10000, since sharing a
    /// bit makes HasFlag report both names.
    /// </summary>
    Imperial = 0x8000,
}

/// <summary>The sections a PlatecoilDocument holds; BuildReport sets one flag per section chosen.</summary>
[System.Flags]
public enum HeaderBlock
{
    /// <summary>
    /// All four sections together are 15. A value of 0 means none is set and has no name, since no
    /// member is 0.
    /// </summary>
    SchematicReport = 1,
    OutputReport = 2,
    ExceptionReport = 4,
    SchematicDrawing = 8,
}

/// <summary>The sections a PlatecoilReport holds; CreateReport sets one flag per section chosen.</summary>
[System.Flags]
public enum DocumentContext
{
    /// <summary>
    /// Measurements | Pricing is 5; with no member for 0, an empty choice prints as "0".
    /// </summary>
    Measurements = 1,
    TechnicalInfo = 2,
    Pricing = 4,
    Drawings = 8,
}

namespace OutputReportWriter.Data
{
    public enum PricingRow
    {
        Account,
        ColumnHeaders,
        GrandTotal,
        Header,
        HeatExchangerPricing,
        MajorInspection,
        Row1Data,
        TableHeader,
        Title,
    }

    public enum TechnicalInfo
    {
        Area,
        HeatTransferArea,
        ODToolVersion,
        PlateCount,
        Test,
        Title,
        Version,
    }
}

namespace OutputReportWriter.Data.Platecoil
{
    public enum PlatecoilTechnicalInfo
    {
        InletTemperature,
        JobName,
        MassFlowHeader,
        Model,
        OutletTemperature,
        PressureDropHeader,
        Price,
        PriceHeader,
        PrimaryBulkTemperature,
        PrimaryChannelVelocity,
        PrimaryCleanCoefficient,
        PrimaryCoefficientHeader,
        PrimaryFactor,
        PrimaryFilmCoefficient,
        PrimaryInletVelocity,
        PrimaryMargin,
        PrimaryMarginHeader,
        PrimaryMassFlow,
        PrimaryOutletVelocity,
        PrimaryPressureDrop,
        PrimaryPropertiesHeader,
        PrimaryServiceCoefficient,
        PrimaryTemperatureDifference,
        PrimaryVelocityHeader,
        PrimaryViscosity,
        PrimaryVolumeFlow,
        PrimaryWallTemperature,
        SecondaryBulkTemperature,
        SecondaryChannelVelocity,
        SecondaryCleanCoefficient,
        SecondaryCoefficientHeader,
        SecondaryFactor,
        SecondaryFilmCoefficient,
        SecondaryInletVelocity,
        SecondaryMargin,
        SecondaryMarginHeader,
        SecondaryMassFlow,
        SecondaryOutletVelocity,
        SecondaryPressureDrop,
        SecondaryPropertiesHeader,
        SecondaryServiceCoefficient,
        SecondaryTemperatureDifference,
        SecondaryVelocityHeader,
        SecondaryViscosity,
        SecondaryVolumeFlow,
        SecondaryWallTemperature,
        ShellActualCoefficient,
        ShellBulkTemperature,
        ShellChannelVelocity,
        ShellCoefficientHeader,
        ShellDimensionlessNumber,
        ShellFilmCoefficient,
        ShellInletVelocity,
        ShellMassFlow,
        ShellOutletVelocity,
        ShellOverDesign,
        ShellOverDesignHeader,
        ShellPressureDrop,
        ShellPropertiesHeader,
        ShellRequiredCoefficient,
        ShellTemperatureDifference,
        ShellVelocityHeader,
        ShellViscosity,
        ShellVolumeFlow,
        ShellWallTemperature,
        TemperatureHeader,
        TubeActualCoefficient,
        TubeBulkTemperature,
        TubeChannelVelocity,
        TubeCoefficientHeader,
        TubeDimensionlessNumber,
        TubeFilmCoefficient,
        TubeInletVelocity,
        TubeMassFlow,
        TubeOutletVelocity,
        TubeOverDesign,
        TubeOverDesignHeader,
        TubePressureDrop,
        TubePropertiesHeader,
        TubeRequiredCoefficient,
        TubeTemperatureDifference,
        TubeVelocityHeader,
        TubeViscosity,
        TubeVolumeFlow,
        TubeWallTemperature,
        VolumeFlowHeader,
    }

}
