/*
 * Computes sizes for a spiral design: a developed spiral length multiplied by a pitch, shell and
 * pipe wall thicknesses, end cover thickness, a pipe size lookup and channel thickness. All
 * methods are static and share no state; each converts its Measurements inputs to fixed units,
 * mostly millimetres and bar gauge, does plain double arithmetic, and wraps the answer back in a
 * Length or returns a double. Several methods use one formula for EngineeringStandards.GostR52857
 * and another for every other standard. CalculateSegmentedVolume gets its developed length from
 * CalculateInterpolatedLength. The cover and channel methods call other SpiralCostCalculator
 * members such as SolveBySecant, SolveWithSearch and RoundUpToStandardThickness.
 */
using System;
using System.Collections.Generic;
using System.Linq; 
using System.Text;
using Measurements;

public partial class SpiralCostCalculator
{
    #region Spiral volume calculation methods 

    public static double CalculateSegmentedVolume(Measurements.Length Alpha,
                                                  Measurements.Length Beta,
                                                  Measurements.Length Outside,
                                                  Measurements.Length Inside,
                                                  Measurements.Length Pitch,
                                                  double CNo)
    {
        double G, I, L, M, N, P, R, S, T, W, X, Y, AC, AP, AS;
        double AR = -7;
        AS = 20;
        // The second spiral has half a turn fewer than the first; for example, CNo = 10 gives S =
        // 9.5.
        S = CNo - 0.5;
        G = 2 * (Beta.Convert(LengthType.MilliMeter) + 2 * Inside.Convert(LengthType.MilliMeter) + Outside.Convert(LengthType.MilliMeter)) * Math.PI;
        I = (Beta.Convert(LengthType.MilliMeter) + 2 * Inside.Convert(LengthType.MilliMeter) + Outside.Convert(LengthType.MilliMeter)) * 2;
        X = 0.5 * (Alpha.Convert(LengthType.MilliMeter) + 2 * Beta.Convert(LengthType.MilliMeter) + Outside.Convert(LengthType.MilliMeter) + 2 * Inside.Convert(LengthType.MilliMeter));
        Y = 0.5 * (Alpha.Convert(LengthType.MilliMeter) + 2 * Outside.Convert(LengthType.MilliMeter) + Beta.Convert(LengthType.MilliMeter) + 2 * Inside.Convert(LengthType.MilliMeter));
        // P and T are the circumferences of the first turn of each spiral, using the half-widths X
        // and Y plus a quarter of I.
        P = (2 * X + I / 4) * Math.PI;
        T = (2 * Y + I / 4) * Math.PI;
        L = CalculateInterpolatedLength(Alpha, Beta, Outside, Inside, CNo).Convert(LengthType.MilliMeter);
        AC = (L - Outside.Convert(LengthType.MilliMeter) - Beta.Convert(LengthType.MilliMeter) - Inside.Convert(LengthType.MilliMeter)) / 2;
        AP = (L - 2 * Outside.Convert(LengthType.MilliMeter) - 2 * Beta.Convert(LengthType.MilliMeter) - 3 * Inside.Convert(LengthType.MilliMeter)) / 2;
        R = AC * AR * Math.PI / 180;
        W = AP * AS * Math.PI / 180;
        // This is the sum of an arithmetic series of CNo turn lengths that starts at P and grows
        // by G each turn, plus the arc correction R. For example, CNo = 3, P = 100 and G = 10 give
        // 3·(20 + 200)/2 = 330, which is 100 + 110 + 120.
        M = CNo * (G * (CNo - 1) + 2 * P) / 2 + R;
        // This is the same series for the second spiral: S turns starting at T, plus the
        // correction W.
        N = S * (G * (S - 1) + 2 * T) / 2 + W;
        // M and N are in millimetres, so dividing by 1000 gives metres. Multiplying by the pitch,
        // also in metres, gives the result in square metres.
        return (M / 1000 + N / 1000) * Pitch.Convert(LengthType.MilliMeter) / 1000;
    }

