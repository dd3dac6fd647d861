/*
 * Sizes platecoil heat-exchanger options from one ExchangerInputs. DoWork forwards to Size, which
 * builds a base specification to get tank areas, volume and heat loads, and turns those loads into
 * mass flows, volume flows and velocities. It then tries every shell nozzle, tube nozzle and tube
 * length combination. For each one it rewrites a single shared ExchangerSpecification (nonRegen)
 * and runs it through ComputeHeatUp and/or ComputeMaintenance, which reset their fields before
 * calling CalculationRunner.Calculate. Passing candidates become PlatecoilCosting entries through
 * GenerateOutput, and rejected ones become LimitCondition entries; both lists are returned in a
 * PlatecoilBatch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fluids;
using HxData.Model;
using Measurements;
using Common;
using Fluid = Fluids.Fluid;

public class PlatecoilSizer : CalculationBase<ExchangerInputs, PlatecoilBatch>
{
    /// <summary>
    /// Runs once, before the type is first used, so the resolver is registered before any DoWork
    /// call reaches the sizing code.
    /// </summary>
    static PlatecoilSizer()
    {
        CachedAssemblyResolver.RegisterResolver();
    }

    protected override PlatecoilBatch DoWork(ExchangerInputs input) => Size(input);

    /// <summary>
    /// Determines all available sizing options, and adds them to an output.
    /// </summary>
    /// <returns>PlatecoilBatch Object.</returns>
    private static PlatecoilBatch Size(ExchangerInputs a)
    {
        // baseSpec only supplies tank geometry, heat duties and its Resistances collection;
        // nonRegen below is the specification actually sized.
        var baseSpec = new ExchangerSpecification();
        baseSpec.Material = new Tank
        {
            Shape = a.NozzleConfiguration,
            FillVolume = a.ShellVolume,
            HasLid = a.IsHorizontal,
            IsOpenTop = a.IsFoulingEnabled,
            Level = a.FinHeight,
            Width = a.TubeWallThickness,
            Height = a.BaffleSpacing,
            Depth = a.TubePitch,
            Thickness = a.ClearanceLength,
            Diameter = a.ShellThickness
        };
        baseSpec.Header = new ExchangerStreams
        {
            TemperatureInOuts = new[]
            {
                new InOut<Temperature>(a.ShellInletTemperature, a.ShellOutletTemperature),
                new InOut<Temperature>(a.TubeInletTemperature, a.TubeOutletTemperature)
            },
            FlowVelocity = a.FlowVelocity,
            ReferenceTemperature = a.WallTemperature,
            Fluids = new Fluid[] { a.TubeFluid, a.ShellFluid },
            OperatingTime = a.Duration
        };
        // nonRegen takes baseSpec's Resistances at the geometry setup step, so this first entry is
        // the fouling value its calculations see.
        baseSpec.Header.Resistances[0] = a.FoulingResistance;

        // The area goes into ComputeVelocity's denominator; the locked value is exactly twice the
        // unlocked one, so for the same flow a locked layout gives half the velocity.
        var velocityArea = a.IsDoublePipe
            ? new Area(AreaType.InchSqrd, 0.25)
            : new Area(AreaType.FootSqrd, a.IsLocked ? 0.00444 : 0.00222);
        // Areas and volume are computed once from the input tank and copied into
        // nonRegen.Material; volume is also passed to the cleaning-load and mass-flow helpers.
        var surfaceArea = Tank.ComputeSurfaceArea(baseSpec.Material, true, false);
        var baseArea = Tank.ComputeBaseArea(baseSpec.Material, false);
        var wettedArea = Tank.ComputeWettedArea(baseSpec.Material);
        var volume = Tank.ComputeVolume(baseSpec.Material, false);

        // Various Heat Loads
        var heatLoadRegen = new HeatUnit(HeatUnitType.BTU);
        // Both loads start at zero BTU; when HeatLoad has a value, both become that value and all
        // derivation in the else branch is skipped.
        var heatLoadNonRegen = new HeatUnit(HeatUnitType.BTU);
        if (a.HeatLoad.IsValueOpen == false)
        {
            heatLoadRegen.Value += a.HeatLoad.Convert(HeatUnitType.BTU);
            heatLoadNonRegen.Value += a.HeatLoad.Convert(HeatUnitType.BTU);
        }
        else
        {
            // Heat Loss of plateside
            if ((a.FluidData & FluidData.Initial) == FluidData.Initial)
            {
                var heatUpHlTemps = ExchangerStreams.ComputeHeatTransferDuty(baseSpec);
                heatLoadRegen = ExchangerStreams.ComputeVaporHeatDuty(baseSpec);

                // The two branches mirror each other: when baffled and the wall is hotter than the
                // tube outlet the transfer duty is subtracted, and when not baffled under the same
                // temperature condition it is added.
                if (a.IsBaffled)
                    heatLoadRegen = (a.WallTemperature > a.TubeOutletTemperature)
                        ? heatLoadRegen - heatUpHlTemps
                        : heatLoadRegen + heatUpHlTemps;
                else
                {
                    heatLoadRegen = (a.WallTemperature > a.TubeOutletTemperature)
                        ? heatLoadRegen + heatUpHlTemps
                        : heatLoadRegen - heatUpHlTemps;
                }

                // An explicit HeatDuty is added on top of the derived regen load rather than
                // replacing it.
                if (a.HeatDuty.IsValueOpen == false)
                    heatLoadRegen.Value += a.HeatDuty.Convert(HeatUnitType.BTU);
            }

            // Heat Loss of gasketside & nonreg heatup
            if ((a.FluidData & FluidData.Maintained) == FluidData.Maintained)
            {
                var heatUpHlTemps = ExchangerStreams.ComputeHeatTransferDuty(baseSpec);
                // The non-regen load is the transfer duty, plus the cleaning load when
                // IsCleanable, plus any explicit HeatDuty.
                heatLoadNonRegen += heatUpHlTemps;

                if (a.IsCleanable)
                    heatLoadNonRegen.Value += ComputeCleaningHeatLoad(a, volume).Convert(HeatUnitType.BTU);

                if (a.HeatDuty.IsValueOpen == false)
                    heatLoadNonRegen.Value += a.HeatDuty.Convert(HeatUnitType.BTU);
            }
        }

        // Compute mass and volume flow for determining min velocity
        MassFlow regenMassFlow = new MassFlow();
        MassFlow nonregenMassFlow = new MassFlow();
        VolumeFlow regenVolumeFlow = new VolumeFlow();
        VolumeFlow nonregenVolumeFlow = new VolumeFlow();

        // Fixed layout dimensions in inches: baseThickness feeds Geometry.Thickness, gasSpaceWidth
        // the Clearance, gasMinSpace the Pitch, and baffleSpace with gasClearance the Height
        // formula.
        double baseThickness = 8.1;
        double gasSpaceWidth = 3.3; // in
        double baffleSpace = 1.2; // in
        double gasMinSpace = 3.3; // in
        double gasClearance = 2;


        if ((a.FluidData & FluidData.Initial) == FluidData.Initial)
        {
            // Both flow blocks use the tube fluid density at the shell inlet temperature; only the
            // heat load differs, so the volume flows scale with the loads.
            regenMassFlow = ComputeMassFlow(a, heatLoadRegen, volume);
            var unitDensityRegen = a.TubeFluid.GetDensity(a.ShellInletTemperature, a.TubeFluid.GetVaporQuality(a.ShellInletTemperature)).Bulk.Convert(DensityType.LB_FT3);
            var tempDensityRegen = new Density(DensityType.LB_FT3, unitDensityRegen);
            var regenVolumeFlow2 = Flow.ConvertToVolumeFlow(regenMassFlow, VolumeFlowType.GallonsPerMin, tempDensityRegen);
            regenVolumeFlow = new VolumeFlow(VolumeFlowType.GallonsPerMin, regenVolumeFlow2);
        }

        if ((a.FluidData & FluidData.Maintained) == FluidData.Maintained)
        {
            nonregenMassFlow = ComputeMassFlow(a, heatLoadNonRegen, volume);
            var unitDensityNonRegen = a.TubeFluid.GetDensity(a.ShellInletTemperature, a.TubeFluid.GetVaporQuality(a.ShellInletTemperature)).Bulk.Convert(DensityType.LB_FT3);
            var tempDensityNonRegen = new Density(DensityType.LB_FT3, unitDensityNonRegen);
            var nonregenVolumeFlow2 = Flow.ConvertToVolumeFlow(nonregenMassFlow, VolumeFlowType.GallonsPerMin, tempDensityNonRegen);
            nonregenVolumeFlow = new VolumeFlow(VolumeFlowType.GallonsPerMin, nonregenVolumeFlow2);
        }

        // Available space
        GetAvailableSpace(a, out var gasSpaceHeight, out var nonRegenPlateFlowLength);

        // gasSpaceHeight and nonRegenPlateFlowLength are whole inches from GetAvailableSpace and
        // bound the nozzle lengths tried below.
        var sizingOutputs = new List<PlatecoilCosting>();
        var limits = new List<LimitCondition>();

        var nonRegen = new ExchangerSpecification();
        nonRegen.ProductionLocation = a.ProductionLocation;
        // The header uses a fixed 10 psia operating pressure and a fixed fouling resistance
        // whatever the input says.
        nonRegen.Header = new ExchangerStreams
        {
            FlowLength = a.Diameter,
            PassCount = a.TubeCount,
            IsSubcooled = a.IsFinned,
            IsCondensing = a.IsBaffled,
            IsHorizontal = a.IsLocked,
            Fluids = new Fluid[] { a.TubeFluid, a.ShellFluid },
            TemperatureInOuts = new[]
            {
                new InOut<Temperature>(a.ShellInletTemperature, a.ShellOutletTemperature),
                new InOut<Temperature>(a.TubeInletTemperature, a.TubeOutletTemperature)
            },
            ReferenceTemperature = a.WallTemperature,
            OperatingPressure = new Pressure(PressureType.PoundPerSquareInchAbsolute, 10),
            FoulingResistance = new HxResistance(HxResistanceType.H_FTF_BTU, 0.0172)
        };
        nonRegen.Material = new Tank
        {
            Diameter = a.ShellThickness,
            Height = a.BaffleSpacing,
            Level = a.FinHeight,
            Depth = a.TubePitch,
            MaxVolume = a.ShellVolume,
            HasLid = a.IsHorizontal,
            IsOpenTop = a.IsFoulingEnabled,
            Width = a.TubeWallThickness,
            Shape = a.NozzleConfiguration,
            Thickness = a.ClearanceLength,
            WallArea = surfaceArea,
            OpeningArea = baseArea,
            Volume = volume,
            Resistance = new HxResistance(HxResistanceType.H_FTF_BTU, 0.001202),
            FillVolume = a.ShellVolume,
            LidArea = wettedArea
        };
        // Non-vertical shapes use TubePitch as height; both compute methods later set
        // Material.Height back to BaffleSpacing before each calculation.
        nonRegen.Material.Height = nonRegen.Material.Shape != AreaCategory.Vertical ? a.TubePitch : a.BaffleSpacing;
        // Thickness is 8.1 in plus twice ShellLength in inches, e.g. ShellLength 2 in gives 12.1
        // in; the 0.1 ft ShellLength is replaced for each candidate.
        nonRegen.Geometry = new HeatExchangerGeometry
        {
            HasBaffles = false,
            IsCounterFlow = a.IsSingleCoil,
            ShellLength = new Length(LengthType.Foot, 0.1),
            Width = new Length(LengthType.Foot, 0.0003458333333),
            Diameter = a.ShellLength,
            Thickness = new Length(LengthType.Inch, baseThickness + 2 * a.ShellLength.Convert(LengthType.Inch)),
            IsFinned = a.IsDoublePipe,
            NozzleType = a.ThermalResults.Code
        };
        nonRegen.Header.Resistances = baseSpec.Header.Resistances;
        // The compute methods overwrite Count with their platesPerPass argument, so the
        // plate-arrangement step reads whatever value the last calculation left.
        nonRegen.Count = 1;

        // Start of combined loops, used to optimize parameters
        foreach (var gasSpaceWidthInt in a.ShellNozzles)
        {
            // A shell nozzle taller than the available height is rejected for every tube nozzle at
            // once; the length is truncated to int and -1 marks that no second dimension applies.
            if (gasSpaceWidthInt.Length > gasSpaceHeight)
            {
                limits.Add(new LimitCondition(LimitCondition.LimitKind.HeightExceeded, (int)gasSpaceWidthInt.Length, -1, false));
                continue;
            }

            // An index loop is used because the same index picks catalog entries in the lookup and
            // in ComputeVelocity.
            for (var plateWidthInt = 0; plateWidthInt < a.TubeNozzles.Count; plateWidthInt++)
            {
                if (a.TubeNozzles[plateWidthInt].Length > nonRegenPlateFlowLength)
                {
                    limits.Add(new LimitCondition(LimitCondition.LimitKind.WidthExceeded, (int)a.TubeNozzles[plateWidthInt].Length, (int)gasSpaceWidthInt.Length, false));
                    continue;
                }

                // Velocities stay default when their flag is unset; they depend only on the tube
                // nozzle, so they are computed once outside the thickness loop.
                Velocity regenVelocity = new Velocity(), nonRegenVolocity = new Velocity();
                if ((a.FluidData & FluidData.Initial) == FluidData.Initial)
                    regenVelocity = ComputeVelocity(a, regenMassFlow, velocityArea, plateWidthInt);
                if ((a.FluidData & FluidData.Maintained) == FluidData.Maintained)
                    nonRegenVolocity = ComputeVelocity(a, nonregenMassFlow, velocityArea, plateWidthInt);

                // Material thickness loop
                foreach (var plateThickness in a.TubeLengths)
                {
                    // Plate wall resistance
                    var change = Length.Convert(LengthType.Inch, LengthType.Foot, PlatecoilCatalog.CostFactors[plateThickness.Value]) / a.PlatecoilMatlCode.ThermalConductivity.Convert(ThermalConductivityType.B_HFF);

                    double probAreaWidth;
                    if (a.IsLocked)
                    {
                        // Area in square feet is shell nozzle length times tube nozzle length over
                        // 144, e.g. 24 × 12 / 144 = 2 ft², or 4.52 ft² when locked with the 2.26
                        // factor.
                        probAreaWidth = gasSpaceWidthInt.Length *
                                        a.TubeNozzles[plateWidthInt].Length * 2.26 / 144; // Take into account PlateCoil correction factor
                    }
                    else
                    {
                        probAreaWidth = gasSpaceWidthInt.Length * a.TubeNozzles[plateWidthInt].Length / 144;
                    }

                    // Ordering Optimization - Height
                    try
                    {
                        // Any exception in this lookup is swallowed, leaving Tubes and Passes at
                        // their values from the previous candidate or at their defaults.
                        var plateWidth = PlatecoilCatalog.GetPlateWidths(a.ProductionLocation, a.IsDoublePipe, a.TubeNozzles[plateWidthInt].Unit, false);
                        var islistHcpWidths = new List<double>();
                        foreach (var pw in plateWidth)
                        {
                            islistHcpWidths.Add(pw.Length);
                        }

                        if (a.IsDoublePipe)
                        {
                            // The double-pipe path indexes the catalog widths with the tube
                            // nozzle's position, so it relies on TubeNozzles and the catalog list
                            // being in the same order.
                            nonRegen.Geometry.Passes = TubeSizing.ComputeRatedSize(a.ThermalResults.Code, (int)plateWidth[plateWidthInt].Length, a.IsDoublePipe);
                            nonRegen.Geometry.Tubes = TubeSizing.ComputeLimitFactor(a.ThermalResults.Code, (int)plateWidth[plateWidthInt].Length, a.IsDoublePipe);
                        }
                        else
                        {
                            // The single-wall path finds the nozzle length's position in the
                            // catalog widths; IndexOf returns -1 when the length is absent from
                            // that list.
                            nonRegen.Geometry.Tubes = PlatecoilCatalog.SmallSteps[islistHcpWidths.IndexOf(a.TubeNozzles[plateWidthInt].Length)];
                            nonRegen.Geometry.Passes = PlatecoilCatalog.LargeSteps[islistHcpWidths.IndexOf(a.TubeNozzles[plateWidthInt].Length)];
                        }
                    }
                    catch
                    {
                        // _ignored
                    }

                    nonRegen.Geometry.FlowArea = new Area(AreaType.FootSqrd, probAreaWidth);
                    // Clearance is Tubes × 3.3 in, and Pitch is twice the tube nozzle length plus
                    // 3.3 in, e.g. 12 in gives 27.3 in.
                    nonRegen.Geometry.Clearance = new Length(LengthType.Inch, nonRegen.Geometry.Tubes * gasSpaceWidth);
                    nonRegen.Geometry.Pitch = new Length(LengthType.Inch, 2 * a.TubeNozzles[plateWidthInt].Length + gasMinSpace);
                    nonRegen.Geometry.BaffleSpacing = new Length(LengthType.Inch, a.TubeNozzles[plateWidthInt].Length); // Ord width
                    // Height is (Tubes − 1) × 1.2 + Tubes × (shell nozzle length − 2), e.g. 3
                    // tubes and 24 in give 2.4 + 66 = 68.4 in.
                    nonRegen.Geometry.Height =
                        new Length(LengthType.Inch,
                            (nonRegen.Geometry.Tubes - 1) * baffleSpace + nonRegen.Geometry.Tubes *
                            (gasSpaceWidthInt.Length - gasClearance)); // Ord x-length
                    nonRegen.Geometry.TubeLength = new Length(LengthType.Inch, gasSpaceWidthInt.Length); // Ord y-height
                    // ShellLength is Passes times the shell nozzle length, e.g. 2 passes of 24 in
                    // give 48 in.
                    nonRegen.Geometry.ShellLength = new Length(LengthType.Inch,
                        nonRegen.Geometry.Passes * nonRegen.Geometry.TubeLength.Convert(LengthType.Inch)); // Ord y-height
                    // change is the catalog value for this plate thickness, converted from inches
                    // to feet and divided by the material's thermal conductivity in B_HFF.
                    nonRegen.Geometry.FoulingResistance = new HxResistance(HxResistanceType.H_FTF_BTU, change);

                    // Dispatch uses equality rather than flags: exactly Initial runs heat-up only,
                    // exactly Maintained runs maintenance only, and any other value runs both.
                    ProcessStream heatUpResult = null, maintainResult = null;

                    if (a.FluidData == FluidData.Initial)
                    {
                        heatUpResult = ComputeHeatUp(a, heatLoadRegen, regenMassFlow, regenVelocity, nonRegen, 0);
                    }
                    else if (a.FluidData == FluidData.Maintained)
                    {
                        maintainResult = ComputeMaintenance(a, heatLoadNonRegen, nonregenMassFlow, nonRegenVolocity, nonRegen, 0);
                    }
                    else
                    {
                        heatUpResult = ComputeHeatUp(a, heatLoadRegen, regenMassFlow, regenVelocity, nonRegen, 0);
                        maintainResult = ComputeMaintenance(a, heatLoadNonRegen, nonregenMassFlow, nonRegenVolocity, nonRegen, 0);

                        // The result with the smaller Sequence is rerun with the other's Sequence
                        // as platesPerPass, e.g. heat-up 3 and maintenance 5 reruns heat-up with
                        // 5, so both describe the same count.
                        if (heatUpResult.Sequence < maintainResult.Sequence)
                        {
                            heatUpResult = ComputeHeatUp(a, heatLoadRegen, regenMassFlow, regenVelocity, nonRegen, maintainResult.Sequence);
                        }
                        else if (heatUpResult.Sequence > maintainResult.Sequence)
                        {
                            maintainResult = ComputeMaintenance(a, heatLoadNonRegen, nonregenMassFlow, nonRegenVolocity, nonRegen, heatUpResult.Sequence);
                        }
                    }

                    // In combined mode only the heat-up result receives a volume flow.
                    if (heatUpResult != null)
                        heatUpResult.VolumeFlowRate = regenVolumeFlow;
                    else if (maintainResult != null)
                        maintainResult.VolumeFlowRate = nonregenVolumeFlow;

                    // Configure the most ideal arrangement of plates (initial)
                    if (a.FluidData == FluidData.Initial)
                    {
                        if (heatUpResult.IsSaturated)
                        {
                            var widthOfView = new Length(LengthType.Inch, 1.5);
                            var lengthOfChannel = new Length(LengthType.Inch, 1);
                            var idealPlatesPerPass = 1;
                            var remainingHeight = 0;

                            // Plates per pass iterator
                            do
                            {
                                // Starting at one plate, the loop adds plates while twice the
                                // height exceeds the stacked length and steps back once it does
                                // not, stopping when the integer quotient drops below 1.5; height
                                // 30 and length 24 give 36/2, then 12/3, then −12/2, ending at 2
                                // plates.
                                remainingHeight = (2 * gasSpaceHeight) - (int)Math.Round(gasSpaceWidthInt.Length * idealPlatesPerPass);
                                // Because the check at the top of the nozzle loop keeps the shell
                                // nozzle length no larger than gasSpaceHeight, the first step's
                                // remainingHeight is at least gasSpaceHeight.
                                if (remainingHeight > 0)
                                    idealPlatesPerPass++;
                                else
                                    idealPlatesPerPass--;
                            } while ((remainingHeight / idealPlatesPerPass) >= widthOfView.Convert(LengthType.Inch));

                            // For example Count 4 and 2 plates per pass give 2 passes, and a flow
                            // length of 45 in leaves 44 in, so 22 in per pass.
                            var numberOfPasses = (int)Math.Ceiling((double)nonRegen.Count / idealPlatesPerPass);
                            var width = nonRegenPlateFlowLength - (numberOfPasses - 1) * lengthOfChannel.Convert(LengthType.Inch);

                            // Non-flat, unlocked layouts are rejected when the tube nozzle is
                            // wider than one pass's share of the available width.
                            if (
                                (a.NozzleConfiguration != AreaCategory.Flat &&
                                 !a.IsLocked &&
                                 a.TubeNozzles[plateWidthInt].Length > width / numberOfPasses) ||
                                gasSpaceWidthInt.Length > gasSpaceHeight)
                            {
                                limits.Add(new LimitCondition(LimitCondition.LimitKind.WidthExceeded, (int)a.TubeNozzles[plateWidthInt].Length,
                                    (int)gasSpaceWidthInt.Length, false));
                                // continue moves on to the next plate thickness for the same
                                // nozzle pair.
                                continue;
                            }

                            sizingOutputs.Add(GenerateOutput(plateThickness, a.PlatecoilMatlCode, nonRegen,
                                heatUpResult,
                                maintainResult, a.ThermalResults));
                            // The first passing thickness ends the thickness loop, so each nozzle
                            // pair yields at most one costing, taken in TubeLengths order.
                            break;
                        }
                        else
                        {
                            // A failing heat-up records its active limit, and the next thickness
                            // is tried.
                            limits.Add(heatUpResult.ActiveLimit);
                        }
                    }
                    else if (a.FluidData == FluidData.Maintained) // Configure plate arrangement (nonregen)
                    {
                        if (maintainResult.IsSaturated)
                        {
                            var widthOfView = new Length(LengthType.Inch, 1.5);
                            var lengthOfChannel = new Length(LengthType.Inch, 1);
                            var idealPlatesPerPass = 1;
                            var remainingHeight = 0;

                            // Plates per pass iterator
                            do
                            {
                                // Unlike the heat-up branch, this truncates the length before
                                // multiplying, e.g. 24.5 × 2 gives 48 here but 49 there.
                                remainingHeight = (2 * gasSpaceHeight) - (int)gasSpaceWidthInt.Length * idealPlatesPerPass;
                                if (remainingHeight > 0)
                                    idealPlatesPerPass++;
                                else
                                    idealPlatesPerPass--;
                            } while ((remainingHeight / idealPlatesPerPass) >= widthOfView.Convert(LengthType.Inch));

                            var numberOfPasses = (int)Math.Ceiling((double)nonRegen.Count / idealPlatesPerPass);
                            var width = nonRegenPlateFlowLength - (numberOfPasses - 1) * lengthOfChannel.Convert(LengthType.Inch);

                            if (
                                (a.NozzleConfiguration != AreaCategory.Flat &&
                                 !a.IsLocked &&
                                 a.TubeNozzles[plateWidthInt].Length > width / numberOfPasses) ||
                                gasSpaceWidthInt.Length > gasSpaceHeight)
                            {
                                limits.Add(new LimitCondition(LimitCondition.LimitKind.WidthExceeded, (int)a.TubeNozzles[plateWidthInt].Length,
                                    (int)gasSpaceWidthInt.Length, false));
                                continue;
                            }

                            sizingOutputs.Add(GenerateOutput(plateThickness, a.PlatecoilMatlCode, nonRegen,
                                heatUpResult,
                                maintainResult, a.ThermalResults));
                            break;
                        }
                        else
                        {
                            limits.Add(maintainResult.ActiveLimit);
                        }
                    }
                    else
                    {
                        // Add all passing and failing items to the output
                        if (heatUpResult.IsSaturated && maintainResult.IsSaturated)
                        {
                            // Combined mode accepts a thickness when both results pass, with no
                            // plate-arrangement width check.
                            sizingOutputs.Add(GenerateOutput(plateThickness, a.PlatecoilMatlCode, nonRegen, heatUpResult,
                                maintainResult, a.ThermalResults));
                            break;
                        }

                        // When either result fails, both active limits are recorded, including the
                        // one from the passing result.
                        limits.Add(heatUpResult.ActiveLimit);
                        limits.Add(maintainResult.ActiveLimit);
                    }
                }
            }
        }

        // Sort and return
        var results = sizingOutputs;
        // Costings are ordered ascending by their Platecoil money value using the default
        // comparer; limits keep the order in which they were found.
        return new PlatecoilBatch(results.OrderBy(GetPlatecoil)
                .ToList(),
            limits);
    }

    /// <summary>
    /// Plate mass is area × 2 × the thickness's EconomyFactors value, divided by 2.26 when
    /// Header.IsHorizontal (set from IsLocked), so a locked 4.52 ft² gives the same mass as an
    /// unlocked 2 ft² would give at 1/2.26 scale; the locked volume factor equals 0.2 / 2.26.
    /// </summary>
    private static PlatecoilCosting GenerateOutput(Length plateThickness, MetalMatlCode platecoilMatl,
        ExchangerSpecification engineInput, ProcessStream heatUpCoolDownOutput, ProcessStream maintainOutput, ErrorDetail style)
    {
        double probAreaWidth = engineInput.Geometry.FlowArea.Convert(AreaType.FootSqrd);

        PlatecoilCosting output = new PlatecoilCosting()
        {
            Thickness = plateThickness,
            PlateMatlCode = platecoilMatl,
            PlateMass = ((engineInput.Header.IsHorizontal)
                ? new Mass(MassType.Pounds,
                    probAreaWidth * 2 / 2.26 * PlatecoilCatalog.EconomyFactors[plateThickness.Value]) // Platecoil
                : new Mass(MassType.Pounds,
                    probAreaWidth * 2 * PlatecoilCatalog.EconomyFactors[plateThickness.Value])), // No platecoil
            PlateVolume = new Volume(VolumeType.Gallons,
                probAreaWidth * ((engineInput.Header.IsHorizontal) ? 0.08849557522123895 : 0.1)),
            PrimaryDimensions = heatUpCoolDownOutput,
            SecondaryDimensions = maintainOutput,
            Results = style,
            ActiveRecord = engineInput
        };

        // The mean temperature comes from the first temperature pair (shell inlet and outlet),
        // while Fluids[0] is the tube fluid as Size orders it.
        var midTemp = (engineInput.Header.TemperatureInOuts[0].Inlet + engineInput.Header.TemperatureInOuts[0].Outlet) / 2;
        // For this fluid type the density comes from the named fluid in the RalriroFluid list at
        // zero mass vapor fraction; First throws if no fluid has that name.
        if (engineInput.Header.Fluids[0].IsFluidHackSteam)
        {
            output.TotalMass = new Mass(MassType.Pounds, output.PlateMass.Convert(MassType.Pounds)
                                       + output.PlateVolume.Convert(VolumeType.Gallons) *
                                       Fluids.RalriroFluid.GetFluids().First(a => a.Name == StringTable.tne(21629))
                                           .GetDensity(midTemp, new VaporFraction(VaporFractionType.Mass, 0))
                                           .Bulk.Convert(DensityType.LB_GAL));
        }
        else
        {
            // Total mass is plate mass plus plate volume in gallons times fluid density in lb/gal,
            // e.g. 40 lb + 0.2 gal × 8 lb/gal = 41.6 lb.
            output.TotalMass = new Mass(MassType.Pounds, output.PlateMass.Convert(MassType.Pounds)
                                      + output.PlateVolume.Convert(VolumeType.Gallons) *
                                      engineInput.Header.Fluids[0].GetDensity(midTemp,
                                          engineInput.Header.Fluids[0].GetVaporQuality(midTemp)).Bulk
                                          .Convert(DensityType.LB_GAL));
        }

        return output;
    }

    /// <summary>
    /// Input already completed calculation for heatload, mass flow, velocity
    /// Updates underlying resistance calculation and provides results for maintenance (nonregen)
    /// </summary>
    /// <returns>ProcessStream of maintenance heating</returns>
    private static ProcessStream ComputeMaintenance(ExchangerInputs a, HeatUnit heatLoad, MassFlow massFlow, Velocity velocity, ExchangerSpecification input, int platesPerPass)
    {
        // The second stream's mass flow is reset to a default MassFlow on every call.
        input.Header.PrimaryHeatUnit = heatLoad;
        input.Header.MassFlows = new[] { massFlow, new MassFlow() };
        input.Header.ShellVelocity = velocity;

        // These dimensions are reapplied from the input, replacing the non-vertical Height set
        // earlier in Size.
        input.Material.Depth = a.TubePitch;
        input.Material.Height = a.BaffleSpacing;
        input.Material.Diameter = a.ShellThickness;

        // The tube stream now enters at the tube outlet temperature, or at the fouling temperature
        // when cleanable; ComputeHeatUp restores both tube temperatures, so call order does not
        // leak this change.
        input.Header.TemperatureInOuts[1].Inlet = a.IsCleanable == false ? a.TubeOutletTemperature : a.FoulingTemperature;
        // platesPerPass is 0 on a first call and the other result's Sequence on a rerun.
        input.Count = platesPerPass;

        // The shared specification carries this flag between calls, so each compute method must
        // set it.
        input.Header.IsVaporized = true;
        return CalculationRunner.Calculate(input);
    }

    /// <summary>
    /// Input already completed calculation for heatload, mass flow, velocity
    /// Updates underlying resistance calculation and provides results for heatup/cooldown (regen)
    /// </summary>
    /// <returns>ProcessStream of heatupcooldown</returns>
    private static ProcessStream ComputeHeatUp(ExchangerInputs a, HeatUnit heatLoad, MassFlow massFlow, Velocity velocity, ExchangerSpecification input, int platesPerPass)
    {
        input.Header.PrimaryHeatUnit = heatLoad;
        input.Material.Height = a.BaffleSpacing;
        // Both tube temperatures are reset to the input values, undoing any inlet change left by
        // ComputeMaintenance on the shared specification.
        input.Header.TemperatureInOuts[1].Outlet = a.TubeOutletTemperature;

        input.Header.MassFlows = new[] { massFlow, new MassFlow() };
        input.Material.Depth = a.TubePitch;
        input.Header.ShellVelocity = velocity;
        input.Count = platesPerPass;

        input.Header.TemperatureInOuts[1].Inlet = a.TubeInletTemperature;
        input.Material.Diameter = a.ShellThickness;
        input.Header.IsVaporized = false;

        return CalculationRunner.Calculate(input);
    }

    /// <summary>
    /// b receives the usable height in whole inches and c the flow length, FinHeight in inches
    /// minus 3; Convert.ToInt32 rounds to nearest, so FinHeight 40.6 gives 38.
    /// </summary>
    private static void GetAvailableSpace(ExchangerInputs a, out int b, out int c)
    {
        if (StateExtensions.IsUsable(a.NozzleConfiguration))
        {
            if (a.NozzleConfiguration != AreaCategory.Vertical)
            {
                if (a.IsLocked)
                {
                    b = Convert.ToInt32(a.ShellThickness.Convert(LengthType.Inch));
                    b -= 24;
                }
                else
                {
                    // An unlocked layout uses half the circumference, e.g. 48 in gives
                    // round(75.40) − 3 = 72.
                    b = Convert.ToInt32(a.ShellThickness.Convert(LengthType.Inch) * Math.PI / 2);
                    b -= 3;
                }
            }
            else if (a.IsLocked)
            {
                b = Convert.ToInt32(a.TubePitch.Convert(LengthType.Inch));
            }
            else
            {
                b = Convert.ToInt32(a.ShellThickness.Convert(LengthType.Inch) * Math.PI / 2);
                b -= 3;
            }
        }
        else
        {
            // Shapes that are not usable take the larger of TubeWallThickness and ShellThickness,
            // minus 3 in.
            b = (a.TubeWallThickness >= a.ShellThickness)
                ? Convert.ToInt32(a.TubeWallThickness.Convert(LengthType.Inch))
                : Convert.ToInt32(a.ShellThickness.Convert(LengthType.Inch));

            b -= 3;
        }

        c = Convert.ToInt32(a.FinHeight.Convert(LengthType.Inch) - 3);
    }

    /// <summary>
    /// Load is mass flow in lb/h × shell fluid specific heat at the fouling temperature × |fouling
    /// − tube outlet| in °F, e.g. 1000 × 1 × |180 − 60| = 120000 BTU.
    /// </summary>
    private static HeatUnit ComputeCleaningHeatLoad(ExchangerInputs a, Volume b)
    {
        var tempStart = a.FoulingTemperature.Convert(TemperatureType.Fahrenheit);
        var tempEnd = a.TubeOutletTemperature.Convert(TemperatureType.Fahrenheit);
        var heatVal = a.ShellFluid.GetSpecificHeat(a.FoulingTemperature, a.ShellFluid.GetVaporQuality(a.FoulingTemperature)).Bulk.Convert(SpecificHeatType.BT_LBF);
        var avgdens = a.ShellFluid.GetDensity(a.FoulingTemperature, a.ShellFluid.GetVaporQuality(a.FoulingTemperature)).Bulk.Convert(DensityType.LB_FT3);
        return new HeatUnit(
            HeatUnitType.BTU,
            a.MassFlowRate.Convert(MassFlowType.PoundsPerHour) * heatVal * Math.Abs((tempStart) - (tempEnd))
        );
    }

    /// <summary>
    /// Velocity in ft/s is mass flow in lb/h / (density × passes ratio × area) / 3600; with 3600
    /// lb/h, 62.4 lb/ft³, ratio 1 and 0.00222 ft² this gives about 7.22.
    /// </summary>
    private static Velocity ComputeVelocity(ExchangerInputs a, MassFlow b, Area c, int d)
    {
        var plateWidths = PlatecoilCatalog.GetPlateWidths(a.ProductionLocation, a.IsDoublePipe, a.TubeNozzles[d].Unit, false);
        var isListHcpWidths = new List<double>();
        foreach (var width in plateWidths)
        {
            isListHcpWidths.Add(width.Length);
        }

        // The ratio is rated size over limit factor for double pipe, otherwise LargeSteps over
        // SmallSteps at the catalog index; single coils replace it with 1.
        var tempPpp = (a.IsDoublePipe)
            ? TubeSizing.ComputeRatedSize(a.ThermalResults.Code, (int) plateWidths[d].Length, a.IsDoublePipe) / TubeSizing.ComputeLimitFactor(a.ThermalResults.Code, (int) plateWidths[d].Length, a.IsDoublePipe)
            : PlatecoilCatalog.LargeSteps[isListHcpWidths.IndexOf(a.TubeNozzles[d].Length)] / PlatecoilCatalog.SmallSteps[isListHcpWidths.IndexOf(a.TubeNozzles[d].Length)];

        var densityOfWater = a.TubeFluid.GetDensity(a.ShellInletTemperature, a.TubeFluid.GetVaporQuality(a.ShellInletTemperature)).Bulk.Convert(DensityType.LB_FT3);
        return new Velocity(VelocityType.FeetPerSec,
            b.Convert(MassFlowType.PoundsPerHour) / (densityOfWater *
                                                     ((a.IsSingleCoil) ? 1 : tempPpp) *
                                                     c.Convert(AreaType.FootSqrd)) /
            3600);
    }

    /// <summary>
    /// Steam divides the load by specific heat alone; other fluids also divide by the shell
    /// temperature difference, e.g. 120000 BTU / (1 × 40 °F) = 3000 lb/h.
    /// </summary>
    private static MassFlow ComputeMassFlow(ExchangerInputs a, HeatUnit b, Volume c)
    {
        // Specific heat is the tube fluid's at the shell inlet temperature; equal shell inlet and
        // outlet temperatures make the non-steam divisor zero.
        var heatVal = a.TubeFluid.GetSpecificHeat(a.ShellInletTemperature, a.TubeFluid.GetVaporQuality(a.ShellInletTemperature))
            .Bulk.Convert(SpecificHeatType.BT_LBF);

        if (a.TubeFluid.IsFluidHackSteam)
        {
            var heatVal2 = a.TubeFluid.GetSpecificHeat(a.ShellInletTemperature, a.TubeFluid.GetVaporQuality(a.ShellInletTemperature))
                .Bulk.Convert(SpecificHeatType.BT_LBF);
            return new MassFlow(MassFlowType.PoundsPerHour,
                b.Convert(HeatUnitType.BTU) / heatVal2);
        }

        var avgdens = a.ShellFluid.GetDensity(a.TubeInletTemperature, a.ShellFluid.GetVaporQuality(a.TubeInletTemperature))
            .Bulk.Convert(DensityType.LB_FT3);
        return new MassFlow(MassFlowType.PoundsPerHour,
            b.Convert(HeatUnitType.BTU) / (heatVal *
                                           Math.Abs(a.ShellInletTemperature.Convert(TemperatureType.Fahrenheit) - a.ShellOutletTemperature.Convert(TemperatureType.Fahrenheit))));
    }

    /// <summary>
    /// Calculates convection coefficients
    /// </summary>
    /// <param name="a">Reynolds Number</param>
    /// <param name="b">Prandtl Number</param>
    /// <returns>Calculated convection coefficient</returns>
    private static double ComputeConvectionCoefficient(double a, double b, bool c)
    {
        float x = 0;
        if (c)
        {
            if (a < 4000)
            {
                x = (float)(0.3 + 0.62 * Math.Pow(a, 0.5) * Math.Pow(b, .333) /
                            Math.Pow(1 + Math.Pow(0.4 / b, 0.6666),
                                0.25));
            }
            else if (a * b == 0.2F)
            {
                x = (float)(1 / (0.8237 - Math.Log(a * b)));
            }
            else if (a > 2E+4 && a < 4E+5)
            {
                // This branch multiplies the a < 4000 expression by an extra (1 + sqrt(a /
                // 282000)) factor.
                x = (float)(0.3 + 0.62 * Math.Pow(a, 0.5) * Math.Pow(b, .333) /
                            Math.Pow(1 + Math.Pow(0.4 / b, 0.6666),
                                0.25) * (1 + Math.Pow(a / 282000, 0.5)));
            }
        }
        else
        {
            if (a < 5E+5)
            {
                x = (float)(0.664 * Math.Pow(a, .5) * Math.Pow(b, .333));
            }
            else if (a >= 5E+5 && a <= 1E+7 && b >= .6 && b <= 60)
            {
                x = (float)(0.037 * Math.Pow(a, 0.8) * Math.Pow(b, .333));
            }
        }

        return x;
    }

    /// <summary>
    /// Key selector for the final ordering in Size.
    /// </summary>
    private static Money GetPlatecoil(PlatecoilCosting a)
    {
        return a.Platecoil;
    }

    private enum SizingMode
    {
        Default = 0,
        Alternate = 1,
        Fallback = 2
    }
}
