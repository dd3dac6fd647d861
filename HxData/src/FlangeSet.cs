using System.Collections.Generic;
using System.Linq;

using HxData.Model;
using Measurements;

/// <summary>
/// A body flange chosen for a removable-core shell: the flange record and the nozzle rating whose
/// pressure-temperature line it is rated by. MinimumPlateCalculator adds its length through the
/// hub (LengthThroughHub) to the plate stack.
/// </summary>
internal class FlangeSet
{
    internal FlangeSet(FlangeInfo flangeInfo, NozzleRating nozzleRating)
    {
        FlangeInfo = flangeInfo;
        NozzleRating = nozzleRating;
    }

    internal FlangeInfo FlangeInfo { get; private set; }

    internal NozzleRating NozzleRating { get; private set; }

    /// <summary>The flange's length through the hub.</summary>
    internal Length LengthThroughHub { get { return FlangeInfo.SlipOnLengthThruHub; } }

    /// <summary>
    /// The smallest flange at least as wide as the body flange diameter whose rating, in a
    /// material of either side's inlet nozzles (any material when neither side names one), holds
    /// the design pressure and temperature under the standard and at the location. Null when none
    /// does.
    /// </summary>
    internal static FlangeSet GetBodyFlange(IEnumerable<NozzleRating> nozzleRatings, IEnumerable<FlangeInfo> flangeInfos,
        IEnumerable<MetalMatlCode> side1Materials, IEnumerable<MetalMatlCode> side2Materials, Pressure designPressure,
        Temperature designTemperature, bool overridePressure, bool overrideTemperature, Length bodyFlangeDiameter,
        EngineeringStandard engineeringStandard, ProductionLocation productionLocation)
    {
        var materialIds = side1Materials.Concat(side2Materials).Where(m => m != null).Select(m => m.codeId).ToList();
        var ratings = nozzleRatings.Where(nr => nr.engineeringStandardId == engineeringStandard.engineeringStandardId
                && (materialIds.Count == 0 || materialIds.Contains(nr.metalMatlCodeId))
                && nr.DataPoint.IsBelowLine(designPressure, designTemperature, overridePressure, overrideTemperature))
            .ToList();

        return (from fi in flangeInfos
                where fi.HasEngineeringStandard(engineeringStandard) && fi.HasProductionLocation(productionLocation)
                    && fi.OutsideDiameter.Convert(LengthType.Meter) >= bodyFlangeDiameter.Convert(LengthType.Meter)
                from nr in ratings
                where nr.ratingCodeId == fi.ratingCodeId
                orderby fi.OutsideDiameter.Convert(LengthType.Meter), fi.SlipOnWeight.Convert(MassType.KiloGrams)
                select new FlangeSet(fi, nr)).FirstOrDefault();
    }
}
