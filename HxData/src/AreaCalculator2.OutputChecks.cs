/*
 * Post-calculation checks and weight estimates for a plate heat exchanger result held in a
 * ModelOutput. The two velocity checks look at each of the two sides and add warnings to
 * output.Messages without stopping the calculation. The channel-capacity and cost checks throw
 * CalculationException2 to reject the design. The temperature check only returns a flag. The two
 * weight helpers turn fixed per-model dimensions and the shell material density into kilogram
 * masses. No method here depends on another having run first; the message checks only append to
 * the shared output.Messages list.
 */
using System;
using System.Linq;
using Common;
using HxData.Model;
using Measurements;

public partial class AreaCalculator2 : CalculatorBase<ExchangerSpecification, CalculationResult3>
{
		/// <summary>
		/// Warns when a side's channel velocity falls below the recommended minimum.
		/// </summary>
		/// <param name="output">Model output containing hot and cold side results.</param>
        private static void CheckVelocityLimits(ModelOutput output)
        {
            // The fixed lower limit is 0.1 m/s, and it is later shown in the message in m/s,
            // whatever unit the side reports.
            Measurements.Velocity minimumVelocity = new Measurements.Velocity(Measurements.VelocityType.MeterPerSec, 0.1);

            // Indices 0 and 1 are the two sides; the hot one is identified through
            // Specification.HotSideIndex.
            for (int j = 0; j < 2; j++)
            {
                // Both qualities are converted to mass fraction with the side's own fluid, so the
                // equality test below compares like with like.
                double vfsi = output.Performance.Sides[j].InletVaporQuality.Convert(Measurements.VaporFractionType.Mass, output.Specification.Sides[j].Fluid), vfsp = output.Performance.Sides[j].OutletVaporQuality.Convert(Measurements.VaporFractionType.Mass, output.Specification.Sides[j].Fluid);

                //Phase change with known vapor fractions is not checked
                if (vfsi != vfsp && !output.Performance.Sides[j].InletVaporQuality.IsValueOpen && !output.Performance.Sides[j].OutletVaporQuality.IsValueOpen)
                    continue;

                // Written as a negated less-than, so a side whose velocity equals the minimum is
                // not reported.
                if (!(output.Performance.Sides[j].ChannelVelocity < minimumVelocity))
                    continue;

                bool isHotSide = output.Specification.HotSideIndex == j;
                // First throws InvalidOperationException when no nozzle in the list matches the
                // predicate, so a missing inlet nozzle stops the check with an exception.
                Nozzle2 inletNozzle = isHotSide ? output.Design.NozzleList.First(IsHotInletFlowAlt) : output.Design.NozzleList.First(IsColdInletFlowAlt);

                string messageFormat = StringTable.GetText2(89033);
                string messageSuffix = StringTable.GetText2(89195);
                string sideName = StringTable.GetText2(isHotSide ? 88614 : 88618);
                string otherSideName = StringTable.GetText2(isHotSide ? 88618 : 88614);
                // thisIndex and otherIndex let the message quote the velocity of the flagged side
                // next to that of the opposite side.
                int thisIndex = isHotSide ? output.Specification.HotSideIndex : output.Specification.ComplementSideIndex;
                int otherIndex = isHotSide ? output.Specification.ComplementSideIndex : output.Specification.HotSideIndex;

                // Both velocities are converted to the unit of side j's channel velocity so the
                // two numbers in the message share one unit.
                var unit = output.Performance.Sides[j].ChannelVelocity.MeasurementUOM;
                string velocity = output.Performance.Sides[thisIndex].ChannelVelocity.Convert(unit).ToString(StringTable.GetText2(89199));
                string otherVelocity = output.Performance.Sides[otherIndex].ChannelVelocity.Convert(unit).ToString(StringTable.GetText2(89199));

                // The format arguments are, in order: this velocity, this side's name, the other
                // velocity, the other side's name, the minimum in m/s and a suffix text.
                output.Messages.Add(new ValidationMessage(string.Format(messageFormat, velocity, sideName, otherVelocity, otherSideName, minimumVelocity.Convert(Measurements.VelocityType.MeterPerSec), messageSuffix), MessageSeverity.Warning, MessageCategory.Configuration));

                // Each low-velocity side adds one warning plus these two information messages, so
                // up to six messages can come from both sides.
                output.Messages.Add(new ValidationMessage(StringTable.GetText2(89205), MessageSeverity.Information, MessageCategory.Configuration));
                output.Messages.Add(new ValidationMessage(StringTable.GetText2(89288), MessageSeverity.Information, MessageCategory.Configuration));
			}
        }

