using Measurements;

/// <summary>
/// The members of the measurement settings that the thermal sizing reads.
/// </summary>
public partial class MeasurementSettings
{
    /// <summary>
    /// The two counts whose integer quotient, plus one, gives a nozzle's open area in quarter
    /// square inches (ExchangerSizing.CreateNozzleSpec).
    /// </summary>
    public int wtd { get; set; }

    public int wte { get; set; }

    public Length PipeLength { get; set; } = new Length();

    public Length NominalLength { get; set; } = new Length();

    public bool IncludeNozzles { get; set; }

    public bool IsCoil { get; set; }

    public Length JacketLength { get; set; } = new Length();

    // The pipe, header and tube layout the pressure profile (FlowResult) reads.
    public Length NominalDiameter { get; set; } = new Length();

    public int SizeFactor { get; set; }

    public int SectionCount { get; set; }

    public ErrorCode2 NozzleType { get; set; }

    public bool IsCompact { get; set; }

    public bool UsesDirectFlow { get; set; }

    public Length TubeLength { get; set; } = new Length();

    public Length HeaderLength { get; set; } = new Length();

    public Length FirstSegmentLength { get; set; } = new Length();

    public Length SecondSegmentLength { get; set; } = new Length();

    public Length ThirdSegmentLength { get; set; } = new Length();

    public Length FourthSegmentLength { get; set; } = new Length();

    public int Tubes { get; set; }

    public int Passes { get; set; }
}