    public static Measurements.Length CalculateInterpolatedLength(Measurements.Length Alpha,
                                                                  Measurements.Length Beta,
                                                                  Measurements.Length Outside,
                                                                  Measurements.Length Inside,
                                                                  double CNo)
    {
        double turnLength, total;
        turnLength = (Beta.Convert(LengthType.MilliMeter) + 2 * Inside.Convert(LengthType.MilliMeter) + Outside.Convert(LengthType.MilliMeter)) * 2;
        // The fixed term is the first turn, and every turn after it adds turnLength. For example,
        // Alpha = 10, Beta = 5, Outside = 2, Inside = 1 and CNo = 3 give turnLength = 18 and total
        // = 10 + 15 + 8 + 5 + 2·18 = 74 mm.
        total = Alpha.Convert(LengthType.MilliMeter) + 3 * Beta.Convert(LengthType.MilliMeter) + 4 * Outside.Convert(LengthType.MilliMeter) + 5 * Inside.Convert(LengthType.MilliMeter) + (CNo - 1) * turnLength;
        return new Measurements.Length(LengthType.MilliMeter, total);
    }
    #endregion

    #region Shell and pipe thickness calculation methods

    internal static Measurements.Length CalculateRequiredThickness(
        HxData.Model.ProductionLocation productionLocation,
        Measurements.Pressure designPressure,
        Measurements.Length coilWidth,
        Measurements.Length insideDiameter,
        Measurements.Pressure allowableStress,
        HxData.Model.EngineeringStandards engineeringStandard,
        Measurements.Length corossionAllowance,
        Measurements.Length undermilledTolerance,
        int totalNoUnit)
    {
        double safetyFactor, jointEfficiency, stressFactor;
        Measurements.Length result, circumferential, longitudinal;
        // For GOST R 52857 the thickness is built in millimetres with a 1.5 safety factor and 0.85
        // joint efficiency, and the method returns at once without the 1.25 multiplier used on the
        // other path.
        if (engineeringStandard == HxData.Model.EngineeringStandards.GostR52857)
        {
            safetyFactor = 1.5;
            jointEfficiency = 0.85;
            // One MPa is ten bar, so 20 × stress in MPa is twice the stress in bar. This keeps the
            // numerator and denominator of D·P/(2σ·φ/n − P) in the same units. Both allowances are
            // then added in millimetres.
            return new Measurements.Length(LengthType.MilliMeter
                , insideDiameter.Convert(LengthType.MilliMeter) * designPressure.Convert(PressureType.BarGauge) / (20 * allowableStress.Convert(PressureType.MegapascalsGauge) / safetyFactor * jointEfficiency - designPressure.Convert(PressureType.BarGauge))
                + corossionAllowance.Convert(LengthType.MilliMeter)
                + undermilledTolerance.Convert(LengthType.MilliMeter));
        }
        // On the other path the coil width raises the design pressure by width/10000 bar; for
        // example, a 1000 mm width adds 0.1 bar. All later lines see this raised value.
        designPressure = new Measurements.Pressure(PressureType.BarGauge, designPressure.Convert(PressureType.BarGauge) + coilWidth.Convert(LengthType.MilliMeter) / 10000);
        stressFactor = 0.7;
        // Circumferential thickness is P·R/(0.7σ − 0.6P), with R taken as half the inside diameter
        // in the database length unit and both allowances added in metres.
        circumferential = new Measurements.Length(Measurements.Length.GetDatabaseUOM()
            , designPressure.Convert(Measurements.Pressure.DatabaseUOMGauge) * insideDiameter.Convert(Measurements.Length.GetDatabaseUOM()) / 2 / (allowableStress.Convert(Measurements.Pressure.DatabaseUOMGauge) * stressFactor - 0.6 * designPressure.Convert(Measurements.Pressure.DatabaseUOMGauge))
            + corossionAllowance.Convert(LengthType.Meter)
            + undermilledTolerance.Convert(LengthType.Meter));
        // Longitudinal thickness is P·R/(1.4σ + 0.4P). With the same inputs its denominator is
        // larger, so it is normally the thinner of the two.
        longitudinal = new Measurements.Length(Measurements.Length.GetDatabaseUOM()
            , designPressure.Convert(Measurements.Pressure.DatabaseUOMGauge) * insideDiameter.Convert(Measurements.Length.GetDatabaseUOM()) / 2 / (2 * allowableStress.Convert(Measurements.Pressure.DatabaseUOMGauge) * stressFactor + 0.4 * designPressure.Convert(Measurements.Pressure.DatabaseUOMGauge))
            + corossionAllowance.Convert(LengthType.Meter)
            + undermilledTolerance.Convert(LengthType.Meter));
        // The larger of the two governs, and it is then scaled by 25%.
        result = circumferential > longitudinal ? circumferential : longitudinal;
        return result * 1.25;
    }

