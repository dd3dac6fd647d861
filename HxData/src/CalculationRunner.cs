using System;
using System.Linq;

/// <summary>
/// One thermal run on a prepared request: the platecoil sizing searches the plate count from the
/// count the request carries, as SystemSizer does.
/// As an object it is the platecoil form's (ConversionForm) calculation: its request goes to
/// PlatecoilSizer under the other platecoil form's names, and the coils found come back as results.
/// </summary>
internal partial class CalculationRunner : CalculationBase<CalculationInput, CalculationResult2>
{
    protected override CalculationResult2 DoWork(CalculationInput input)
    {
        PlatecoilBatch batch = new PlatecoilSizer().Calculate(ToSizerInput(input));
        CalculationResult2 output = new CalculationResult2();
        foreach (PlatecoilCosting coil in batch.Platecoils)
        {
            output.Results.Add(new CalculationResult
            {
                PlateMatlCode = coil.PlateMatlCode,
                GaugeThickness = coil.Thickness,
                CoilLength = coil.Height,
                CoilWidth = coil.Width,
                PlateCount = coil.PlatecoilCount,
                TotalArea = coil.Area,
                Price = coil.Platecoil,
                SurfaceArea = coil.SurfaceArea,
                TankVolume = coil.Volume,
                PlateVolume = coil.PlateVolume,
                PlateMass = coil.PlateMass,
                TotalMass = coil.TotalMass,
                ShellSide = ToSizingResult(coil.PrimaryDimensions),
                TubeSide = ToSizingResult(coil.SecondaryDimensions),
                Style = input.Geometry
            });
        }
        // In the heat-up-and-maintain mode a side that passed beside one that failed leaves no limit.
        foreach (LimitCondition failure in batch.Specifications.Where(limit => limit != null))
        {
            output.Failures.Add(new Exception(failure.Description));
        }
        return output;
    }

    /// <summary>
    /// The two forms fill their requests box for box in the same order; the style list and the
    /// sides choice map by position onto the other form's nozzle list and duties.
    /// </summary>
    private static ExchangerInputs ToSizerInput(CalculationInput a)
    {
        return new ExchangerInputs
        {
            IsFoulingEnabled = a.ExportResults,
            Duration = a.Time,
            Diameter = a.FourthLength,
            TubeCount = a.Count,
            IsFinned = a.Agitated,
            IsBaffled = a.ColdBelowHot,
            IsLocked = a.Immersion,
            IsHorizontal = a.OptionEnabled,
            TubeFluid = a.ColdFluid,
            ShellFluid = a.HotFluid,
            NozzleConfiguration = AreaCalculator.ToShape(a.Mode),
            HeatDuty = a.HeatUnit,
            FlowVelocity = a.Velocity,
            WallTemperature = a.Temperature,
            TubeWallThickness = a.CylinderLength,
            BaffleSpacing = a.ConeHeight,
            ShellThickness = a.Diameter,
            ClearanceLength = a.WallThickness,
            ShellInletTemperature = a.HotTemperature,
            ShellOutletTemperature = a.InletTemperature,
            TubeInletTemperature = a.TargetTemperature,
            TubeOutletTemperature = a.ColdTemperature,
            IsInsulated = a.AltHeat,
            HeatLoad = a.SecondHeatUnit,
            FluidData = a.Sides == CoilSides.Single ? FluidData.Standard : a.Sides == CoilSides.Double ? FluidData.Insulated : FluidData.InsulatedDefault,
            FoulingTemperature = a.AltTemperature,
            IsCleanable = a.UseMassFlow,
            ShellVolume = a.Volume,
            IsSingleCoil = a.IsSpecialGeometry,
            ShellLength = a.Clearance,
            DesignPressure = a.Pressure,
            DesignTemperature = a.DefaultTemperature,
            ThermalResults = HeatExchangerGeometry.CreateNozzles()[a.Geometry.Position - (int)EntryKind.First],
            PlatecoilMatlCode = a.PlatecoilMatlCode,
            TubeLengths = a.Thicknesses,
            IsDoublePipe = a.IsRefreshPending,
            ProductionLocation = a.ProductionLocation,
            Description = a.Certification,
            PassCount = a.RunNumber,
            FinHeight = a.CapHeight,
            ShellNozzles = a.PlateLengths,
            TubeNozzles = a.PlateWidths,
            FoulingResistance = a.Resistance,
            TubePitch = a.ReferenceLength,
            IsValid = a.IsPreview,
            MassFlowRate = a.MassFlow
        };
    }

    internal static ProcessStream Calculate(ExchangerSpecification input)
    {
        return ToProcessStream(AreaSizing.SolveArea(ToRunSettings(input), Math.Max(input.Count, 1), 1));
    }
}