		/// <summary>
		/// Checks fluid velocities within specified criteria to ensure they're valid for sizing.
		/// </summary>
		/// <param name="output">Model output containing hot and cold side velocities.</param>
        private static void CheckFlowVelocities(ModelOutput output)
        {
            // The three flags are assigned anew on every side that gets past the phase-change
            // filter, so values never carry over from the previous side.
            bool channelError, nozzleError, portError;

            for (int i = 0; i < 2; i++)
            {
                //Only sides without phase change are checked
                if (output.Performance.Sides[i].InletVaporQuality.Convert(Measurements.VaporFractionType.Mass, output.Specification.Sides[i].Fluid) != output.Performance.Sides[i].OutletVaporQuality.Convert(Measurements.VaporFractionType.Mass, output.Specification.Sides[i].Fluid))
                    continue;

                var side = output.Performance.Sides[i];
                // Fully vapor means the specified inlet and outlet qualities are both exactly 1;
                // any other value, even 0.999, uses the liquid limits unless the fluid itself is a
                // gas.
                bool fullyVapor = output.Specification.Sides[i].InletVaporQuality.Value == 1d && output.Specification.Sides[i].OutletVaporQuality.Value == 1d;

                if (output.Specification.Sides[i].Fluid.IsGas || fullyVapor)
                {
                    channelError = side.ChannelVelocity > output.Specification.MaxChannelVelocityGas;
                    // The nozzle flag is raised when either the inlet or the outlet nozzle exceeds
                    // the limit; a velocity equal to the limit passes because the test is strict.
                    nozzleError = side.InletNozzleVelocity > output.Specification.MaxNozzleVelocityGas || side.OutletNozzleVelocity > output.Specification.MaxNozzleVelocityGas;
                    portError = side.InletPortVelocity > output.Specification.MaxPortVelocityGas || side.OutletPortVelocity > output.Specification.MaxPortVelocityGas;
                }
                else
                {
                    channelError = side.ChannelVelocity > output.Specification.MaxChannelVelocityLiquid;
                    nozzleError = side.InletNozzleVelocity > output.Specification.MaxNozzleVelocityLiquid || side.OutletNozzleVelocity > output.Specification.MaxNozzleVelocityLiquid;
                    portError = side.InletPortVelocity > output.Specification.MaxPortVelocityLiquid || side.OutletPortVelocity > output.Specification.MaxPortVelocityLiquid;
                }

                // The side name is chosen by comparing the loop index with HotSideIndex, so the
                // side that is not the hot side gets the other name.
                string sideName = output.Specification.HotSideIndex == i ? StringTable.GetText2(88614) : StringTable.GetText2(88618);

                // The three flags are reported independently, so one side can add up to three
                // velocity warnings.
                if (channelError)
                {
                    output.Messages.Add(new ValidationMessage(string.Format(StringTable.GetText2(89387), sideName), MessageSeverity.Warning, MessageCategory.Velocity));
                }

                if (nozzleError)
                {
                    output.Messages.Add(new ValidationMessage(string.Format(StringTable.GetText2(89444), sideName), MessageSeverity.Warning, MessageCategory.Velocity));
                }

                if (portError)
                {
                    output.Messages.Add(new ValidationMessage(string.Format(StringTable.GetText2(89500), sideName), MessageSeverity.Warning, MessageCategory.Velocity));
                }
            }
        }

