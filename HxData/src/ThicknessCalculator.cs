using System;
using System.Collections.Generic;
using System.Linq;

using HxData.Model;
using Measurements;

/// <summary>
/// The shell round a welded plate pack, as MinimumPlateCalculator sizes its clearance and body
/// flange from it: the inside diameter the plate needs and the wall the design pressure needs.
/// </summary>
internal static class ThicknessCalculator
{
    /// <summary>
    /// The circle round the model's plate (its current plate constant, in metres): the plate's
    /// diagonal. A shell-and-tube arrangement (jcbMethod) carries the enlarged plate, whose length
    /// takes the shell-side ports.
    /// </summary>
    internal static Length GetShellInsideDiameter(Model model, ProductionLocation productionLocation, bool jcbMethod)
    {
        PlateConstant plate = model.ModelCombs.Select(mc => mc.GetPlateConstant()).FirstOrDefault(pc => pc != null);
        if (plate == null)
        {
            throw new CalculationException2(ErrorCode.NotFound, StringTable.GetText2(85015));
        }

        double length = jcbMethod && plate.EnlargedLength > plate.Length ? plate.EnlargedLength : plate.Length;
        return new Length(LengthType.Meter, Math.Sqrt(length * length + plate.Width * plate.Width));
    }

    /// <summary>
    /// The shell wall for the design pressure by the thin-cylinder hoop formula t = P R / (S E -
    /// 0.6 P), with S the allowable stress of the shell material at the design temperature: the
    /// first frame material, else the model's first shell material at the location. The welded
    /// seam of a shell-and-tube shell (jcbMethod) counts with a joint efficiency of 0.85, a
    /// seamless one with 1. roundUp takes the next whole millimetre.
    /// </summary>
    internal static void CalculateRequiredThickness(Model model, ProductionLocation productionLocation, IList<MetalMatlCode> frameMatlCodes,
        Pressure designPressure, Temperature designTemperature, bool roundUp, bool jcbMethod, out MetalMatlCode shellMatlCode, out Length requiredThickness)
    {
        shellMatlCode = frameMatlCodes.FirstOrDefault()
            ?? model.ModelShells.Where(ms => ms.HasProductionLocation(productionLocation)).Select(ms => ms.MatlCode).FirstOrDefault();
        Pressure allowableStress = shellMatlCode != null && shellMatlCode.MatlAllowableStress != null
            ? shellMatlCode.MatlAllowableStress.GetPressure(designTemperature)
            : null;
        if (allowableStress == null)
        {
            throw new CalculationException2(ErrorCode.NotFound, StringTable.GetText2(85015));
        }

        double p = designPressure.Convert(PressureType.MegapascalsGauge);
        double s = allowableStress.Convert(PressureType.MegapascalsGauge);
        double radius = GetShellInsideDiameter(model, productionLocation, jcbMethod).Convert(LengthType.MilliMeter) / 2.0;
        double jointEfficiency = jcbMethod ? 0.85 : 1.0;
        double denominator = s * jointEfficiency - 0.6 * p;
        if (denominator <= 0.0)
        {
            throw new CalculationException2(ErrorCode.OutOfRange, StringTable.GetText2(85015));
        }

        double thickness = p * radius / denominator;
        requiredThickness = new Length(LengthType.MilliMeter, roundUp ? Math.Ceiling(thickness) : thickness);
    }
}
