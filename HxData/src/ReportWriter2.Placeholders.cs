/*
 * Fills placeholder tokens in one report text line with values from a heat exchanger model output.
 * Each method looks up its tokens in StringTable by numeric id, replaces them and returns the new
 * string, so calls can be chained on the same line. Rating and back-calculation runs take values
 * from the solved results in hx.Performance; other run types mostly use hx.Input. HotSideIndex and
 * ComplementSideIndex select the sides, and a Heating intended use makes the complement side the
 * one reported.
 */
using System;
using System.Windows.Forms;
using Common;
using iTextSharp.text;
using iTextSharp.text.pdf;

public static partial class ReportWriter2
{
    #region PDF Write Methods

    /// <summary>
    /// Replaces the pressure drop placeholders of the hot and cold sides.
    /// </summary>
    private static string ApplyPressureDrops(ModelOutput hx, string line)
    {
        double hotGuess, coldGuess;
        string hotUnits, coldUnits;
        // These are StringTable ids for placeholder tokens. The two steam ids name tokens that are
        // deleted rather than filled with a value.
        const int CavHot = 46024;
        const int CavCold = 46046;
        const int CavHotSteam = 46069;
        const int CavColdSteam = 46092;
        int hot = hx.Input.HotSideIndex;
        int cold = hx.Input.ComplementSideIndex;

        // There are three cases. If neither side is steam, both values are filled. If the hot side
        // is steam, its token is removed and only the cold value is written. Otherwise the cold
        // side is steam, so the hot value is written and the cold steam token is removed. When
        // both sides are steam, the hot-steam branch runs.
        if (!hx.Input.Sides[hot].Fluid.IsFluidHackSteam &&
            !hx.Input.Sides[cold].Fluid.IsFluidHackSteam)
        {
            // Rating and back-calculation runs report the solved pressure drop from the results.
            // Other run types report the side's allowed pressure drop instead.
            if (hx.Input.RunType == Common.RunType.BackCalculation ||
                                    hx.Input.RunType == Common.RunType.Rating)
            {
                // The value is converted to the active unit system's pressure drop units, which
                // also supply the unit text shown after the number.
                ConvertPressureValue(hx.Performance.Sides[hot].PressureDrop, ActiveUnitSystem.DefaultPressureDrops, out hotGuess, out hotUnits);
                // The hot and cold values use different label formats: ValueWithUnits for hot and
                // ValueWithUnitsAsComparison for cold.
                line = line.Replace(StringTable.GetText2(CavHot), string.Format(Labels.ValueWithUnits, NumberFormat2.FormatNumber(hotGuess, 2, hotUnits)));

                ConvertPressureValue(hx.Performance.Sides[cold].PressureDrop, ActiveUnitSystem.DefaultPressureDrops, out coldGuess, out coldUnits);
                line = line.Replace(StringTable.GetText2(CavCold), string.Format(Labels.ValueWithUnitsAsComparison, NumberFormat2.FormatNumber(coldGuess, 2, coldUnits)));
            }
            else
            {
                ConvertPressureValue(hx.Input.Sides[hot].AllowedPressureDrop, ActiveUnitSystem.DefaultPressureDrops, out hotGuess, out hotUnits);
                line = line.Replace(StringTable.GetText2(CavHot), string.Format(Labels.ValueWithUnits, NumberFormat2.FormatNumber(hotGuess, 2, hotUnits)));

                ConvertPressureValue(hx.Input.Sides[cold].AllowedPressureDrop, ActiveUnitSystem.DefaultPressureDrops, out coldGuess, out coldUnits);
                line = line.Replace(StringTable.GetText2(CavCold), string.Format(Labels.ValueWithUnitsAsComparison, NumberFormat2.FormatNumber(coldGuess, 2, coldUnits)));
            }
        }
        else if (hx.Input.Sides[hot].Fluid.IsFluidHackSteam)
        {
            // The CavHot token is left untouched in this branch; only the steam token is cleared.
            line = line.Replace(StringTable.GetText2(CavHotSteam), string.Empty);

            if (hx.Input.RunType == Common.RunType.BackCalculation ||
                                hx.Input.RunType == Common.RunType.Rating)
            {
                ConvertPressureValue(hx.Performance.Sides[cold].PressureDrop, ActiveUnitSystem.DefaultPressureDrops, out coldGuess, out coldUnits);
                // With only one side reported, the cold value uses SingleValueWithUnits instead of
                // the comparison format.
                line = line.Replace(StringTable.GetText2(CavCold), string.Format(Labels.SingleValueWithUnits, NumberFormat2.FormatNumber(coldGuess, 2, coldUnits)));
            }
            else
            {
                ConvertPressureValue(hx.Input.Sides[cold].AllowedPressureDrop, ActiveUnitSystem.DefaultPressureDrops, out coldGuess, out coldUnits);
                line = line.Replace(StringTable.GetText2(CavCold), string.Format(Labels.SingleValueWithUnits, NumberFormat2.FormatNumber(coldGuess, 2, coldUnits)));
            }
        }
        else
        {
            if (hx.Input.RunType == Common.RunType.BackCalculation ||
                                hx.Input.RunType == Common.RunType.Rating)
            {
                ConvertPressureValue(hx.Performance.Sides[hot].PressureDrop, ActiveUnitSystem.DefaultPressureDrops, out hotGuess, out hotUnits);
                line = line.Replace(StringTable.GetText2(CavHot), string.Format(Labels.ValueWithUnits, NumberFormat2.FormatNumber(hotGuess, 2, hotUnits)));
            }
            else
            {
                ConvertPressureValue(hx.Input.Sides[hot].AllowedPressureDrop, ActiveUnitSystem.DefaultPressureDrops, out hotGuess, out hotUnits);
                line = line.Replace(StringTable.GetText2(CavHot), string.Format(Labels.ValueWithUnits, NumberFormat2.FormatNumber(hotGuess, 2, hotUnits)));
            }

            // The CavCold token is not replaced in this branch; only its steam counterpart is
            // removed.
            line = line.Replace(StringTable.GetText2(CavColdSteam), string.Empty);
        }

        return line;
    }