    internal static Measurements.Length CalculateRequiredPipeThickness(
        HxData.Model.ProductionLocation productionLocation,
        Measurements.Pressure designPressure,
        bool multipass,
        Measurements.Length insideDiameter,
        Measurements.Pressure pressure,
        HxData.Model.EngineeringStandards engineeringStandard,
        Measurements.Length undermilledTolerance,
        Measurements.Length corossionAllowance)
    {
        double safetyFactor, jointEfficiency, stressFactor;
        Measurements.Length result;
        // For GOST R 52857 the pipe thickness is D·P/(20σ·0.85/1.5 + P) plus both allowances, all
        // in millimetres, and the method returns here without the 1.25 multiplier. The parameter
        // named pressure is used as the allowable stress.
        if (engineeringStandard == HxData.Model.EngineeringStandards.GostR52857)
        {
            safetyFactor = 1.5;
            jointEfficiency = 0.85;
            return new Measurements.Length(LengthType.MilliMeter
                , insideDiameter.Convert(LengthType.MilliMeter) * designPressure.Convert(PressureType.BarGauge) / (20 * pressure.Convert(PressureType.MegapascalsGauge) * (jointEfficiency / safetyFactor) + designPressure.Convert(PressureType.BarGauge))
                + corossionAllowance.Convert(LengthType.MilliMeter)
                + undermilledTolerance.Convert(LengthType.MilliMeter));
        }
        stressFactor = 0.7;
        // For other standards only the circumferential form P·R/(0.7σ − 0.6P) is used, plus both
        // allowances, and the result is then scaled by 1.25.
        result = new Measurements.Length(Measurements.Length.GetDatabaseUOM()
            , designPressure.Convert(Measurements.Pressure.DatabaseUOMGauge) * insideDiameter.Convert(Measurements.Length.GetDatabaseUOM()) / 2 / (pressure.Convert(Measurements.Pressure.DatabaseUOMGauge) * stressFactor - 0.6 * designPressure.Convert(Measurements.Pressure.DatabaseUOMGauge))
            + corossionAllowance.Convert(LengthType.Meter)
            + undermilledTolerance.Convert(LengthType.Meter));
        return result * 1.25;
    }
    #endregion

    #region Spiral Cover thickness calculation methods