        /// <summary>
        /// Checks if there are sufficient passes to accommodate the required channels of an all-welded model
        /// </summary>
        /// <param name="output">Model output to check.</param>
        /// <param name="calculator">Calculator providing the minimum plate counts.</param>
        private static void CheckChannelCapacity(ModelOutput output, PlateExchangerCalculator calculator)
        {
            // The counter is linked to the whole output so it can tell whether a nozzle position
            // carries more than one flow.
            NozzleFlowCounter counter = new NozzleFlowCounter();
            counter.Assembly = output;

            Model model = output.Selection.ModelComb.Model;
            // Models that are not all-welded leave the check without any test or exception.
            if (!model.IsAllWelded)
                return;

            Nozzle2 firstNozzle, secondNozzle;
            // The Third predicates are used when the hot side is Side1 and the Fourth ones
            // otherwise. The pair is ordered as hot then cold inlet in the first case and cold
            // then hot in the second, and nozzleSizes[j] is read in that order for side j.
            if (output.Specification.HotSide == HeatExchangerSide.Side1)
            {
                firstNozzle = output.Design.NozzleList.First(IsHotInletFlowThird);
                secondNozzle = output.Design.NozzleList.First(IsColdInletFlowThird);
            }
            else
            {
                secondNozzle = output.Design.NozzleList.First(IsHotInletFlowFourth);
                firstNozzle = output.Design.NozzleList.First(IsColdInletFlowFourth);
            }

            string[] nozzleSizes = { firstNozzle.NominalSize.nominalSize, secondNozzle.NominalSize.nominalSize };
            // One minimum plate count per side. It is scaled below into the plate count the design
            // must reach.
            int[] pass = calculator.ComputeMinPlateCounts();

            for (int j = 0; j < 2; j++)
            {
                // A side is skipped when its minimum is zero or negative. A SuperMax side is also
                // skipped when its first channel constant name ends with the table text.
                if ((model.FamilyCode.Code == FamilyCodes.SuperMax && output.Performance.ChnlCombination.ChnlConstantNames[j][0].EndsWith(StringTable.GetText2(10196))) || pass[j] <= 0)
                    continue;

                // Example: a minimum of 10 with passes {2, 1} becomes 10 × 3 = 30.
                pass[j] *= output.Performance.Sides[j].NoOfPasses.Sum();

                Common.NozzleFlow[] nf;
                if (j == output.Specification.HotSideIndex)
                    nf = new Common.NozzleFlow[] { Common.NozzleFlow.HotInlet, Common.NozzleFlow.HotOutlet };
                else
                    nf = new Common.NozzleFlow[] { Common.NozzleFlow.ColdInlet, Common.NozzleFlow.ColdOutlet };

                // If the inlet or outlet nozzle position of this side counts multiple flows, the
                // requirement doubles, e.g. 30 becomes 60.
                if (nf.Any(counter.CountsMultipleFlows))
                    pass[j] *= 2;

                // Continuing the example, a design with 50 plates is rejected because 50 < 60; the
                // message quotes the nozzle size and the required count.
                if (output.Design.PlateCount < pass[j])
                {
                    throw new CalculationException2(ErrorCode.InsufficientNozzles, string.Format(StringTable.GetText2(89554), nozzleSizes[j], pass[j]));
                }
            }
        }

        /// <summary>
        /// Compares the design cost with the threshold value of the user setting
        /// </summary>
        /// <param name="output">Model output containing the design cost.</param>
        /// <param name="context">Data context holding settings and currencies.</param>
        private static void CheckCostThreshold(ModelOutput output, DataContext context)
        {
            double globalLimit;
            bool isWithinLimit;
            Setting setting;

            // All-welded and other models read different settings; both are parsed the same way.
            if (output.Selection.ModelComb.Model.IsAllWelded)
                setting = SettingExtensions.GetSetting(context.Settings, StringTable.GetText2(23533));
            else
                setting = SettingExtensions.GetSetting(context.Settings, StringTable.GetText2(23516));

            // The setting value holds the limit before the first ';' and a currency description
            // after it.
            string[] settingValues = setting.value.Split(new char[] { ';' });
            globalLimit = System.Convert.ToDouble(settingValues[0], CredentialHelpers.DefaultCulture);

            // A negative limit turns the check off, and a limit of zero rejects every design. Only
            // a positive limit reads the currency field, so a value with no ';' fails only then.
            if (globalLimit < 0)
            {
                isWithinLimit = true;
            }
            else if (globalLimit == 0)
            {
                isWithinLimit = false;
            }
            else
            {
                // The price is converted to the currency whose description equals the second
                // field; First throws if none matches. Because the test is strict, a cost exactly
                // equal to the limit is rejected.
                double cost = output.Design.TotalPrice.Price.Convert(context.Currencies.First(c => c.description == settingValues[1]));
                isWithinLimit = cost < globalLimit;
            }

            if (!isWithinLimit)
            {
                throw new CalculationException2(ErrorCode.SettingLimitExceeded, StringTable.GetText2(89590));
            }
        }