    /// <summary>
    /// Replaces the temperature change of the used side and the inlet temperature of the other side.
    /// </summary>
    private static string ApplyValueDifference(ModelOutput hx, string line)
    {
        Measurements.Temperature inletTemperature, outletTemperature, otherInletTemperature;
        double inletTemp, outletTemp, otherInletTemp;
        string inletUnits, outletUnits, otherInletUnits;
        const int CaDelta = 46116;
        const int CaOther = 46133;

        // For Heating, index is the complement side and other is the hot side; for any other use
        // they swap. For example, with HotSideIndex 0, ComplementSideIndex 1 and Heating, index is
        // 1 and other is 0.
        int index = hx.Input.IntendedUse == Common.IntendedUse.Heating ? hx.Input.ComplementSideIndex : hx.Input.HotSideIndex;
        int other = hx.Input.IntendedUse == Common.IntendedUse.Heating ? hx.Input.HotSideIndex : hx.Input.ComplementSideIndex;

        if (hx.Input.RunType == Common.RunType.BackCalculation ||
                               hx.Input.RunType == Common.RunType.Rating)
        {
            inletTemperature = hx.Performance.Sides[index].Inlet;
            outletTemperature = hx.Performance.Sides[index].Outlet;
            otherInletTemperature = hx.Performance.Sides[other].Inlet;
        }
        else
        {
            // Outside rating and back-calculation runs, an input marked IsValueOpen has no fixed
            // value, so the solved result is used instead. Fixed inputs are reported as entered.
            if (hx.Input.Sides[index].InletTemperature.IsValueOpen)
            {
                inletTemperature = hx.Performance.Sides[index].Inlet;
            }
            else
            {
                inletTemperature = hx.Input.Sides[index].InletTemperature;
            }

            if (hx.Input.Sides[index].OutletTemperature.IsValueOpen)
            {
                outletTemperature = hx.Performance.Sides[index].Outlet;
            }
            else
            {
                outletTemperature = hx.Input.Sides[index].OutletTemperature;
            }

            if (hx.Input.Sides[other].InletTemperature.IsValueOpen)
            {
                otherInletTemperature = hx.Performance.Sides[other].Inlet;
            }
            else
            {
                otherInletTemperature = hx.Input.Sides[other].InletTemperature;
            }
        }

        ConvertMeasurement(inletTemperature, out inletTemp, out inletUnits);
        ConvertMeasurement(outletTemperature, out outletTemp, out outletUnits);
        ConvertMeasurement(otherInletTemperature, out otherInletTemp, out otherInletUnits);

        // The absolute difference keeps the change positive for both heating and cooling. For
        // example, inlet 20 and outlet 55 give 35, and inlet 80 and outlet 60 give 20. The result
        // is labelled with the outlet's units.
        line = line.Replace(StringTable.GetText2(CaDelta), NumberFormat2.FormatNumber(Math.Abs(inletTemp - outletTemp), 2, outletUnits));
        line = line.Replace(StringTable.GetText2(CaOther), NumberFormat2.FormatNumber(otherInletTemp, 2, otherInletUnits));

        return line;
    }

    /// <summary>
    /// Replaces a placeholder with the fluid name, with its concentration when below 100.
    /// </summary>
    private static string ReplaceConcentration(ModelOutput hx, int index, string line, string old)
    {
        // Despite the variable name, this holds the fluid concentration.
        double efficiency = hx.Input.Sides[index].Fluid.Concentration;

        // A concentration below 100 uses format 45974 with both the concentration and the name,
        // for example 40 and the fluid name. A value of 100 or more uses format 35637 with only
        // the name.
        if (efficiency < 100)
        {
            line = line.Replace(old, string.Format(StringTable.GetText2(45974), hx.Input.Sides[index].Fluid.Concentration, hx.Input.Sides[index].Fluid.Name));
        }
        else
        {
            line = line.Replace(old, string.Format(StringTable.GetText2(35637), hx.Input.Sides[index].Fluid.Name));
        }

        return line;
    }

    /// <summary>
    /// Replaces the side placeholder depending on run type and intended use.
    /// </summary>
    private static string ApplyIntendedUseFormat(ModelOutput hx, string line)
    {
        const int CavSide = 46150;

        // Optimization runs label the side as the hot or cold side. Other runs label it as the
        // heated or cooled fluid. In both cases, Heating selects the cold or heated wording.
        if (hx.Input.RunType == Common.RunType.Optimization)
        {
            if (hx.Input.IntendedUse == Common.IntendedUse.Heating)
            {
                line = line.Replace(StringTable.GetText2(CavSide), Labels.Output_ColdSide);
            }
            else
            {
                line = line.Replace(StringTable.GetText2(CavSide), Labels.Output_HotSide);
            }
        }
        else if (hx.Input.IntendedUse == Common.IntendedUse.Heating)
        {
            line = line.Replace(StringTable.GetText2(CavSide), Labels.Output_HeatedFluid);
        }
        else
        {
            line = line.Replace(StringTable.GetText2(CavSide), Labels.Output_CooledFluid);
        }

        return line;
    }
    #endregion
}