    public static Measurements.Length CalculateSpiralCoverRequiredThickness(
           HxData.Model.EngineeringStandards engineeringStandard,
           Measurements.Temperature designTemp,
           Measurements.Pressure designPressure,
           Measurements.Length shellOutsideDiameter,
           HxData.Model.ScheduleNominalSize flangeSize,
           Measurements.Length endCoverDiameter,
           Measurements.Length bodyFlangeThickness,
           HxData.Model.ModelPlate endCoverMatl,
           List<Measurements.Length> sprialThicknessIncrements,
           Measurements.Length corrosionAllownace)
    {
        Measurements.Length result = new Measurements.Length(LengthType.Meter, 0);
        double calculatedCoeff, deflection;
        // This constant is passed to ComputeIntermediateValue alongside the other GOST inputs.
        double BoltCovCCorrode = 1.5;
        if (engineeringStandard == HxData.Model.EngineeringStandards.GostR52857)
        {
            // The coefficient combines the flange nominal size and cover diameter through
            // EvaluateAltSeries with the design pressure, 80% of the cover plate's allowable
            // stress at the design temperature, and the constant above.
            calculatedCoeff = ComputeIntermediateValue(0.35
                                                       , EvaluateAltSeries(flangeSize.NominalSize.Size.Convert(LengthType.MilliMeter), endCoverDiameter.Convert(LengthType.MilliMeter))
                                                       , endCoverDiameter.Convert(LengthType.MilliMeter)
                                                       , designPressure.Convert(PressureType.BarGauge)
                                                       , 0.8 * endCoverMatl.MetalMatlCode.MatlAllowableStress.GetPressure(designTemp).Convert(PressureType.MegapascalsGauge)
                                                       , BoltCovCCorrode, 1, 1);
            // Deflection is computed on the cover diameter less the body flange thickness, in
            // millimetres.
            deflection = CoverDeflection(designPressure.Convert(PressureType.BarGauge)
                                         , (endCoverDiameter - bodyFlangeThickness).Convert(LengthType.MilliMeter)
                                         , 1.8
                                         , endCoverMatl
                                         , designTemp);
            // Both candidate values are rounded up through the supplied thickness increments, with
            // a 55 mm floor. If the rounded deflection value, after the floor, exceeds 100 mm, the
            // coefficient value less 10 mm is used instead, still with the 55 mm floor.
            if (Math.Max(RoundUpToStandardThickness(new Measurements.Length(LengthType.MilliMeter, deflection), sprialThicknessIncrements).Convert(LengthType.MilliMeter), 55) > 100)
            {
                // For example, a rounded deflection of 120 mm and a rounded coefficient of 80 mm
                // give max(80 − 10, 55) = 70 mm.
                result = new Measurements.Length(LengthType.MilliMeter, Math.Max(RoundUpToStandardThickness(new Measurements.Length(LengthType.MilliMeter, calculatedCoeff), sprialThicknessIncrements).Convert(LengthType.MilliMeter) - 10, 55));
            }
            else
            {
                // This branch is reached only when max(rounded deflection, 55) is at most 100, so
                // the result always lies between 55 and 100 mm. For example, a rounded deflection
                // of 40 mm gives 55 mm.
                result = new Measurements.Length(LengthType.MilliMeter, Math.Min(110, Math.Max(RoundUpToStandardThickness(new Measurements.Length(LengthType.MilliMeter, deflection), sprialThicknessIncrements).Convert(LengthType.MilliMeter), 55)));
            }
        }
        else
        {
            // Pressure in bar × 100 is kilopascals, so the ratio under the root has no units. For
            // example, 10 bar, a rating of 100000 kPa and OD plus flange of 1000 mm give
            // 1000·√(250/100000) = 50 mm, plus the corrosion allowance.
            result = new Measurements.Length(LengthType.MilliMeter
                , (shellOutsideDiameter.Convert(LengthType.MilliMeter) + bodyFlangeThickness.Convert(LengthType.MilliMeter)) * Math.Sqrt((0.25 * (designPressure.Convert(PressureType.BarGauge) * 100)) / endCoverMatl.MetalMatlCode.MatlRating.GetPressure(designTemp).Convert(PressureType.KilopascalsGauge)) + corrosionAllownace.Convert(LengthType.MilliMeter));
        }
        return result;
    }

    public static int ClassifyChannelClosure(HxMiddleLayer.Spiral.ChannelClosure a)
    {
        // OpenBar and RollBar closures map to 1; every other closure value maps to 0.
        int result = 0;
        if (a == HxMiddleLayer.Spiral.ChannelClosure.OpenBar || a == HxMiddleLayer.Spiral.ChannelClosure.RollBar)
        {
            result = 1;
        }
        return result;
    }

    internal static Measurements.Length GetStandardPipeSize(Measurements.Length size)
    {
        // Sizes above 400 mm match no branch and come back as the Length made by the parameterless
        // constructor.
        Measurements.Length result = new Measurements.Length();
        // The thresholds are upper bounds checked in rising order, so the first one that fits
        // wins. For example, 75 mm falls past the 50 mm step and maps to 160 mm.
        if (size.Convert(LengthType.MilliMeter) <= 50)
        {
            result = new Measurements.Length(LengthType.MilliMeter, 100);
        }
        else if (size.Convert(LengthType.MilliMeter) <= 80)
        {
            result = new Measurements.Length(LengthType.MilliMeter, 160);
        }
        else if (size.Convert(LengthType.MilliMeter) <= 100)
        {
            result = new Measurements.Length(LengthType.MilliMeter, 200);
        }
        else if (size.Convert(LengthType.MilliMeter) <= 150)
        {
            result = new Measurements.Length(LengthType.MilliMeter, 250);
        }
        else if (size.Convert(LengthType.MilliMeter) <= 200)
        {
            result = new Measurements.Length(LengthType.MilliMeter, 320);
        }
        else if (size.Convert(LengthType.MilliMeter) <= 250)
        {
            result = new Measurements.Length(LengthType.MilliMeter, 400);
        }
        else if (size.Convert(LengthType.MilliMeter) <= 300)
        {
            // Sizes above 250 mm up to 300 mm map to the same 400 mm as the band before them.
            result = new Measurements.Length(LengthType.MilliMeter, 400);
        }
        else if (size.Convert(LengthType.MilliMeter) <= 350)
        {
            result = new Measurements.Length(LengthType.MilliMeter, 450);
        }
        else if (size.Convert(LengthType.MilliMeter) <= 400)
        {
            result = new Measurements.Length(LengthType.MilliMeter, 500);
        }
        return result;
    }
    #endregion