        /// <summary>
        /// Checks whether the temperature approach between hot and cold side is below 1 °F.
        /// </summary>
        /// <param name="output">Model output containing the side temperatures.</param>
        /// <returns>True if one of the temperature approaches is below the minimum.</returns>
        private static bool IsTemperatureDifferenceSafe(ModelOutput output)
        {
            // 1 °F as a temperature difference in °C
            const double minimumApproach = 0.5555555555555556;

            // All four temperatures are taken in °C so their differences can be compared with the
            // constant, which is 5/9 of a kelvin.
            double hotInlet = output.Performance.Sides[output.Specification.HotSideIndex].Inlet.Convert(Measurements.TemperatureType.Celsius);
            double hotOutlet = output.Performance.Sides[output.Specification.HotSideIndex].Outlet.Convert(Measurements.TemperatureType.Celsius);
            double coldInlet = output.Performance.Sides[output.Specification.ComplementSideIndex].Inlet.Convert(Measurements.TemperatureType.Celsius);
            double coldOutlet = output.Performance.Sides[output.Specification.ComplementSideIndex].Outlet.Convert(Measurements.TemperatureType.Celsius);

            // In co-current flow the inlets face each other, as do the outlets. Otherwise the hot
            // inlet is paired with the cold outlet and the hot outlet with the cold inlet.
            if (output.Specification.FlowDirectionFluid == Common.FlowDirectionFluid.CoCurrent)
                return hotInlet - coldInlet < minimumApproach || hotOutlet - coldOutlet < minimumApproach;

            // Example: hot 80→40 °C and cold 20→79.8 °C give 80 − 79.8 = 0.2 < 0.556, so the
            // result is true.
            return hotInlet - coldOutlet < minimumApproach || hotOutlet - coldInlet < minimumApproach;
        }

