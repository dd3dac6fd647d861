/*
 * Turns a plate or spiral heat-exchanger specification into a rated result. Calculate builds a
 * BaseExchanger (geometry, limits, flags) and a HeatExchangerModel (streams, temperatures, duties)
 * from the constructor inputs, hands both to RunSolver, and maps the solver output and its node
 * tree into an ExchangerCase. The first constructor carries a channel combination and plate
 * constant for plate units, and the non-spiral paths of BuildDependencies, ComputeMinPlateCounts
 * and BuildCase read them. The second carries spiral plate width, stud pitches and channel
 * spacings instead. The result is cached, so an instance computes at most one non-null answer.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class PlateExchangerCalculator {
    public const double HalfFactor = 0.5;

    /// <summary>
    /// Cached answer of Calculate; stays null until a solver run returns output, so a null run is
    /// retried on the next call.
    /// </summary>
    private ExchangerCase _result;

    /// <summary>
    /// Runs Bootstrapper.Initialize once per application domain, before the first instance or
    /// static member of this type is used.
    /// </summary>
    static PlateExchangerCalculator() {
        Bootstrapper.Initialize();
    }

    /// <summary>
    /// Plate-unit setup: besides the shared inputs it stores the channel combination and the plate
    /// constant read from the model combination, which the non-spiral branches and Description
    /// depend on.
    /// </summary>
    public PlateExchangerCalculator(DataContext context, ExchangerSpecification input, CalculationCase inputModel, HxData.Model.ModelControl modelControl, HxData.Model.ChannelComb channelComb, Common.InOut<HxData.Model.ScheduleNominalSize>[] nominalSizes, HxData.Model.MetalMatlCode plateMatlCode, HxData.Model.PlateThickness plateThickness, int maxNoOfPlates, HxData.Model.GasketMatlCode[] gasketMatlCode) {
        CalcContext = context;
        InputData = input;
        InputModelProperty = inputModel;
        ModelComb = inputModel.ModelComb;
        ChannelComb = channelComb;
        NozzleSizes = nominalSizes;
        // PlateConstant is fetched here from the model combination; the second constructor never
        // sets it, so it remains null for spiral setups.
        PlateConstant = inputModel.ModelComb.GetPlateConstant(null);
        ModelControl = modelControl;
        PlateMatlCode = plateMatlCode;
        PlateThickness = plateThickness;
        MaxPlateCount = maxNoOfPlates;
        GasketMatlCode = gasketMatlCode;
        // A fresh segment per instance; Calculate passes it to the solver as its segment argument
        // and Description formats it.
        CalcOptions = new ExchangerSegment();
    }

    /// <summary>
    /// Spiral setup: takes the spiral plate width, the stud pitches along width and length and the
    /// channel spacings (two entries each, one per side as BuildCase indexes them), and leaves
    /// ChannelComb and PlateConstant unset.
    /// </summary>
    public PlateExchangerCalculator(DataContext context, ExchangerSpecification input, CalculationCase inputModel, HxData.Model.ModelControl modelControl, Common.InOut<HxData.Model.ScheduleNominalSize>[] nominalSizes, HxData.Model.MetalMatlCode plateMatlCode, HxData.Model.PlateThickness plateThickness, int maxNoOfPlates, HxData.Model.GasketMatlCode[] gasketMatlCode, Measurements.Length SpiralPlateWidth, Measurements.Length[] widthStudPitch, Measurements.Length[] lengthStudPitch, Measurements.Length[] ChannelSpacing) {
        CalcContext = context;
        InputData = input;
        InputModelProperty = inputModel;
        ModelComb = inputModel.ModelComb;
        NozzleSizes = nominalSizes;
        ModelControl = modelControl;
        PlateMatlCode = plateMatlCode;
        PlateThickness = plateThickness;
        MaxPlateCount = maxNoOfPlates;
        GasketMatlCode = gasketMatlCode;
        SpiralWidth = SpiralPlateWidth;
        WidthStudPitches = widthStudPitch;
        LengthStudPitches = lengthStudPitch;
        ChannelSpacings = ChannelSpacing;
        CalcOptions = new ExchangerSegment();
    }

    /// <summary>
    /// Localized summary built from the nominal model, channel combination, both sides' inlet
    /// nozzle nominal sizes and the calculation options; it reads ChannelComb, so it needs the
    /// first constructor.
    /// </summary>
    private string Description {
        get {
            return string.Format(StringTable.GetText2(89701), ModelComb.nominalModel, ChannelComb.ChnlCombination.chnlCombination, NozzleSizes[0].Inlet.NominalSize.nominalSize, NozzleSizes[1].Inlet.NominalSize.nominalSize, CalcOptions);
        }
    }

    internal DataContext CalcContext { get; private set; }

    internal ExchangerSpecification InputData { get; private set; }

    internal HxData.Model.ModelComb ModelComb { get; private set; }

    internal HxData.Model.ChannelComb ChannelComb { get; private set; }

    internal Common.InOut<HxData.Model.ScheduleNominalSize>[] NozzleSizes { get; private set; }

    internal HxData.Model.PlateConstant PlateConstant { get; private set; }

    internal HxData.Model.ModelControl ModelControl { get; private set; }

    internal HxData.Model.MetalMatlCode PlateMatlCode { get; private set; }

    internal HxData.Model.PlateThickness PlateThickness { get; private set; }

    internal int MaxPlateCount { get; private set; }

    internal CalculationCase InputModelProperty { get; private set; }

    internal HxData.Model.GasketMatlCode[] GasketMatlCode { get; private set; }

    /// <summary>
    /// Set only by BuildDependencies for the Maxchanger family; null otherwise.
    /// </summary>
    internal HxData.Model.MxCornerAngle CornerAngle { get; private set; }

    /// <summary>
    /// Like CornerAngle, looked up only for the Maxchanger family.
    /// </summary>
    internal HxData.Model.MxCoverPlate CoverPlate { get; private set; }

    internal ExchangerSegment CalcOptions { get; private set; }

    internal Measurements.Length SpiralWidth { get; private set; }

    internal Measurements.Length[] WidthStudPitches { get; private set; }

    internal Measurements.Length[] LengthStudPitches { get; private set; }

    internal Measurements.Length[] ChannelSpacings { get; private set; }

    /// <summary>
    /// Returns the cached case when present; otherwise builds the exchanger and model, adjusts the
    /// calculation method and runs the solver, with isCancelled polled by the solver and checked
    /// again afterwards.
    /// </summary>
    public ExchangerCase Calculate(Func<bool> isCancelled) {
        if (_result == null) {
            DependencyHolder dependencies = BuildDependencies();
            BaseExchanger exchanger = dependencies.FirstDependencyValue;
            // When both sides have channels given and their first-split channel counts differ (for
            // example 10 against 12), the method is forced to Normal, overriding what
            // BuildDependencies chose; this must happen after HasChannelsSpecified is filled in.
            if (exchanger.HasChannelsSpecified[0] && exchanger.HasChannelsSpecified[1] && exchanger.ChannelsPerPass[0][0] != exchanger.ChannelsPerPass[1][0]) {
                exchanger.CalcMethod = HxData.Model.CalcMethods.Normal;
            }
            // Only a non-null case sticks in the cache; exceptions from RunCalculation leave
            // _result null.
            _result = RunCalculation(dependencies, isCancelled, CalcOptions);
        }
        return _result;
    }

    /// <summary>
    /// Assembles the solver inputs in dependency order: per-side velocity limits first, then
    /// exchanger flags and counts, family-specific parts, performance factors, geometry, the stream
    /// model, and finally the spiral connection rewrite that needs both the exchanger flags and the
    /// model's hot side.
    /// </summary>
    private DependencyHolder BuildDependencies() {
        Measurements.Velocity[] maxChannelVelocities = new Measurements.Velocity[2];
        Measurements.Velocity[] maxNozzleVelocities = new Measurements.Velocity[2];
        Measurements.Velocity[] maxPortVelocities = new Measurements.Velocity[2];
        // Index 0 and 1 are the two exchanger sides throughout this class.
        for (int side = 0; side < 2; side++) {
            // Gas is tested first, so a gas side takes the gas limits even when it is also marked
            // two-phase.
            if (InputData.Sides[side].Fluid.IsGas) {
                maxChannelVelocities[side] = InputData.MaxChannelVelocityGas;
                maxNozzleVelocities[side] = InputData.MaxNozzleVelocityGas;
                maxPortVelocities[side] = InputData.MaxPortVelocityGas;
            } else if (InputData.Sides[side].IsTwoPhase) {
                // Two-phase liquid sides ignore the input limits and use a fixed 150 m/s for
                // family codes below 30 and 120 m/s otherwise, for channel, nozzle and port alike.
                if (ModelComb.Model.FamilyCode.code < 30) {
                    maxChannelVelocities[side] = new Measurements.Velocity(Measurements.VelocityType.MeterPerSec, 150d);
                    maxNozzleVelocities[side] = new Measurements.Velocity(Measurements.VelocityType.MeterPerSec, 150d);
                    maxPortVelocities[side] = new Measurements.Velocity(Measurements.VelocityType.MeterPerSec, 150d);
                } else {
                    maxChannelVelocities[side] = new Measurements.Velocity(Measurements.VelocityType.MeterPerSec, 120d);
                    maxNozzleVelocities[side] = new Measurements.Velocity(Measurements.VelocityType.MeterPerSec, 120d);
                    maxPortVelocities[side] = new Measurements.Velocity(Measurements.VelocityType.MeterPerSec, 120d);
                }
            } else {
                maxChannelVelocities[side] = InputData.MaxChannelVelocityLiquid;
                maxNozzleVelocities[side] = InputData.MaxNozzleVelocityLiquid;
                maxPortVelocities[side] = InputData.MaxPortVelocityLiquid;
            }
        }

        BaseExchanger exchanger = new BaseExchanger();
        exchanger.RunType = InputData.RunType;
        exchanger.IsRemovableCore = InputData.IsRemovableCore;
        exchanger.IsSpringLoaded = InputData.IsSpringLoaded;
        exchanger.IsFixedDesign = false;
        // Nozzle and port limits use the same value for inlet and outlet of a side.
        exchanger.MaxChannelVelocities = new Measurements.Velocity[] { maxChannelVelocities[0], maxChannelVelocities[1] };
        exchanger.MaxNozzleVelocities = new Common.InOut<Measurements.Velocity>[] { new Common.InOut<Measurements.Velocity>(maxNozzleVelocities[0], maxNozzleVelocities[0]), new Common.InOut<Measurements.Velocity>(maxNozzleVelocities[1], maxNozzleVelocities[1]) };
        exchanger.MaxPortVelocities = new Common.InOut<Measurements.Velocity>[] { new Common.InOut<Measurements.Velocity>(maxPortVelocities[0], maxPortVelocities[0]), new Common.InOut<Measurements.Velocity>(maxPortVelocities[1], maxPortVelocities[1]) };
        // Falls back to 5 passes when there is no model control or its maxPasses is zero or
        // negative.
        exchanger.MaxPasses = ModelControl != null && ModelControl.maxPasses > 0 ? ModelControl.maxPasses : 5;
        exchanger.MaxPressureDrops = new Measurements.Pressure[] { InputData.Sides[0].MaxPressureDrop, InputData.Sides[1].MaxPressureDrop };
        exchanger.Model = ModelComb.Model.model;
        exchanger.FamilyCode = ModelComb.Model.FamilyCode.Code;
        exchanger.ConnectionFlags = new Common.InOut<bool>[] { new Common.InOut<bool>(InputData.Sides[0].ConsiderDoubleInlet, InputData.Sides[0].ConsiderDoubleOutlet), new Common.InOut<bool>(InputData.Sides[1].ConsiderDoubleInlet, InputData.Sides[1].ConsiderDoubleOutlet) };
        // Passes and ChannelsPerPass are indexed [side][split], two splits per side.
        exchanger.Passes = new int[][] { new int[] { InputData.Sides[0].NoOfPassesSplit1, InputData.Sides[0].NoOfPassesSplit2 }, new int[] { InputData.Sides[1].NoOfPassesSplit1, InputData.Sides[1].NoOfPassesSplit2 } };
        exchanger.NoOfParallelUnits = InputData.NoOfParallelUnits;
        // Any positive unit count marks the run as parallel; zero leaves it serial.
        exchanger.IsParallel = InputData.NoOfParallelUnits > 0;
        // Clamps the serial count to at least one, so 0 or a negative input becomes 1.
        exchanger.NoOfSerialUnits = Math.Max(1, InputData.NoOfSerialUnits);
        exchanger.ChannelsPerPass = new int[][] { new int[] { InputData.Sides[0].NoOfChannelsSplit1, InputData.Sides[0].NoOfChannelsSplit2 }, new int[] { InputData.Sides[1].NoOfChannelsSplit1, InputData.Sides[1].NoOfChannelsSplit2 } };
        exchanger.Oversurface = InputData.Oversurface;
        exchanger.HasLFrames = ModelComb.Model.ModelLFrames.Count > 0;
        exchanger.NozzleAreas = new Common.InOut<Measurements.Area>[] { new Common.InOut<Measurements.Area>(NozzleSizes[0].Inlet.FlowArea, NozzleSizes[0].Outlet.FlowArea), new Common.InOut<Measurements.Area>(NozzleSizes[1].Inlet.FlowArea, NozzleSizes[1].Outlet.FlowArea) };
        exchanger.NozzleDiameters = new Common.InOut<Measurements.Length>[] { new Common.InOut<Measurements.Length>(NozzleSizes[0].Inlet.NominalSize.Size, NozzleSizes[0].Outlet.NominalSize.Size), new Common.InOut<Measurements.Length>(NozzleSizes[1].Inlet.NominalSize.Size, NozzleSizes[1].Outlet.NominalSize.Size) };
        if (!InputData.IsSpiral) {
            exchanger.CalcMethod = ChannelComb.ChnlCombination.CalcMethod.Method;
            exchanger.MaxPlateCount = MaxPlateCount;
            // Takes the larger of the two sides' minimums; when ComputeMinPlateCounts does not
            // apply both are -1, so the minimum is -1, while {12, 20} gives 20.
            exchanger.MinPlateCount = ComputeMinPlateCounts().Max();
        }

        if (ModelControl != null && ModelControl.PlateCountGroup != null && ModelControl.PlateCountGroup.PlateCountGroupDetail.Count > 0) {
            // Allowed plate counts are sorted ascending. When the group has no details,
            // PlateCounts stays empty and the solver steps the counts arithmetically.
            exchanger.PlateCounts = new List<int>(ModelControl.PlateCountGroup.PlateCountGroupDetail.OrderBy(pc => pc.plateCount).Select(pc => pc.plateCount));
        }

        if (ModelComb.Model.FamilyCode.Code == HxData.Model.FamilyCodes.Maxchanger) {
            // Maxchanger parts come from the context tables, chosen by production location,
            // engineering standard, design pressure and temperature, their overrides and the plate
            // material; their thicknesses and half-pipe flag feed the exchanger.
            CornerAngle = MxPartLookup.GetMxCornerAngle(CalcContext.MxCornerAngles, InputData.ProductionLocation, InputData.EngineeringStandard, InputData.MaxSidePressure, InputData.MaxSideTemperature, InputData.OverridePressure, InputData.OverrideTemperature, PlateMatlCode);
            CoverPlate = MxPartLookup.GetMxCoverPlate(CalcContext.MxCoverPlates, InputData.ProductionLocation, InputData.EngineeringStandard, InputData.MaxSidePressure, InputData.MaxSideTemperature, InputData.OverridePressure, InputData.OverrideTemperature, PlateMatlCode);
            exchanger.CornerAngleThickness = CornerAngle.Thickness;
            exchanger.CoverPlateThickness = CoverPlate.Thickness;
            exchanger.IsHalfPipe = CornerAngle.IsHalfPipe;
        }

        if (!InputData.IsSpiral) {
            // Channel constants are cast to channel models per [side][split]; spiral units have no
            // channel combination and skip this.
            exchanger.ChannelModels = new ChannelModel[][] {
                new ChannelModel[] { (ChannelModel)ChannelComb.ChnlConstants[0][0], (ChannelModel)ChannelComb.ChnlConstants[0][1] },
                new ChannelModel[] { (ChannelModel)ChannelComb.ChnlConstants[1][0], (ChannelModel)ChannelComb.ChnlConstants[1][1] }
            };
        }

        // Only these four welded families can be portless.
        bool isWeldedFamily = ModelComb.Model.FamilyCode.Code == HxData.Model.FamilyCodes.DPW || ModelComb.Model.FamilyCode.Code == HxData.Model.FamilyCodes.SPW || ModelComb.Model.FamilyCode.Code == HxData.Model.FamilyCodes.SuperMax || ModelComb.Model.FamilyCode.Code == HxData.Model.FamilyCodes.HPW;
        // A side is portless when its first channel name ends with a localized suffix; the &&
        // short-circuits, so ChannelComb is not read for other families.
        exchanger.IsPortless = new bool[] {
            isWeldedFamily && ChannelComb.ChnlConstants[0][0].chnlName.EndsWith(StringTable.GetText2(10202)),
            isWeldedFamily && ChannelComb.ChnlConstants[1][0].chnlName.EndsWith(StringTable.GetText2(10202))
        };
        // A side counts as specified when any of its split channel counts is positive; {0, 0}
        // gives false.
        exchanger.HasChannelsSpecified = new bool[] { exchanger.ChannelsPerPass[0].Sum() > 0, exchanger.ChannelsPerPass[1].Sum() > 0 };

        NozzleSet factors = new NozzleSet();
        factors.FactorA = InputData.PerformanceFactor.FactorA;
        factors.FactorB = InputData.PerformanceFactor.FactorB;
        factors.FactorC = InputData.PerformanceFactor.FactorC;
        factors.ExponentA = PerformanceFactorSet.MaxFactor;
        factors.ExponentC = PerformanceFactorSet.MinFactor;

        // At most one exception row is used: the first whose model combination and factor level
        // both match; with none, the exception factors keep their defaults.
        HxData.Model.PerformanceFactorException factorException = CalcContext.PerformanceFactorExceptions
            .Where(pfe => pfe.modelCombId == ModelComb.modelCombId && pfe.performanceFactorId == InputData.PerformanceFactor.Level)
            .FirstOrDefault();
        if (factorException != null) {
            factors.ExceptionFactorA = factorException.CoefficientA;
            factors.ExceptionFactorC = factorException.CoefficientC;
        }
        // All-welded and DRARETRA models never apply factors A or C, even when values are given.
        if (ModelComb.Model.IsAllWelded || ModelComb.IsDRARETRA) {
            factors.UseFactorA = false;
            factors.UseFactorC = false;
        } else {
            // Because && binds tighter than ||, factor A is used when FactorA is positive, or when
            // both the exception factor and its exponent are positive; for example FactorA 0 with
            // exception 1.2 and a positive exponent still turns it on.
            factors.UseFactorA = factors.FactorA > 0d || factors.ExceptionFactorA > 0d && factors.ExponentA > 0d;
            factors.UseFactorC = factors.FactorC > 0d || factors.ExceptionFactorC > 0d && factors.ExponentC > 0d;
        }
        // Both sides receive the same factor settings.
        exchanger.PerformanceFactors = new NozzleSet[] { factors, factors };

        if (!InputData.IsSpiral) {
            ShellGeometry geometry = new ShellGeometry();
            // Maps plate constant fields into the geometry slots as they stand; the solver reads
            // them under these slot names.
            geometry.CrossSection = new Measurements.Area(Measurements.AreaType.MeterSqrd, PlateConstant.AllowablePressure);
            geometry.SegmentCounts = new int[] { PlateConstant.depth1, PlateConstant.depth2 };
            double? slitResistance = ChannelComb.ChnlConstants[0][0].slitResistance;
            // Fouling comes from the first side's first channel slit resistance, 0 when that value
            // is null.
            geometry.Fouling = new Measurements.HxResistance(Measurements.HxResistanceType.M2K_WATTS, slitResistance.GetValueOrDefault(0d));
            // Radius is half of DepthHeight, whereas ComputeMinPlateCounts uses the full
            // DepthHeight as its hydraulic diameter.
            geometry.Radius = new Measurements.Length(Measurements.LengthType.Meter, PlateConstant.DepthHeight / 2d);
            geometry.ShapeFactor = PlateConstant.EnlargedLength;
            geometry.FlowRate = PlateConstant.AreaCoefficient;
            geometry.Spacing = new Measurements.Length(Measurements.LengthType.Meter, PlateConstant.Length);
            geometry.Conductivity = PlateMatlCode.ThermalConductivity;
            geometry.WallThickness = PlateThickness.Thickness;
            geometry.Width = new Measurements.Length(Measurements.LengthType.Meter, PlateConstant.Width);
            geometry.Velocity = PlateConstant.portPressureConstant;
            double? portPressureConstantAlt = PlateConstant.portPressureConstantAlt;
            // A null alternate port constant is passed as -1.
            geometry.Temperature = portPressureConstantAlt.GetValueOrDefault(-1d);
            geometry.FlowType = PlateConstant.portPressure;
            geometry.TubeCounts = new int[] { PlateConstant.split1, PlateConstant.split2 };
            exchanger.Geometry = geometry;

            Measurements.Length inletPortDiameter = ChannelComb.ChnlConstants[0][0].PortDiameter;
            Measurements.Length outletPortDiameter;
            double? portDiameterAlt = ChannelComb.ChnlConstants[0][0].portDiameterAlt;
            // The outlet port uses the alternate diameter only when it is present and positive; a
            // null or zero alternate gives both ends the same diameter.
            if (portDiameterAlt.HasValue && portDiameterAlt.Value > 0d) {
                outletPortDiameter = ChannelComb.ChnlConstants[0][0].PortDiameterAlt;
            } else {
                outletPortDiameter = ChannelComb.ChnlConstants[0][0].PortDiameter;
            }
            exchanger.Geometry.PortLengths = new Common.InOut<Measurements.Length>(inletPortDiameter, outletPortDiameter);
            exchanger.IsModular = InputData.IsModular;
            // This one SPW model always drops removable core and spring loading, overriding the
            // input copied earlier, so this must stay after those assignments.
            if (ModelComb.Model.FamilyCode.Code == HxData.Model.FamilyCodes.SPW && ModelComb.Model.model == 42) {
                exchanger.IsRemovableCore = false;
                exchanger.IsSpringLoaded = false;
            }
        } else {
            ShellGeometry geometry = new ShellGeometry();
            geometry.Conductivity = PlateMatlCode.ThermalConductivity;
            geometry.WallThickness = PlateThickness.Thickness;
            geometry.Width = SpiralWidth;
            geometry.ShapeFactor = 1d;
            exchanger.Geometry = geometry;
            // The spiral plate length is fixed only for rating and back-calculation runs; other
            // run types leave Spacing unset.
            if (InputData.RunType == Common.RunType.Rating || InputData.RunType == Common.RunType.BackCalculation) {
                exchanger.Geometry.Spacing = InputData.SpiralPlateLength;
            }
            // Spiral units always use the Spiral method here, though Calculate may still switch it
            // to Normal when the channel counts differ.
            exchanger.CalcMethod = HxData.Model.CalcMethods.Spiral;
            exchanger.IsSpiral = true;
            exchanger.ChannelSpacings = ChannelSpacings;
            exchanger.NoOfCoils = InputData.NoOfCoils;
            exchanger.WidthStudPitches = WidthStudPitches;
            exchanger.LengthStudPitches = LengthStudPitches;
            exchanger.CoreDiameter = InputData.CoreDiameter;
            exchanger.StudDiameter = InputData.StudDiameter;
        }

        HeatExchangerModel model = new HeatExchangerModel();
        model.FlowDirection = InputData.FlowDirectionFluid;
        model.StreamMassFlows = new Measurements.MassFlow[] { InputData.Sides[0].MassFlow, InputData.Sides[1].MassFlow };
        model.FlowReversed = new bool[] { InputData.Sides[0].AnyFlowUserSpecified, InputData.Sides[1].AnyFlowUserSpecified };
        model.Fluids = new Fluids.Fluid[] { InputData.Sides[0].Fluid, InputData.Sides[1].Fluid };
        // Side 2 starts with an empty resistance; only spiral units give it a separate fouling
        // value below.
        model.Resistances = new Measurements.HxResistance[] { InputData.FoulingResistance, new Measurements.HxResistance() };
        model.Duty = InputData.Heatload;
        model.HasPhaseChange = InputData.HeatloadUserSpecified;
        // SideSwapped[0] is true when side 1 is hot and SideSwapped[1] when side 2 is; BuildCase
        // uses entry 0 to pick the wall temperatures.
        model.SideSwapped = new bool[] { InputData.HotSide == Common.HeatExchangerSide.Side1, InputData.HotSide == Common.HeatExchangerSide.Side2 };
        model.TemperatureStates = new Common.InOut<Measurements.Temperature>[] { new Common.InOut<Measurements.Temperature>(InputData.Sides[0].InletTemperature, InputData.Sides[0].OutletTemperature), new Common.InOut<Measurements.Temperature>(InputData.Sides[1].InletTemperature, InputData.Sides[1].OutletTemperature) };
        model.FlagStates = new Common.InOut<bool>[] { new Common.InOut<bool>(InputData.Sides[0].InletUserSpecified, InputData.Sides[0].OutletUserSpecified), new Common.InOut<bool>(InputData.Sides[1].InletUserSpecified, InputData.Sides[1].OutletUserSpecified) };
        model.VaporQualities = new Common.InOut<Measurements.VaporFraction>[] { new Common.InOut<Measurements.VaporFraction>(InputData.Sides[0].InletVaporFraction, InputData.Sides[0].OutletVaporFraction), new Common.InOut<Measurements.VaporFraction>(InputData.Sides[1].InletVaporFraction, InputData.Sides[1].OutletVaporFraction) };
        model.FlagOverrides = new Common.InOut<bool>[] { new Common.InOut<bool>(InputData.Sides[0].InletVaporQualityUserSpecified, InputData.Sides[0].OutletVaporQualityUserSpecified), new Common.InOut<bool>(InputData.Sides[1].InletVaporQualityUserSpecified, InputData.Sides[1].OutletVaporQualityUserSpecified) };
        model.Arrangement = InputData.MultiPassAlgorithm;
        if (InputData.IsSpiral) {
            model.Resistances[1] = InputData.Side2FoulingResistance;
        }

        // Batch runs replace the duty, temperatures and vapour qualities with cloned values from
        // the state computed from the input.
        if (InputData.RunType == Common.RunType.Batch) {
            ExchangerState state = InputData.ComputeState();
            model.Duty = state.Duty.Clone();
            model.TemperatureStates[0] = new Common.InOut<Measurements.Temperature>(state.Temperatures[0].Inlet.Clone(), state.Temperatures[0].Outlet.Clone());
            model.TemperatureStates[1] = new Common.InOut<Measurements.Temperature>(state.Temperatures[1].Inlet.Clone(), state.Temperatures[1].Outlet.Clone());
            model.VaporQualities[0] = new Common.InOut<Measurements.VaporFraction>(state.VaporQualities[0].Inlet.Clone(), state.VaporQualities[0].Outlet.Clone());
            model.VaporQualities[1] = new Common.InOut<Measurements.VaporFraction>(state.VaporQualities[1].Inlet.Clone(), state.VaporQualities[1].Outlet.Clone());
        }

        // For spirals the double-connection flags are rewritten from the hot side's inlet flag and
        // the flow direction, discarding the other input flags; HotSide and ColdSide are cast to
        // side indexes.
        if (InputData.IsSpiral) {
            int hot = (int)model.HotSide;
            int cold = (int)model.ColdSide;
            // Counter-current: hot side gets only its outlet flag, cold side only its inlet flag.
            if (exchanger.ConnectionFlags[hot].Inlet && model.FlowDirection == Common.FlowDirectionFluid.CounterCurrent) {
                exchanger.ConnectionFlags[hot] = new Common.InOut<bool>(false, true);
                exchanger.ConnectionFlags[cold] = new Common.InOut<bool>(true, false);
            } else if (exchanger.ConnectionFlags[hot].Inlet && model.FlowDirection == Common.FlowDirectionFluid.CoCurrent) {
                exchanger.ConnectionFlags[hot] = new Common.InOut<bool>(false, true);
                exchanger.ConnectionFlags[cold] = new Common.InOut<bool>(false, true);
            } else {
                exchanger.ConnectionFlags[hot] = new Common.InOut<bool>(false, false);
                exchanger.ConnectionFlags[cold] = new Common.InOut<bool>(false, false);
            }
        }

        return new DependencyHolder(exchanger, model);
    }

    /// <summary>
    /// Returns one minimum plate count per side; a real minimum is computed only for all-welded
    /// models that are not duplicates and have no construction override, and both entries are -1
    /// otherwise.
    /// </summary>
    internal int[] ComputeMinPlateCounts() {
        int[] counts = new int[2];
        if (ModelComb.Model.IsAllWelded && !InputData.OverrideConstruction && !ModelComb.IsDuplicate) {
            Measurements.Length hydraulicDiameter = new Measurements.Length(Measurements.LengthType.Meter, PlateConstant.DepthHeight);
            for (int side = 0; side < 2; side++) {
                // Each side uses its own inlet nozzle and first channel name with the shared
                // nozzle, flange and modular tables of the context.
                counts[side] = MinimumPlateCalculator.GetMinimumNoOfPlates(ModelComb.Model, InputData, PlateThickness.Thickness, hydraulicDiameter, NozzleSizes[side].Inlet, ChannelComb.ChnlConstants[side][0].chnlName, CalcContext.NozzleRatings, CalcContext.FlangeInfos, CalcContext.ModularShell, CalcContext.ModularPlates, CalcContext.ModularShellLengths, CalcContext.ModularShellLengthPlateMap, CalcContext.modularCoreClosing, CalcContext.PressureClassCodes, CalcContext.ModularShellThicknesses, CalcContext.ModularCoreClosingThicknesses, CalcContext.ModularEndConnection, CalcContext.ModularReinforcementPad);
            }
            return counts;
        }
        for (int side = 0; side < counts.Length; side++) {
            counts[side] = -1;
        }
        return counts;
    }

    /// <summary>
    /// Runs the solver and maps its failures: an invalid design is reported as a cancellation with
    /// the cancel text, any other CalcException as a failure whose message gets the nominal model
    /// appended; exceptions of other types pass through unchanged.
    /// </summary>
    private ExchangerCase RunCalculation(DependencyHolder dependencies, Func<bool> isCancelled, ExchangerSegment segment = null) {
        SolverOutput output;
        try {
            output = RunSolver.CreateResult(dependencies.FirstDependencyValue, dependencies.SecondDependencyValue, isCancelled, segment);
        } catch (CalcException ex) {
            if (ex is InvalidDesignException) {
                throw new CalculationException2(ErrorCode.Cancelled, StringTable.GetText2(89784));
            }
            throw new CalculationException2(ErrorCode.CalculationFailed, string.Concat(ex.Message, StringTable.GetText2(2555), ModelComb.nominalModel));
        }
        // Cancellation is checked after the solver returns too, so a cancel request throws even
        // when the solver produced output.
        if (isCancelled()) {
            throw new CalculationException2(ErrorCode.Cancelled, StringTable.GetText2(89784));
        }
        if (output != null) {
            return BuildCase(dependencies, output);
        }
        // A null solver output yields a null case, which Calculate does not cache.
        return null;
    }

    /// <summary>
    /// Maps the solver output into an ExchangerCase: total fouling, wall temperatures, one answer
    /// per side, then the node tree as details.
    /// </summary>
    private ExchangerCase BuildCase(DependencyHolder dependencies, SolverOutput output) {
        Measurements.HxResistance fouling = new Measurements.HxResistance();
        // Fouling margin is 1/U service minus 1/U clean in W/m²°C; service 2000 and clean 2500
        // give 0.0005 − 0.0004 = 0.0001 m²°C/W.
        double margin = 1d / output.Coefficients.ServiceCoefficient.Convert(Measurements.HeatCoefficientType.WATTS_M2C) - 1d / output.Coefficients.CleanCoefficient.Convert(Measurements.HeatCoefficientType.WATTS_M2C);
        if (dependencies.FirstDependencyValue.IsSpiral) {
            // The margin is scaled by the channel correction factor and both sides' model
            // resistances are added; spirals pass false, so the factor uses the sum of all four
            // channel counts.
            fouling = new Measurements.HxResistance(Measurements.HxResistanceType.M2C_WATTS, margin * ComputeCorrectionFactor(dependencies.FirstDependencyValue.GetFamilyKind(), false, output.ChannelsPerPass)) + dependencies.SecondDependencyValue.Resistances[0] + dependencies.SecondDependencyValue.Resistances[1];
        } else {
            fouling = new Measurements.HxResistance(Measurements.HxResistanceType.M2C_WATTS, margin * ComputeCorrectionFactor(dependencies.FirstDependencyValue.GetFamilyKind(), ChannelComb.ChnlCombination.CalcMethod.Method == HxData.Model.CalcMethods.Normal, output.ChannelsPerPass)) + dependencies.SecondDependencyValue.Resistances[0] + dependencies.SecondDependencyValue.Resistances[1];
        }

        // The area the solver rated: the plates' area, or the spiral plates' width times length.
        Measurements.Area area = output.HeatTransferArea;

        Measurements.Temperature hotWallTemperature;
        Measurements.Temperature coldWallTemperature;
        // When side 1 is the hot side its wall temperature is entry 0; otherwise the entries swap.
        if (output.Model.SideSwapped[0]) {
            hotWallTemperature = output.Coefficients.WallTemperatures[0];
            coldWallTemperature = output.Coefficients.WallTemperatures[1];
        } else {
            hotWallTemperature = output.Coefficients.WallTemperatures[1];
            coldWallTemperature = output.Coefficients.WallTemperatures[0];
        }

        AnswerSideModel[] channels = new AnswerSideModel[2];
        // Builds one answer per side from the solver coefficients and the side's model state.
        for (int i = 0; i <= 1; i++) {
            Measurements.Temperature inletTemperature = output.Model.TemperatureStates[i].Inlet;
            Measurements.Temperature outletTemperature = output.Model.TemperatureStates[i].Outlet;
            Measurements.VaporFraction inletVapor = output.Model.VaporQualities[i].Inlet;
            Measurements.VaporFraction outletVapor = output.Model.VaporQualities[i].Outlet;
            Measurements.Velocity[] velocities = new Measurements.Velocity[3];
            velocities[0] = output.Coefficients.ChannelVelocities[i];
            velocities[1] = output.Coefficients.InletVelocities[i];
            velocities[2] = output.Coefficients.OutletVelocities[i];
            // Reports the highest of channel, inlet and outlet velocity.
            Measurements.Velocity maxVelocity = velocities.Max();
            Measurements.Viscosity viscosity = output.Coefficients.Viscosities[i];
            Measurements.MassFlow massFlow = output.Model.StreamMassFlows[i];
            // Density follows GetFluidDensity's choice of temperature; volume flow is derived from
            // it and the mass flow.
            Measurements.Density density = GetFluidDensity(output.Model.Fluids[i], inletTemperature, output.Model.VaporQualities[i].Inlet, outletTemperature);
            Measurements.VolumeFlow volumeFlow = Measurements.Flow.ConvertToVolumeFlow(massFlow, density);
            Measurements.Pressure nozzlePressureDrop = output.Coefficients.NozzlePressureDrops[i];
            // Port drop is reported as inlet plus outlet.
            Measurements.Pressure portPressureDrop = output.Coefficients.PortPressureDrops[i].Inlet + output.Coefficients.PortPressureDrops[i].Outlet;
            Measurements.Pressure pressureDrop = output.Coefficients.PressureDrops[i];
            Measurements.Pressure extraPressureDrop = new Measurements.Pressure();
            Measurements.HeatCoefficient filmCoefficient = output.Coefficients.FilmCoefficients[i];
            // Temperature change over LMTD; for example 80 to 40 with an LMTD of 20 gives 2.
            double thermalLength = Math.Abs((output.Model.TemperatureStates[i].Inlet - output.Model.TemperatureStates[i].Outlet) / output.Coefficients.Lmtd);
            double reynoldsNumber = output.Coefficients.ReynoldsNumbers[i];
            Measurements.Pressure channelPressureDrop = output.Coefficients.ChannelPressureDrops[i];
            Measurements.Velocity nozzleInletVelocity = output.Coefficients.NozzleVelocities[i].Inlet;
            Measurements.Velocity nozzleOutletVelocity = output.Coefficients.NozzleVelocities[i].Outlet;
            // Portless sides report empty port diameters.
            Measurements.Length inletPortDiameter = dependencies.FirstDependencyValue.IsPortless[i] ? new Measurements.Length() : dependencies.FirstDependencyValue.Geometry.PortLengths.Inlet;
            Measurements.Length outletPortDiameter = dependencies.FirstDependencyValue.IsPortless[i] ? new Measurements.Length() : dependencies.FirstDependencyValue.Geometry.PortLengths.Outlet;
            Measurements.Velocity portInletVelocity = output.Coefficients.PortVelocities[i].Inlet;
            Measurements.Velocity portOutletVelocity = output.Coefficients.PortVelocities[i].Outlet;
            int channelCount = AreaCalculator2.DotProductOfPairs(output.Passes[i], output.ChannelsPerPass[i]);
            Measurements.Volume volume = new Measurements.Volume();
            string[] channelNames;
            if (!dependencies.FirstDependencyValue.IsSpiral) {
                // Hold-up volume is the first channel's volume times the side's channel count;
                // spirals keep an empty volume and blank channel names.
                volume = ChannelComb.ChnlConstants[i][0].Volume * channelCount;
                channelNames = new string[] { dependencies.FirstDependencyValue.ChannelModels[i][0].ChannelName, dependencies.FirstDependencyValue.ChannelModels[i][1].ChannelName };
            } else {
                channelNames = new string[] { "", "" };
            }
            channels[i] = new AnswerSideModel(inletTemperature, outletTemperature, inletVapor, outletVapor, massFlow, volumeFlow, viscosity, filmCoefficient, thermalLength, reynoldsNumber, pressureDrop, extraPressureDrop, channelPressureDrop, maxVelocity, nozzlePressureDrop, nozzleInletVelocity, nozzleOutletVelocity, inletPortDiameter, outletPortDiameter, portPressureDrop, portInletVelocity, portOutletVelocity, channelNames, output.ChannelsPerPass[i], output.Passes[i], new double[] { output.Coefficients.FlowFactor }, dependencies.FirstDependencyValue.ConnectionFlags[i].Inlet, dependencies.FirstDependencyValue.ConnectionFlags[i].Outlet, volume);
            // The side's mass vapour fraction and its approach to the other stream (K) at its inlet
            // and at its outlet, the ends paired as the mean temperature difference pairs them.
            Common.InOut<Measurements.Temperature> other = output.Model.TemperatureStates[1 - i];
            bool counterCurrent = output.Model.FlowDirection == Common.FlowDirectionFluid.CounterCurrent;
            channels[i].VaporLoads = new double[] { inletVapor.Convert(Measurements.VaporFractionType.Mass, output.Model.Fluids[i]), outletVapor.Convert(Measurements.VaporFractionType.Mass, output.Model.Fluids[i]) };
            // With hot 90 to 50 and cold 20 to 60 counter-current, the hot side's approaches are
            // |90 − 60| = 30 and |50 − 20| = 30.
            channels[i].Approaches = new double[] {
                Math.Abs(inletTemperature.Convert(Measurements.TemperatureType.Kelvin) - (counterCurrent ? other.Outlet : other.Inlet).Convert(Measurements.TemperatureType.Kelvin)),
                Math.Abs(outletTemperature.Convert(Measurements.TemperatureType.Kelvin) - (counterCurrent ? other.Inlet : other.Outlet).Convert(Measurements.TemperatureType.Kelvin))
            };
        }

        ExchangerCase exchangerCase;
        if (!dependencies.FirstDependencyValue.IsSpiral) {
            // Plate cases carry the channel combination; spiral cases carry the spiral dimensions
            // instead.
            exchangerCase = new ExchangerCase(new Measurements.Energy(), ChannelComb.ChnlCombination, output.Coefficients.Effectiveness, output.Model.Duty, area, output.Coefficients.Lmtd, coldWallTemperature, hotWallTemperature, output.ParallelUnitCount, output.UnitCount, output.Coefficients.CoefficientMargin, fouling, output.Coefficients.CleanCoefficient, output.Coefficients.ServiceCoefficient, channels, output.Warnings);
        } else {
            // The spiral the solver ran: its plates' width and length (the rated one, or the one
            // the sizing found), core, stud pitches and channel spacings, and the outer diameter
            // its plates wind to round the core (no clearance to the shell).
            BaseExchanger spiral = dependencies.FirstDependencyValue;
            // Outer diameter is derived from the rated area, core diameter, both channel spacings,
            // wall thickness and plate width, with 0 clearance.
            Measurements.Length outerDiameter = SpiralCostCalculator.CalculateSpiralOuterDiameter(area, spiral.CoreDiameter, spiral.ChannelSpacings[0], spiral.ChannelSpacings[1], spiral.Geometry.WallThickness, spiral.Geometry.Width, 0d);
            exchangerCase = new ExchangerCase(new Measurements.Energy(), output.Coefficients.Effectiveness, output.Model.Duty, area, output.Coefficients.Lmtd, coldWallTemperature, hotWallTemperature, output.ParallelUnitCount, output.UnitCount, output.Coefficients.CoefficientMargin, fouling, output.Coefficients.CleanCoefficient, output.Coefficients.ServiceCoefficient, channels, output.Warnings, spiral.Geometry.Width, spiral.Geometry.Spacing, spiral.CoreDiameter, outerDiameter, spiral.WidthStudPitches[0], spiral.LengthStudPitches[0], spiral.WidthStudPitches[1], spiral.LengthStudPitches[1], spiral.ChannelSpacings[0], spiral.ChannelSpacings[1], output.Coefficients.SpiralData);
        }
        // The solver's node tree is appended after the case is built, converted depth-first.
        exchangerCase.Details.AddRange(ConvertNodes(output.Nodes));
        return exchangerCase;
    }

    /// <summary>
    /// Converts a node list in order; each node's SubNodes are appended to its answer's Children
    /// after the Children that ConvertNode already added from the node's own Children list.
    /// </summary>
    private List<AnswerHolder> ConvertNodes(List<SourceNode> nodes) {
        List<AnswerHolder> answers = new List<AnswerHolder>();
        for (int i = 0; i < nodes.Count; i++) {
            AnswerHolder answer = ConvertNode(nodes[i]);
            if (nodes[i].SubNodes.Count > 0) {
                answer.Children.AddRange(ConvertNodes(nodes[i].SubNodes));
            }
            answers.Add(answer);
        }
        return answers;
    }

    /// <summary>
    /// Copies one node's coefficients, area and labels into an answer and recurses into
    /// node.Children; the fouling margin uses the same 1/U service minus 1/U clean formula as
    /// BuildCase.
    /// </summary>
    private AnswerHolder ConvertNode(SourceNode node) {
        Calculation coefficients = node.Coefficients;
        Measurements.HxResistance margin = new Measurements.HxResistance(Measurements.HxResistanceType.M2C_WATTS, 1d / coefficients.ServiceCoefficient.Convert(Measurements.HeatCoefficientType.WATTS_M2C) - 1d / coefficients.CleanCoefficient.Convert(Measurements.HeatCoefficientType.WATTS_M2C));
        AnswerHolder answer = new AnswerHolder();
        answer.FoulingMargin = margin;
        answer.Duty = node.Model.Duty;
        answer.Area = node.Area;
        answer.Lmtd = coefficients.Lmtd;
        answer.CleanCoefficient = coefficients.CleanCoefficient;
        answer.ServiceCoefficient = coefficients.ServiceCoefficient;
        answer.FilmCoefficients = coefficients.FilmCoefficients;
        answer.PressureDrops = coefficients.PressureDrops;
        answer.HeatTransferFactors = coefficients.HeatTransferFactors;
        answer.Position = node.Position;
        answer.Label = node.Label;
        answer.Name = node.Name;
        answer.RequiredCoefficient = coefficients.RequiredCoefficient;
        // Temperatures and vapour qualities are wrapped in new inlet/outlet pairs per side.
        answer.Temperatures = new Common.InOut<Measurements.Temperature>[] { new Common.InOut<Measurements.Temperature>(node.Model.TemperatureStates[0].Inlet, node.Model.TemperatureStates[0].Outlet), new Common.InOut<Measurements.Temperature>(node.Model.TemperatureStates[1].Inlet, node.Model.TemperatureStates[1].Outlet) };
        answer.VaporQualities = new Common.InOut<Measurements.VaporFraction>[] { new Common.InOut<Measurements.VaporFraction>(node.Model.VaporQualities[0].Inlet, node.Model.VaporQualities[0].Outlet), new Common.InOut<Measurements.VaporFraction>(node.Model.VaporQualities[1].Inlet, node.Model.VaporQualities[1].Outlet) };
        for (int i = 0; i < node.Children.Count; i++) {
            answer.Children.Add(ConvertNode(node.Children[i]));
        }
        return answer;
    }

    /// <summary>
    /// Same mapping as ConvertNode but from a finished result, without position, label, name or
    /// children.
    /// </summary>
    private AnswerHolder ConvertResult(ExchangerResult result) {
        Measurements.HxResistance margin = new Measurements.HxResistance(Measurements.HxResistanceType.M2C_WATTS, 1d / result.ServiceCoefficient.Convert(Measurements.HeatCoefficientType.WATTS_M2C) - 1d / result.CleanCoefficient.Convert(Measurements.HeatCoefficientType.WATTS_M2C));
        AnswerHolder answer = new AnswerHolder();
        answer.FoulingMargin = margin;
        answer.Duty = result.Duty;
        answer.Area = result.Area;
        answer.Lmtd = result.Lmtd;
        answer.CleanCoefficient = result.CleanCoefficient;
        answer.ServiceCoefficient = result.ServiceCoefficient;
        answer.FilmCoefficients = result.FilmCoefficients;
        answer.PressureDrops = result.PressureDrops;
        answer.HeatTransferFactors = result.HeatTransferFactors;
        answer.RequiredCoefficient = result.RequiredCoefficient;
        answer.Temperatures = new Common.InOut<Measurements.Temperature>[] { new Common.InOut<Measurements.Temperature>(result.Temperatures[0].Inlet, result.Temperatures[0].Outlet), new Common.InOut<Measurements.Temperature>(result.Temperatures[1].Inlet, result.Temperatures[1].Outlet) };
        answer.VaporQualities = new Common.InOut<Measurements.VaporFraction>[] { new Common.InOut<Measurements.VaporFraction>(result.VaporQualities[0].Inlet, result.VaporQualities[0].Outlet), new Common.InOut<Measurements.VaporFraction>(result.VaporQualities[1].Inlet, result.VaporQualities[1].Outlet) };
        return answer;
    }

    /// <summary>
    /// Scales the fouling margin by the channel count. Normal method: Maxchanger gives 1, other
    /// kinds use twice the smaller first-split count, so 10 and 12 give 20 and 1 − 0.9/20 = 0.955.
    /// Otherwise all four counts are summed: 10, 0, 12, 0 give 22 and about 0.959. A zero count
    /// makes the double division infinite.
    /// </summary>
    internal static double ComputeCorrectionFactor(FamilyKind kind, bool isNormalMethod, int[][] channels) {
        if (isNormalMethod) {
            if (kind == FamilyKind.Maxchanger) {
                return 1d;
            }
            int count = Math.Min(channels[0][0], channels[1][0]) * 2;
            return 1d - 0.9 / count;
        }
        int total = channels[0][0] + channels[0][1] + channels[1][0] + channels[1][1];
        return 1d - 0.9 / total;
    }

    /// <summary>
    /// Picks a temperature for the density: two-phase fluids use the inlet; otherwise the mean of
    /// inlet and outlet when both are present and not open (80 and 40 give 60), else whichever one
    /// is known, else an empty temperature.
    /// </summary>
    public static Measurements.Density GetFluidDensity(Fluids.Fluid fluid, Measurements.Temperature inletTemperature, Measurements.VaporFraction vaporFraction, Measurements.Temperature outletTemperature) {
        Measurements.Temperature temperature = new Measurements.Temperature();
        if (fluid.IsTwoPhase) {
            temperature = inletTemperature;
        } else if (inletTemperature != null && !inletTemperature.IsValueOpen && outletTemperature != null && !outletTemperature.IsValueOpen) {
            temperature = (inletTemperature + outletTemperature) / 2d;
        } else if (inletTemperature != null && !inletTemperature.IsValueOpen) {
            temperature = inletTemperature;
        } else if (outletTemperature != null && !outletTemperature.IsValueOpen) {
            temperature = outletTemperature;
        }
        // Density comes from the Tertiary value of the fluid's result for that temperature and the
        // given vapour fraction.
        return fluid.GetDensity(temperature, vaporFraction).Tertiary;
    }
}
