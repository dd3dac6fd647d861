/// <summary>
/// The coil's streams handed back under the platecoil form's names, for the platecoil report's
/// technical rows: the sizer's heat-up (primary) stream is the tank (shell) side, its maintaining
/// (secondary) stream the platecoil (tube) side, as the report's twin in ReportBuilder reads them.
/// </summary>
internal partial class CalculationRunner
{
    /// <summary>The inverse of ToProcessStream; a stream the sizer did not size stays null.</summary>
    private static SizingResult ToSizingResult(ProcessStream stream)
    {
        if (stream == null)
        {
            return null;
        }
        return new SizingResult
        {
            TargetVelocity = stream.MaxVelocity,
            FluidVelocity = stream.InletVelocity,
            RequiredMassFlow = stream.MassFlowRate,
            MinVelocity = stream.MeanVelocity,
            HeatLoad = stream.HeatLoad,
            HeatDuty = stream.InletHeat,
            HeatAllowance = stream.OutletHeat,
            MaxVelocity = stream.OutletVelocity,
            MaximumArea = stream.ContactArea,
            RequiredArea = stream.FlowArea,
            HeatCoefficients = stream.CoefficientSeries,
            Ratios = stream.Fractions,
            Temperatures = stream.WallTemperatures,
            ReferenceTemperatures = stream.BulkTemperatures,
            Viscosities = stream.Viscosities,
            InnerCoefficient = stream.FilmCoefficient,
            OuterCoefficient = stream.OverallCoefficient,
            InletPressure = stream.OperatingPressure,
            TemperatureRise = stream.TemperatureDelta,
            UnitCount = stream.Sequence,
            PipeLength = stream.TubeLength,
            NominalLength = stream.ShellLength,
            VolumeFlowRate = stream.VolumeFlowRate,
            TotalVolume = stream.HoldupVolume,
            CoreArea = stream.SurfaceArea
        };
    }
}