    #region Channel thickness calculation methods

    public static double CalculateGoverningStress(SpiralDesign design, PlateExchangerCalculator rating, HeatExchangerSpec spec, ExchangerModel model)
    {
        // This 1.5 factor goes only to SolveWithSearch. The secant solver gets the elastic modulus
        // and the constant 0.3 instead.
        double safetyFactor = 1.5;
        double corrosionAllowance, undermilledTolerance, designPressure, secantResult, searchResult;
        Measurements.Pressure allowableStress, elasticModulus;
        allowableStress = design.PlateMatl.MatlAllowableStress.GetPressure(model.DesignTemperature);
        elasticModulus = design.PlateMatl.MatlElasticModulus.GetPressure(model.DesignTemperature);
        corrosionAllowance = model.CorrosionAllowance.Convert(LengthType.MilliMeter);
        undermilledTolerance = model.UndermilledTolerance.Convert(LengthType.MilliMeter);
        designPressure = model.DesignPressure.Convert(PressureType.BarGauge);
        // Both solvers use the core diameter scaled by 8/6 as their diameter; for example, a 600
        // mm core becomes 800 mm. CalculateReinforcementThickness passes the unscaled core
        // diameter instead.
        secantResult = SolveBySecant(spec.CoreDiameter.Convert(LengthType.MilliMeter) * 8 / 6, spec.SpiralPlateWidth.Convert(LengthType.MilliMeter), designPressure, corrosionAllowance, undermilledTolerance, elasticModulus.Convert(PressureType.MegapascalsGauge), 0.3);
        searchResult = SolveWithSearch(spec.CoreDiameter.Convert(LengthType.MilliMeter) * 8 / 6, spec.SpiralPlateWidth.Convert(LengthType.MilliMeter), designPressure, corrosionAllowance, undermilledTolerance, safetyFactor, allowableStress.Convert(PressureType.MegapascalsGauge));
        // The larger of the two solver results governs.
        return Math.Max(secantResult, searchResult);
    }

