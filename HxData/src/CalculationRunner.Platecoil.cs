/// <summary>
/// The platecoil sizer's request and answer are the thermal sizing's settings and result under
/// other names: ExchangerStreams is HeatExchangerSection member for member (but the coil velocity
/// the sizer works out, its ShellVelocity, is the stage's tube velocity, and its design velocity
/// the shell velocity), HeatExchangerGeometry
/// the measurement settings, Material the same Tank, ProcessStream the SizingResult (its limit
/// the advisory). The plate's width (BaffleSpacing) is the settings' nominal size, the catalogue
/// width the price looks up; its length the tube length of the pressure path; the pass path
/// (Height) the jacket length; the econocoil flag (IsFinned) the compact and detailed layouts
/// whose counts the sizer takes for econocoils; immersion the double-sided (embossed) channel
/// table. The platecoil run is the program's own area search (AreaSizing.SolveArea, from
/// the plate count the request carries, at least one) and comes back under the sizer's names.
/// </summary>
internal partial class CalculationRunner
{
    private static RunSettings ToRunSettings(ExchangerSpecification input)
    {
        ExchangerStreams header = input.Header;
        HeatExchangerSection stage = new HeatExchangerSection
        {
            Duty = header.Duty,
            HasPhaseChange = header.HasPhaseChange,
            HotDuty = header.HotDuty,
            ColdDuty = header.ColdDuty,
            StreamMassFlows = header.StreamMassFlows,
            FlowReversed = header.FlowReversed,
            SideSwapped = header.SideSwapped,
            Arrangement = header.Arrangement,
            Fluids = header.Fluids,
            TemperatureStates = header.TemperatureStates,
            FlagStates = header.FlagStates,
            VaporQualities = header.VaporQualities,
            FlagOverrides = header.FlagOverrides,
            FlowDirection = header.FlowDirection,
            Resistances = header.Resistances,
            TemperatureSegments = header.TemperatureSegments,
            VaporSegments = header.VaporSegments,
            TubeVelocity = header.ShellVelocity,
            ExchangeDuty = header.HeatDuty,
            ShellDuty = header.ReferenceHeatDuty,
            IsFixedTubes = header.IsVaporized,
            IsCleanable = header.IsCondensing,
            IsInsulated = header.IsHorizontal,
            IsBaffled = header.IsSubcooled,
            ApproachTemperature = header.ReferenceTemperature,
            TubeLength = header.FlowLength,
            TubeCount = header.PassCount,
            OperatingPressure = header.OperatingPressure,
            ShellVelocity = header.FlowVelocity,
            FoulingResistance = header.FoulingResistance,
            OperatingTime = header.OperatingTime,
            IsDoubleSided = header.IsHorizontal
        };
        HeatExchangerGeometry geometry = input.Geometry;
        MeasurementSettings measurement = new MeasurementSettings
        {
            InletArea = geometry.FlowArea,
            OutletArea = geometry.TubeSideArea,
            NozzleType = geometry.NozzleType,
            Tubes = geometry.Tubes,
            Passes = geometry.Passes,
            PipeLength = geometry.TubeLength,
            NominalLength = geometry.BaffleSpacing,
            Width = geometry.Width,
            Height = geometry.Height,
            Thickness = geometry.Thickness,
            Clearance = geometry.Clearance,
            Pitch = geometry.Pitch,
            Resistance = geometry.FoulingResistance,
            TubeLength = geometry.TubeLength,
            JacketLength = geometry.Height,
            NominalDiameter = geometry.BaffleSpacing,
            IsCompact = geometry.IsFinned,
            IncludeNozzles = geometry.IsFinned
        };
        return new RunSettings
        {
            Stage = stage,
            Measurement = measurement,
            Output = input.Material,
            ProductionLocation = input.ProductionLocation,
            Sequence = input.Count,
            RunMode = input.Mode
        };
    }

    private static ProcessStream ToProcessStream(SizingResult result)
    {
        return new ProcessStream
        {
            MaxVelocity = result.TargetVelocity,
            InletVelocity = result.FluidVelocity,
            MassFlowRate = result.RequiredMassFlow,
            MeanVelocity = result.MinVelocity,
            HeatLoad = result.HeatLoad,
            InletHeat = result.HeatDuty,
            OutletHeat = result.HeatAllowance,
            OutletVelocity = result.MaxVelocity,
            ContactArea = result.MaximumArea,
            FlowArea = result.RequiredArea,
            CoefficientSeries = result.HeatCoefficients,
            Fractions = result.Ratios,
            WallTemperatures = result.Temperatures,
            BulkTemperatures = result.ReferenceTemperatures,
            Viscosities = result.Viscosities,
            FilmCoefficient = result.InnerCoefficient,
            OverallCoefficient = result.OuterCoefficient,
            OperatingPressure = result.InletPressure,
            TemperatureDelta = result.TemperatureRise,
            Sequence = result.UnitCount,
            TubeLength = result.PipeLength,
            ShellLength = result.NominalLength,
            HoldupVolume = result.TotalVolume,
            SurfaceArea = result.CoreArea,
            IsSaturated = result.IsFeasible,
            ActiveLimit = result.Notice == null ? null : result.Notice.ToLimit()
        };
    }
}
