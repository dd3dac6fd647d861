using System;
using System.Collections.Generic;
using System.Linq;
using HxData.Model;
using Measurements;

/// <summary>
/// The frame assembly a plate pack hangs in: among the model's frames made at the site in an
/// allowed material and pressure class, whose rating under the standard holds the design pressure
/// and temperature, the assembly for the tightening dimension and standard on an allowed support
/// that takes the plate count with its expansion, the cheapest first.
/// </summary>
internal static class FrameAssyFactory
{
    // The same choice for the sizing request of SpiralCostCalculator's superchanger construction.
    internal static FrameAssy GetFrameAssy(Model model, TighteningDimension tighteningDimension, ProductionLocation productionLocation,
        EngineeringStandard engineeringStandard, IEnumerable<MetalMatlCode> frameMatlCodes, int noOfPlates, double plateExpansion,
        Pressure designPressure, Temperature designTemperature, bool overridePressure, bool overrideTemperature, bool overrideMaxPlates,
        PressureClassCode pressureClassCode, IEnumerable<SupportTypeCode> supportTypeCodes, ExchangerModel input)
    {
        // That request names one pressure class, or none for any.
        PressureClassCode[] pressureClassCodes = pressureClassCode == null ? new PressureClassCode[0] : new[] { pressureClassCode };
        return GetFrameAssy(model, tighteningDimension, productionLocation, engineeringStandard, frameMatlCodes, noOfPlates, plateExpansion,
            designPressure, designTemperature, overridePressure, overrideTemperature, overrideMaxPlates, pressureClassCodes, supportTypeCodes, (ExchangerSpecification)null);
    }

    internal static FrameAssy GetFrameAssy(Model model, TighteningDimension tighteningDimension, ProductionLocation productionLocation,
        EngineeringStandard engineeringStandard, IEnumerable<MetalMatlCode> frameMatlCodes, int noOfPlates, double plateExpansion,
        Pressure designPressure, Temperature designTemperature, bool overridePressure, bool overrideTemperature, bool overrideMaxPlates,
        IEnumerable<PressureClassCode> pressureClassCodes, IEnumerable<SupportTypeCode> supportTypeCodes, ExchangerSpecification input)
    {
        // The expansion is a percentage of the plates: 100 plates and 10 % need room for 110.
        int requiredPlates = (int)Math.Ceiling(noOfPlates * (1d + plateExpansion / 100d));
        ModelControl modelControl = model.GetModelControl(productionLocation);

        // An empty list of materials, pressure classes or supports allows any.
        IEnumerable<Frame> frames = model.ModelFrames.Select(m => m.Frame).Where(f => f.HasProductionLocation(productionLocation)
            && (!frameMatlCodes.Any() || frameMatlCodes.Contains(f.MetalMatlCode))
            && (!pressureClassCodes.Any() || pressureClassCodes.Contains(f.PressureClassCode))
            && f.FrameRatings.Any(r => r.HasEngineeringStandard(engineeringStandard) && r.HasProductionLocation(productionLocation)
                && r.DataPoint.IsBelowLine(designPressure, designTemperature, overridePressure, overrideTemperature)));

        FrameAssy frameAssy = frames.SelectMany(f => f.FrameAssies).Where(a => a.HasProductionLocation(productionLocation)
            && a.TighteningDimension == tighteningDimension && a.EngineeringStandard == engineeringStandard
            && (!supportTypeCodes.Any() || supportTypeCodes.Contains(a.SupportTypeCode))
            && (overrideMaxPlates || a.GetMaxNoOfPlates(modelControl, tighteningDimension, productionLocation) >= requiredPlates))
            .OrderBy(a => a.GetEffectiveBaseCost(productionLocation)).FirstOrDefault();

        if (frameAssy == null)
            throw new ModelException(string.Format("No frame for model {0} takes {1} plates at this pressure, temperature, standard and production location.",
                model.model, requiredPlates));
        return frameAssy;
    }
}
