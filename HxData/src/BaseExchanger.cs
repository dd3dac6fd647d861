using System.Collections.Generic;
using Common;
using HxData.Model;
using Measurements;

/// <summary>
/// The input of one exchanger calculation: the model's geometry, limits and run options, as the
/// plate calculator (PlateExchangerCalculator), the rating (ExchangerRating) and the solvers
/// (SizingSolver, RunSolver, HeatExchanger.CreateFrom) read and write them.
/// </summary>
public partial class BaseExchanger
{
    public RunType RunType { get; set; }
    public bool IsRemovableCore { get; set; }
    public bool IsSpringLoaded { get; set; }
    public bool IsFixedDesign { get; set; }
    public bool IsModular { get; set; }
    public bool IsSpiral { get; set; }
    public bool IsParallel { get; set; }
    public bool IsHalfPipe { get; set; }
    /// <summary>
    /// A property whose getter and setter use another property is a second name for that storage.
    /// Writing IsArchived changes IsHalfPipe, and the same holds below for IsEnabled, Variant,
    /// ItemCount, Ratio, AreaSlots, Stage, Height, Width and the length arrays.
    /// </summary>
    public bool IsArchived { get { return IsHalfPipe; } set { IsHalfPipe = value; } }
    public bool HasLFrames { get; set; }
    public bool IsEnabled { get { return HasLFrames; } set { HasLFrames = value; } }
    public bool IsBatchRun { get; set; }
    public bool IsDryRun { get; set; }
    public bool IsExtended { get; set; }
    public bool IsLocked { get; set; }
    public bool[] ActiveFlags { get; set; }
    public bool[] IsPortless { get; set; }
    public bool[] HasChannelsSpecified { get; set; }

    public Velocity[] MaxChannelVelocities { get; set; }
    public InOut<Velocity>[] MaxNozzleVelocities { get; set; }
    public InOut<Velocity>[] MaxPortVelocities { get; set; }

    public int MaxPasses { get; set; }
    public Pressure[] MaxPressureDrops { get; set; }
    public int Model { get; set; }
    public int Variant { get { return Model; } set { Model = value; } }
    public FamilyCodes FamilyCode { get; set; }
    public CalcMethods CalcMethod { get; set; }
    public InOut<bool>[] ConnectionFlags { get; set; }
    public int[][] Passes { get; set; }
    public int[][] ChannelsPerPass { get; set; }
    /// <summary>
    /// Read-only, but it returns the ChannelsPerPass array itself, so changing an element through
    /// SideFactors changes ChannelsPerPass.
    /// </summary>
    public int[][] SideFactors { get { return ChannelsPerPass; } }
    public int NoOfParallelUnits { get; set; }
    public int NoOfSerialUnits { get; set; }
    public int NoOfCoils { get; set; }
    public int ItemCount { get { return NoOfCoils; } set { NoOfCoils = value; } }
    public int Level { get; set; }
    public double Oversurface { get; set; }
    public double Ratio { get { return Oversurface; } set { Oversurface = value; } }
    public InOut<Area>[] NozzleAreas { get; set; }
    public InOut<Area>[] AreaSlots { get { return NozzleAreas; } set { NozzleAreas = value; } }
    public InOut<Length>[] NozzleDiameters { get; set; }
    public int MaxPlateCount { get; set; }
    public int Stage { get { return MaxPlateCount; } set { MaxPlateCount = value; } }
    public int MinPlateCount { get; set; }
    /// <summary>
    /// Starts as an empty list, so it is not null unless a caller sets it to null.
    /// </summary>
    public List<int> PlateCounts { get; set; } = new List<int>();
    public Length CornerAngleThickness { get; set; }
    public Length Height { get { return CornerAngleThickness; } set { CornerAngleThickness = value; } }
    public Length CoverPlateThickness { get; set; }
    public Length Width { get { return CoverPlateThickness; } set { CoverPlateThickness = value; } }
    public Length[] ChannelSpacings { get; set; }
    public Length[] SpanLengths { get { return ChannelSpacings; } set { ChannelSpacings = value; } }
    public Length[] LengthStudPitches { get; set; }
    public Length[] MinLengths { get { return LengthStudPitches; } set { LengthStudPitches = value; } }
    public Length[] WidthStudPitches { get; set; }
    public Length[] MaxLengths { get { return WidthStudPitches; } set { WidthStudPitches = value; } }
    public Length CoreDiameter { get; set; }
    public Length DefaultLength { get { return CoreDiameter; } set { CoreDiameter = value; } }
    public Length[] StudDiameter { get; set; }
    public Length[] OffsetLengths { get { return StudDiameter; } set { StudDiameter = value; } }
    public LossFactors[] Elements { get; set; }
    public ShellGeometry Geometry { get; set; }

    /// <summary>
    /// The family the solvers size this unit as.
    /// </summary>
    public FamilyKind GetFamilyKind()
    {
        // Codes not listed here are sized as PureCounterflow.
        switch (FamilyCode)
        {
            case FamilyCodes.SPW:
                return FamilyKind.SPW_Normal;
            case FamilyCodes.HPW:
                // A null IsPortless gives HPW_Normal. A non-null array needs at least two entries,
                // or indexing element 1 throws; either side being portless selects the bypass
                // family.
                return IsPortless != null && (IsPortless[0] || IsPortless[1]) ? FamilyKind.HPW_OversizeBypass : FamilyKind.HPW_Normal;
            case FamilyCodes.SuperMax:
                return FamilyKind.SuperMax;
            case FamilyCodes.Maxchanger:
                return FamilyKind.Maxchanger;
            default:
                return FamilyKind.PureCounterflow;
        }
    }
}