		/// <summary>
		/// Estimates clamping plate weight based on hardcoded plate dimensions.
		/// </summary>
		/// <param name="model">Target Model.</param>
		/// <param name="totalNoOfPlates">Total number of plates in the core.</param>
		/// <param name="shellMatl">Shell material.</param>
		/// <returns>The estimated weight of the clamping plates.</returns>
        private static Mass GetClampingPlateWeight(Model model, int totalNoOfPlates, MetalMatlCode shellMatl)
        {
            // Models missing from the switch keep these constructor-built length and area values.
            // So do plate counts beyond the top band of models 55, 75 and 100/101.
            Length plateLength = new Length(LengthType.MilliMeter);
            Area plateArea = new Area(AreaType.MeterSqrd);
            // Instantiate constant clamping plates dimensions probable
            switch (model.model)
            {
                // The thickness of model 17 steps from 5 mm to 8 mm above 100 plates.
                case 17:
                    if (totalNoOfPlates <= 100)
                        plateLength = new Length(LengthType.Meter, 0.005);
                    else
                        plateLength = new Length(LengthType.Meter, 0.008);
                    plateArea = new Area(AreaType.MeterSqrd, 0.027347);
                    break;
                // Models 30 and 40 share the thickness bands and differ only in plate area.
                case 30:
                case 40:
                    if (totalNoOfPlates <= 300)
                        plateLength = new Length(LengthType.Meter, 0.016);
                    else
                        plateLength = new Length(LengthType.Meter, 0.02);
                    if (model.model == 30)
                        plateArea = new Area(AreaType.MeterSqrd, 0.076167);
                    else
                        plateArea = new Area(AreaType.MeterSqrd, 0.191499);
                    break;
                // Model 55 has no branch above 804 plates, so such counts keep the initial length.
                case 55:
                    if (totalNoOfPlates <= 300)
                        plateLength = new Length(LengthType.Meter, 0.016);
                    else if (totalNoOfPlates > 300 && totalNoOfPlates <= 804)
                        plateLength = new Length(LengthType.Meter, 0.02);
                    plateArea = new Area(AreaType.MeterSqrd, 0.256959);
                    break;
                // Model 75 has three thickness bands, 16, 20 and 30 mm, split at 100 and 200
                // plates.
                case 75:
                    if (totalNoOfPlates <= 100)
                        plateLength = new Length(LengthType.Meter, 0.016);
                    else if (totalNoOfPlates > 100 && totalNoOfPlates <= 200)
                        plateLength = new Length(LengthType.Meter, 0.02);
                    else if (totalNoOfPlates > 200 && totalNoOfPlates <= 804)
                        plateLength = new Length(LengthType.Meter, 0.03);
                    plateArea = new Area(AreaType.MeterSqrd, 0.448965);
                    break;
                // Models 100 and 101 share the thickness bands of 20, 30 and 40 mm and differ only
                // in area.
                case 100:
                case 101:
                    if (totalNoOfPlates <= 100)
                        plateLength = new Length(LengthType.Meter, 0.02);
                    else if (totalNoOfPlates > 100 && totalNoOfPlates <= 200)
                        plateLength = new Length(LengthType.Meter, 0.03);
                    else if (totalNoOfPlates > 200 && totalNoOfPlates <= 804)
                        plateLength = new Length(LengthType.Meter, 0.04);
                    if (model.model == 101)
                        plateArea = new Area(AreaType.MeterSqrd, 0.944639);
                    else
                        plateArea = new Area(AreaType.MeterSqrd, 0.789341);
                    break;
            }
            // Example: model 17 with 80 plates gives 0.027347 m² × 0.005 m = 0.000136735 m³, which
            // at 8000 kg/m³ is about 1.09 kg. The result is one area-times-thickness volume, not
            // multiplied by a plate count.
            double volume = plateArea.Convert(AreaType.MeterSqrd) * plateLength.Convert(LengthType.Meter);
            // Density is converted to kg/m³ so that the m³ volume gives kilograms directly.
            return new Mass(MassType.KiloGrams, volume * shellMatl.Density.Convert(Measurements.DensityType.KG_MT3));
        }
		/// <summary>
		/// Estimates tirod weight based on hardcoded tirod dimensions.
		/// </summary>
		/// <param name="model">Target Model.</param>
		/// <param name="shellLength">Effective length of the shell.</param>
		/// <param name="shellMatl">Shell material.</param>
		/// <returns>The estimated total weight of the tirods.</returns>
        private static Mass GetTirodWeight(Model model, Length shellLength, MetalMatlCode shellMatl)
        {
            Length tirodDiameter = new Length(LengthType.Meter);
            // tirodCount starts at zero, so a model not listed in the switch yields zero mass
            // whatever the diameter.
            int tirodCount = 0;
            double volume;
            double tirodCrossArea;

            // Instantiate constant tirod dimensions probable.
            switch (model.model)
            {
                case 17:
                    tirodDiameter = new Length(LengthType.Meter, 0.01);
                    tirodCount = 6;
                    break;
                case 30:
                    tirodDiameter = new Length(LengthType.Meter, 0.01);
                    tirodCount = 6;
                    break;
                case 40:
                    tirodDiameter = new Length(LengthType.Meter, 0.01);
                    tirodCount = 6;
                    break;
                case 55:
                    tirodDiameter = new Length(LengthType.Meter, 0.016);
                    tirodCount = 8;
                    break;
                case 75:
                    tirodDiameter = new Length(LengthType.Meter, 0.016);
                    tirodCount = 10;
                    break;
                case 100:
                case 101:
                    tirodDiameter = new Length(LengthType.Meter, 0.03);
                    tirodCount = 10;
                    break;
            }
			
            // Circle area from the diameter, πd²/4; for 16 mm this is about 0.000201 m².
            tirodCrossArea = Math.PI * Math.Pow(tirodDiameter.Convert(LengthType.Meter), 2) / 4;
            // Example: model 55 with a 1 m shell gives 0.000201 × 1 × 8 ≈ 0.001608 m³, about 12.6
            // kg at 7850 kg/m³.
            volume = tirodCrossArea * shellLength.Convert(LengthType.Meter) * tirodCount;
            return new Mass(MassType.KiloGrams, volume * shellMatl.Density.Convert(Measurements.DensityType.KG_MT3));
        }
}
