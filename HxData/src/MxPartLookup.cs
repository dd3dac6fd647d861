using System.Collections.Generic;
using System.Linq;
using HxData.Model;
using Measurements;

/// <summary>
/// Picks the Maxchanger's corner angle and cover plate: a part of the plate's material made at the
/// production location, with a rating for the engineering standard whose pressure-temperature line
/// holds the design point (or the overridden one), the thinnest such part first. None gives null.
/// </summary>
internal static class MxPartLookup
{
    internal static MxCornerAngle GetMxCornerAngle(IEnumerable<MxCornerAngle> cornerAngles, ProductionLocation productionLocation, EngineeringStandard engineeringStandard,
        Pressure pressure, Temperature temperature, bool overridePressure, bool overrideTemperature, MetalMatlCode plateMatlCode)
    {
        return cornerAngles
            .Where(a => a.matlCodeId == plateMatlCode.codeId && a.HasProductionLocation(productionLocation)
                && a.MxCornerAngleRatings.Any(r => r.HasEngineeringStandard(engineeringStandard) && r.DataPoint.IsBelowLine(pressure, temperature, overridePressure, overrideTemperature)))
            .OrderBy(a => a.Thickness.Convert(LengthType.Inch))
            .FirstOrDefault();
    }

    internal static MxCoverPlate GetMxCoverPlate(IEnumerable<MxCoverPlate> coverPlates, ProductionLocation productionLocation, EngineeringStandard engineeringStandard,
        Pressure pressure, Temperature temperature, bool overridePressure, bool overrideTemperature, MetalMatlCode plateMatlCode)
    {
        return coverPlates
            .Where(p => p.matlCodeId == plateMatlCode.codeId && p.HasProductionLocation(productionLocation)
                && p.MxCoverPlateRatings.Any(r => r.HasEngineeringStandard(engineeringStandard) && r.DataPoint.IsBelowLine(pressure, temperature, overridePressure, overrideTemperature)))
            .OrderBy(p => p.Thickness.Convert(LengthType.Inch))
            .FirstOrDefault();
    }
}
