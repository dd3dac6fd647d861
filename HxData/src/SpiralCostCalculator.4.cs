/*
 * Picks plate thicknesses and two-row integer spacing tables for a spiral exchanger, filters
 * channel combinations by the input's selections, rules out welded rows for two model numbers and
 * assembles a construction result. getStudSpacing works from one material value and two millimetre
 * allowances, and the woh and woi flags decide, per row, whether values are searched or taken from
 * wof/wog. Accepted tables go into the caller's dictionary. BuildConstructionResult must produce
 * the spec before the quote and output built on it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Measurements;
using Common;
using HxData.Model;

public partial class SpiralCostCalculator : CalculationBase<ExchangerModel, MessageCollection>
{
    /// <summary>
    /// Each accepted thickness gets a 2x2 table: row 0 holds f and (int)d*5, row 1 holds g and
    /// (int)e*5. Dictionary.Add throws on an existing key, so the caller's dictionary must not
    /// already hold a candidate. Both out values are set to 50 and never changed.
    /// </summary>
    private static void getStudSpacing(ExchangerModel input, ref Dictionary<PlateThickness, int[,]> thicknessVsTy, out double side1widthStudPitch, out double side2widthStudPitch)
    {
        List<PlateThickness> plateThickness = new List<PlateThickness>();
        double s = 0.0;
        double r = 0.0;
        double a = 0.0;
        double b = 0.0;
        double d = 0.0;
        double e = 0.0;
        double f = 0.0;
        double g = 0.0;
        PlateThickness target = new PlateThickness();
        PlateThickness target1 = new PlateThickness();
        side1widthStudPitch = 50;
        side2widthStudPitch = 50;
        // With no input thickness, every size in PipeSizing.PlateThickness is a candidate;
        // otherwise only the first input thickness is tried.
        if (input.PlateThickness.Count == 0)
        {
            plateThickness = PipeSizing.PlateThickness;
        }
        else
        {
            plateThickness.Add(input.PlateThickness.FirstOrDefault());
        }

        const double cj = 1.0;
        // gv and db are taken off each plate thickness before the formulas, and added back onto
        // the minimum thicknesses a and b.
        var gv = (input.wox.Convert(LengthType.MilliMeter));
        var db = input.wow.Convert(LengthType.MilliMeter);

        // js is used in MPa gauge; 10 * js turns it into bar to match lx, and lx / 10 turns bar
        // back into MPa.
        var js = PipeSizing.getSpiralMatlProperty(input.PlateMatlCode.FirstOrDefault(), input.MaxSideTemperature);

        // Row 0 pairs SideInputs[1] pressure with wof[0], wog[0] and wok[0]; row 1 pairs
        // SideInputs[0] pressure with index 1.
        if (input.woh && input.woi)
        {
            foreach (var plate in plateThickness)
            {
                // This is set inside the loop because lx is switched to the SideInputs[0] pressure
                // further down for the second side.
                var lx = input.SideInputs[1].DesignPressure.Convert(PressureType.BarGauge);
                var hb = plate.Thickness.Convert(LengthType.MilliMeter);

                // f is tried at 50, 45, 40 and 35. d solves the same relation as a below for d at
                // the plate's thickness, so d*5 is the spacing that goes with f. Example: a
                // square-root term of 63.5 gives d = 12.7, stored as (int)12.7*5 = 60.
                for (f = 50; f >= 35; f -= 5)
                {
                    d = Math.Pow((10 * (js.Convert(PressureType.MegapascalsGauge) * cj) * Math.Pow((hb - gv - db), 2) / (1.5 * lx * Math.Pow(0.4, 2)) - Math.Pow(f, 2)), (0.5)) / 5;

                    var jt = f * (int)d * 5 / js.Convert(PressureType.MegapascalsGauge) * (lx / 10);
                    r = Math.Pow(4 * jt / Math.PI, (0.5));

                    // Accepted when d is a number in 7..20 (stored 35..100), f is not above the
                    // truncated d*5 and r, the diameter of a circle of area jt, fits wok[0]. A
                    // negative root argument yields NaN and fails. Without a break, f ends at 30
                    // with d from the f = 35 try.
                    if (!(double.IsNaN(d) || (d < 7.0) || (d > 20.0) || (f > (int)(d * 5.0)) || (r > input.wok[0].Convert(LengthType.MilliMeter))))
                    {
                        if ((int)d * 5 > 100)
                            d = 20;

                        break;
                    }
                }

                // lx now holds side 0 pressure for the row 1 search; it is re-read from side 1 at
                // the top of the next plate.
                lx = input.SideInputs[0].DesignPressure.Convert(PressureType.BarGauge);
                for (g = 50; g >= 35; g -= 5)
                {

                    e = Math.Pow((10 * (js.Convert(PressureType.MegapascalsGauge) * cj) * Math.Pow((hb - gv - db), 2) / (1.5 * lx * Math.Pow(0.4, 2)) - Math.Pow(g, 2)), (0.5)) / 5;

                    var jt2 = g * (int)e * 5 / js.Convert(PressureType.MegapascalsGauge) * (lx / 10);
                    s = Math.Pow(4 * jt2 / Math.PI, (0.5));

                    if (!(double.IsNaN(e) || (e < 7.0) || (e > 20.0) || (g > (int)(e * 5.0)) || (s > input.wok[1].Convert(LengthType.MilliMeter))))
                    {
                        if ((int)e * 5 > 100)
                            e = 20;

                        break;
                    }
                }

                // Stored only when the final values of both loops pass every test together; a
                // plate failing either row gets no entry.
                if (!(double.IsNaN(d) || (d < 7.0) || (d > 20.0) || double.IsNaN(e) || (e < 7.0) || (e > 20.0) || (f > (int)(d * 5.0)) || (g > (int)(e * 5.0)) || (r > input.wok[0].Convert(LengthType.MilliMeter)) || (s > input.wok[1].Convert(LengthType.MilliMeter))))
                {
                    var tymable = new int[2, 2];
                    tymable[0, 0] = (int)f;
                    // (int)d*5 truncates before multiplying, so the stored value is a multiple of
                    // 5.
                    tymable[0, 1] = (int)d * 5;
                    tymable[1, 0] = (int)g;
                    tymable[1, 1] = (int)e * 5;

                    thicknessVsTy.Add(plate, tymable);
                }
            }
        }
        else if (!input.woh && input.woi)
        {
            var lx = input.SideInputs[1].DesignPressure.Convert(PressureType.BarGauge);

            // Row 0 is fixed from wog[0] and wof[0] / 5, so a non-multiple of 5 is truncated when
            // stored: 63 mm gives d = 12.6 and 60.
            d = input.wof[0].Convert(LengthType.MilliMeter) / 5;
            f = input.wog[0].Convert(LengthType.MilliMeter);

            // a is the least plate thickness in mm that carries the fixed row 0 at side 1
            // pressure.
            a = Math.Pow((1.5 * lx * Math.Pow(0.4, 2) * (Math.Pow(f, 2) + Math.Pow(d * 5.0, 2)) / (10 * (js.Convert(PressureType.MegapascalsGauge) * cj * cj))), (0.5)) + gv + db;

            // A deferred query ordered by the thickness field, re-run on each use; its first
            // element is the thinnest plate not below a.
            var validThickness = plateThickness.Where(t => t.Thickness.Convert(LengthType.MilliMeter) >= a).OrderBy(t => t.thickness);

            lx = input.SideInputs[0].DesignPressure.Convert(PressureType.BarGauge);

            // Plates are visited in list order; each one at least as thick as the thinnest valid
            // plate gets its own g search, and the break after Add ends it once a g passes.
            foreach (var plate in plateThickness)
            {
                if (validThickness.Any() && plate.Thickness.Convert(LengthType.MilliMeter) >= validThickness.FirstOrDefault().Thickness.Convert(LengthType.MilliMeter))
                {
                    var hb = plate.Thickness.Convert(LengthType.MilliMeter);

                    for (g = 50; g >= 35; g -= 5)
                    {
                        e = Math.Pow((10 * (js.Convert(PressureType.MegapascalsGauge) * cj) * Math.Pow((hb - gv - db), 2) / (1.5 * lx * Math.Pow(0.4, 2)) - Math.Pow(g, 2)), (0.5)) / 5;

                        // r depends only on the fixed row 0, so it is the same for every g; if it
                        // exceeds wok[0], no g can pass.
                        var jt = f * (int)d * 5 / js.Convert(PressureType.MegapascalsGauge) * (input.SideInputs[1].DesignPressure.Convert(PressureType.BarGauge) / 10);
                        r = Math.Pow(4 * jt / Math.PI, 0.5);

                        var jt2 = g * (int)e * 5 / js.Convert(PressureType.MegapascalsGauge) * (lx / 10);
                        s = Math.Pow(4 * jt2 / Math.PI, (0.5));

                        if (!(double.IsNaN(e) || (e < 7.0) || (e > 20.0) || (g > (int)(e * 5.0)) || (r > input.wok[0].Convert(LengthType.MilliMeter))|| (s > input.wok[1].Convert(LengthType.MilliMeter))))
                        {
                            if ((int)e * 5 > 100)
                                e = 20;

                            var tymable = new int[2, 2];

                            tymable[0, 0] = (int)f;
                            tymable[0, 1] = (int)d * 5;
                            tymable[1, 0] = (int)g;
                            tymable[1, 1] = (int)e * 5;

                            thicknessVsTy.Add(plate, tymable);

                            break;
                        }
                    }
                }
            }
        }
        else if(input.woh && !input.woi)
        {
            var lx = input.SideInputs[0].DesignPressure.Convert(PressureType.BarGauge);

            // Mirror of the previous branch: row 1 is fixed from wof[1] and wog[1] at side 0
            // pressure, and f and d are searched for row 0 at side 1 pressure.
            e = input.wof[1].Convert(LengthType.MilliMeter) / 5;
            g = input.wog[1].Convert(LengthType.MilliMeter);

            b = Math.Pow((1.5 * lx * Math.Pow(0.4, 2) * (Math.Pow(g, 2) + Math.Pow(e * 5.0, 2)) / (10 * (js.Convert(PressureType.MegapascalsGauge) * cj * cj))), (0.5)) + gv + db;

            var validThickness = plateThickness.Where(t => t.Thickness.Convert(LengthType.MilliMeter) >= b).OrderBy(t => t.thickness);

            lx = input.SideInputs[1].DesignPressure.Convert(PressureType.BarGauge);

            foreach (var plate in plateThickness)
            {
                if (validThickness.Any() && plate.Thickness.Convert(LengthType.MilliMeter) >= validThickness.FirstOrDefault().Thickness.Convert(LengthType.MilliMeter))
                {
                    var hb = plate.Thickness.Convert(LengthType.MilliMeter);

                    for (f = 50; f >= 35; f -= 5)
                    {

                        d = Math.Pow((10 * (js.Convert(PressureType.MegapascalsGauge) * cj) * Math.Pow((hb - gv - db), 2) / (1.5 * lx * Math.Pow(0.4, 2)) - Math.Pow(f, 2)), (0.5)) / 5;

                        var jt = f * (int)d * 5 / js.Convert(PressureType.MegapascalsGauge) * (lx / 10);
                        r = Math.Pow(4 * jt / Math.PI, (0.5));

                        var jt2 = g * (int)e * 5 / js.Convert(PressureType.MegapascalsGauge) * (input.SideInputs[0].DesignPressure.Convert(PressureType.BarGauge) / 10);
                        s = Math.Pow(4 * jt2 / Math.PI, (0.5));

                        if (!(double.IsNaN(d) || (d < 7.0) || (d > 20.0) || (f > (int)(d * 5.0)) || (r > input.wok[0].Convert(LengthType.MilliMeter))|| (s > input.wok[1].Convert(LengthType.MilliMeter))))
                        {
                            if ((int)d * 5 > 100)
                                d = 20;

                            var tymable = new int[2, 2];

                            tymable[0, 0] = (int)f;
                            tymable[0, 1] = (int)d * 5;
                            tymable[1, 0] = (int)g;
                            tymable[1, 1] = (int)e * 5;

                            thicknessVsTy.Add(plate, tymable);

                            break;
                        }
                    }
                }
            }
        }
        else if (!input.woh && !input.woi)
        {
            // With both rows fixed, the required thickness is the larger of a and b, and at most
            // one entry is added, keyed by the thinnest plate meeting it.
            var lx = input.SideInputs[1].DesignPressure.Convert(PressureType.BarGauge);

            d = input.wof[0].Convert(LengthType.MilliMeter) / 5;
            f = input.wog[0].Convert(LengthType.MilliMeter);

            a = Math.Pow((1.5 * lx * Math.Pow(0.4, 2) * (Math.Pow(f, 2) + Math.Pow(d * 5.0, 2)) / (10 * (js.Convert(PressureType.MegapascalsGauge) * cj * cj))), (0.5)) + gv + db;

            lx = input.SideInputs[0].DesignPressure.Convert(PressureType.BarGauge);

            e = input.wof[1].Convert(LengthType.MilliMeter) / 5;
            g = input.wog[1].Convert(LengthType.MilliMeter);

            b = Math.Pow((1.5 * lx * Math.Pow(0.4, 2) * (Math.Pow(g, 2) + Math.Pow(e * 5.0, 2)) / (10 * (js.Convert(PressureType.MegapascalsGauge) * cj * cj))), (0.5)) + gv + db;

            var validThickness = plateThickness.Where(t => t.Thickness.Convert(LengthType.MilliMeter) >= Math.Max(a, b)).OrderBy(t => t.thickness);

            var jt2 = g * (int)e * 5 / js.Convert(PressureType.MegapascalsGauge) * (lx / 10);
            s = Math.Pow(4 * jt2 / Math.PI, (0.5));

            var jt = f * (int)d * 5 / js.Convert(PressureType.MegapascalsGauge) * (input.SideInputs[1].DesignPressure.Convert(PressureType.BarGauge) / 10);
            r = Math.Pow(4 * jt / Math.PI, (0.5));


            if (validThickness.Any() && r <= input.wok[0].Convert(LengthType.MilliMeter) && s <= input.wok[1].Convert(LengthType.MilliMeter))
            {
                // An input thickness thinner than the required one ends the method with nothing
                // added.
                if (input.PlateThickness.Any() && input.PlateThickness.FirstOrDefault().Thickness.Convert(LengthType.MilliMeter) < validThickness.FirstOrDefault().Thickness.Convert(LengthType.MilliMeter))
                {
                    return;
                }

                var tymable = new int[2, 2];

                tymable[0, 0] = (int)f;
                tymable[0, 1] = (int)d * 5;
                tymable[1, 0] = (int)g;
                tymable[1, 1] = (int)e * 5;

                thicknessVsTy.Add(validThickness.FirstOrDefault(), tymable);
            }
        }
    }

    /// <summary>
    /// Filters are chained lazily, so they run only when the result is enumerated; an empty value
    /// or "&lt;Select&gt;" in wkw or wlc leaves that filter off.
    /// </summary>
    private static IEnumerable<ChannelComb> GetChnlCombinations(ExchangerModel input, IEnumerable<ChannelComb> chnlCombs)
    {
        if (!string.IsNullOrEmpty(input.wkw))
        {
            if (input.wkw != "<Select>")
            {
                // Back-calculation and rating runs match the combination name; other run types match
                // the combination type.
                if (input.wkv == RunType.BackCalculation || input.wkv == RunType.Rating)
                {
                    chnlCombs = chnlCombs.Where(c => c.ChnlCombination.chnlCombination == input.wkw);
                }
                else
                {
                    chnlCombs = chnlCombs.Where(c => c.ChnlCombination.chnlType == input.wkw);
                }
            }
        }

        if (!string.IsNullOrEmpty(input.wlc))
        {
            if (input.wlc != "<Select>")
            {
                chnlCombs = chnlCombs.Where(c => c.FlowDiverter == input.wlc);
            }
        }
        return chnlCombs;
    }

    private static bool CheckFlowDiverter(ChnlConstant chnlConst, string flowDiverter)
    {
        // A constant with no flow diverter matches any requested diverter.
        return chnlConst.FlowDiverter == null || chnlConst.FlowDiverter.flowDiverter == flowDiverter;
    }

    /// <summary>
    /// Only family W is checked: for each welded row, model 81 fails when that row's first constant
    /// name ends in "E-Shell", and model 82 when it ends in "Shell", which also matches "E-Shell".
    /// channelComb needs at least as many rows as isWelded.
    /// </summary>
    private static bool CanCalculateChannel(ModelComb modelComb, bool[] isWelded, ChannelComb channelComb)
    {
        bool isGasketMatlTypeMetalAndNonCompression = true;
        if (modelComb.Model.FamilyCode.Code == FamilyCodes.W)
        {
            for (var row = 0; row < isWelded.Length; row++)
            {
                var isRowWelded = isWelded[row];
                switch (isRowWelded)
                {
                    case true:
                        {
                            if ((modelComb.Model.model == 81 && channelComb.ChnlConstants[row][0].chnlName.EndsWith("E-Shell")) || 
                                (modelComb.Model.model == 82 && channelComb.ChnlConstants[row][0].chnlName.EndsWith("Shell")))
                            {
                                isGasketMatlTypeMetalAndNonCompression = false;
                            }
                            break;
                        }
                    case false:
                        {
                            break;
                        }
                }
            }
        }
        return isGasketMatlTypeMetalAndNonCompression;
    }

    private static ModelOutput BuildConstructionResult(ExchangerRating rating, Func<bool> callback)
    {
        ConstructionQuote answer;
        ModelOutput output;
        // The quote and the output are both built from this spec; nwn then gets the finished
        // output with the rating's context.
        HeatExchangerSpec spec = rating.Calculate(callback);
        answer = GetConstructionAnswer(rating, rating.GasketMatlCode, spec);
        output = new ModelOutput(rating.RunInput, rating.ModelInput, spec, answer);
        nwn(output, rating.Context, rating);
        return output;
    }

    /// <summary>
    /// Returns null for any input; neither argument is read.
    /// </summary>
    private static ModelOutput ResolveResultPart(ExchangerRating rating, HeatExchangerSpec spec)
    {
        ModelOutput part = null;
        return part;
    }
}