    public static Measurements.Length CalculateReinforcementThickness(SpiralDesign design, PlateExchangerCalculator rating, HeatExchangerSpec spec, ExchangerModel model)
    {
        double safetyFactor = 1.5;
        double searchFactor, jointEfficiency, corrosionAllowance, undermilledTolerance, reducedStress;
        double channelArea1, channelArea2, usableWidth, designPressure, secantThickness, searchThickness, governingThickness;
        double pressure, shellThickness, thickness, innerDiameter, pitch1, pitch2, angle1, angle2, offset1, offset2;
        int studDiameter1, studDiameter2, studCount1, studCount2, rowCount1, rowCount2, subtractions1, subtractions2;
        Measurements.Pressure allowableStress, elasticModulus;

        searchFactor = 1.5;
        jointEfficiency = 0.85;
        allowableStress = design.PlateMatl.MatlAllowableStress.GetPressure(model.DesignTemperature);
        elasticModulus = design.PlateMatl.MatlElasticModulus.GetPressure(model.DesignTemperature);
        corrosionAllowance = model.CorrosionAllowance.Convert(LengthType.MilliMeter);
        undermilledTolerance = model.UndermilledTolerance.Convert(LengthType.MilliMeter);
        // The allowable stress is divided by the safety factor and passed to the pitch and angle
        // solvers below.
        reducedStress = allowableStress.Convert(PressureType.MegapascalsGauge) / safetyFactor;
        // Each channel's area is 1.25 × plate width × channel spacing, in square millimetres.
        channelArea1 = 1.25 * spec.SpiralPlateWidth.Convert(LengthType.MilliMeter) * spec.ChannelSpacing1.Convert(LengthType.MilliMeter);
        channelArea2 = 1.25 * spec.SpiralPlateWidth.Convert(LengthType.MilliMeter) * spec.ChannelSpacing2.Convert(LengthType.MilliMeter);
        studDiameter1 = 40;
        studDiameter2 = 40;
        // The stud count is the channel area divided by one 40 mm stud's cross-section of about
        // 1256.6 mm², rounded. For example, a width of 1000 and spacing of 10 give 12500/1256.6 ≈
        // 9.95, which rounds to 10.
        studCount1 = (int)Math.Round(channelArea1 / (Math.PI * studDiameter1 * studDiameter1 / 4), 0);
        studCount2 = (int)Math.Round(channelArea2 / (Math.PI * studDiameter2 * studDiameter2 / 4), 0);
        // 100 mm of the plate width is left out of the width available for stud rows.
        usableWidth = spec.SpiralPlateWidth.Convert(LengthType.MilliMeter) - 100;
        designPressure = model.DesignPressure.Convert(PressureType.BarGauge);
        secantThickness = SolveBySecant(spec.CoreDiameter.Convert(LengthType.MilliMeter), spec.SpiralPlateWidth.Convert(LengthType.MilliMeter), designPressure, corrosionAllowance, undermilledTolerance, elasticModulus.Convert(PressureType.MegapascalsGauge), 0.3);
        searchThickness = SolveWithSearch(spec.CoreDiameter.Convert(LengthType.MilliMeter), spec.SpiralPlateWidth.Convert(LengthType.MilliMeter), designPressure, corrosionAllowance, undermilledTolerance, searchFactor, allowableStress.Convert(PressureType.MegapascalsGauge));
        governingThickness = Math.Max(secantThickness, searchThickness);
        pressure = model.DesignPressure.Convert(PressureType.BarGauge);
        // Shell thickness here uses the GOST-style form D·P/(20σ·0.85/1.5 + P) on the core
        // diameter, plus both allowances.
        shellThickness = spec.CoreDiameter.Convert(LengthType.MilliMeter) * pressure / (20 * allowableStress.Convert(PressureType.MegapascalsGauge) * jointEfficiency / safetyFactor + pressure) + corrosionAllowance + undermilledTolerance;
        // The thickness is the largest of the two solver results and the shell formula, with a
        // floor of 3 mm.
        thickness = Math.Max(governingThickness, shellThickness);
        thickness = Math.Max(3, thickness);
        // The inner diameter removes the final thickness from both sides of the core.
        innerDiameter = spec.CoreDiameter.Convert(LengthType.MilliMeter) - 2 * thickness;
        // SolveBySecant is called here with the inner diameter, pressure, thickness, stud
        // diameter, both allowances and the reduced stress, so its result is taken as a stud
        // pitch.
        pitch1 = SolveBySecant(innerDiameter, pressure, thickness, studDiameter1, corrosionAllowance, undermilledTolerance, reducedStress);
        pitch2 = SolveBySecant(innerDiameter, pressure, thickness, studDiameter2, corrosionAllowance, undermilledTolerance, reducedStress);
        // Rows fit into the usable width after one stud diameter, plus one, with the cast dropping
        // any fraction. For example, a usable width of 900 and pitch of 100 give (900 − 40)/100 +
        // 1 = 9.6, which becomes 9.
        rowCount1 = (int)((usableWidth - studDiameter1) / pitch1 + 1);
        rowCount2 = (int)((usableWidth - studDiameter2) / pitch2 + 1);
        angle1 = SolveAngleIteration(innerDiameter, pressure, thickness, studDiameter1, corrosionAllowance, undermilledTolerance, reducedStress, pitch1);
        angle2 = SolveAngleIteration(innerDiameter, pressure, thickness, studDiameter2, corrosionAllowance, undermilledTolerance, reducedStress, pitch2);
        // Each offset is half the pitch times the tangent of the solved angle, so
        // SolveAngleIteration's result is used as radians.
        offset1 = 0.5 * pitch1 * Math.Tan(angle1);
        offset2 = 0.5 * pitch2 * Math.Tan(angle2);
        subtractions1 = CountSubtractions(rowCount1, studCount1);
        subtractions2 = CountSubtractions(rowCount2, studCount2);
        return new Measurements.Length(LengthType.MilliMeter, thickness);
    }
    #endregion
}
