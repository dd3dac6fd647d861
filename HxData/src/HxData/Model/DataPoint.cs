/*
 * Holds one stored curve of x/y detail rows and tests pressure and temperature points against it.
 * DataPointDetails loads the rows by query on first read and keeps them. DetailsOrderedByY caches
 * a copy of that list sorted by y descending, so neither list reflects rows added later. The
 * standard-aware method picks a design factor and converts inputs to gauge pascals and kelvin. The
 * instance IsBelowLine then divides curve x values by that factor, finds the y segment holding the
 * temperature, and hands its end points to the static IsBelowLine.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace HxData.Model
{
    [DbTable(name = "Part")]
    public class DataPoint : DbObject
    {
        /// <summary>
        /// Cache for DetailsOrderedByY, excluded from serialization.
        /// </summary>
        [NonSerialized]
        private List<DataPointDetail> detailsOrderByY;

        [Column(isPrimaryKey = true)] public int dataPointId { get; set; }

        [ForeignKey]
        public string description { get; set; }

        public ICollection<DataPointDetail> DataPointDetails
        {
            get
            {
                if (dataPointDetails == null)
                {
                    // Runs once; an empty result is kept as an empty list, so the query is not
                    // repeated.
                    dataPointDetails = DataQuery.GetWhereIn<DataPointDetail>(StringTable.Get(9909), dataPointId).ToList();
                }
                return dataPointDetails;
            }
        }

        private List<DataPointDetail> dataPointDetails;

        private List<DataPointDetail> DetailsOrderedByY
        {
            get
            {
                if (detailsOrderByY == null)
                {
                    detailsOrderByY = DataPointDetails.OrderByDescending(d => d.y).ToList();
                }
                return detailsOrderByY;
            }
        }

        /// <summary>
        /// Test if the pressure and temp point is below the data point
        /// </summary>
        /// <param name="pressure">pressure to test</param>
        /// <param name="temp">temp to test</param>
        /// <returns>true if the point is below the data point</returns>
        public bool IsPlateAssemblyBelowLine(Measurements.Pressure pressure, Measurements.Temperature temp, bool overridePressure, bool overrideTemp, EngineeringStandard engineeringStandard, ProductionLocation productionLocation)
        {
            // Standards not listed below keep 1.0. The factor divides each curve x, so with 1.3 a
            // curve x of 1,300,000 Pa becomes a limit of 1,000,000 Pa.
            double safetyFactor = 1.0;
            switch (engineeringStandard.Standard)
            {
                case EngineeringStandards.IS:
                case EngineeringStandards.ASME:
                case EngineeringStandards.NonCode:
                case EngineeringStandards.NBT47004:
                    safetyFactor = 1.3;
                    break;
                case EngineeringStandards.PED:
                    safetyFactor = 1.43;
                    break;
            }

            return IsBelowLine(pressure.Convert(Measurements.PressureType.PascalsGauge), temp.Convert(Measurements.TemperatureType.Kelvin), overridePressure, overrideTemp, safetyFactor);
        }

        public bool IsBelowLine(Measurements.Pressure pressure, Measurements.Temperature temp, bool overridePressure, bool overrideTemp)
        {
            return IsBelowLine(pressure.Convert(Measurements.PressureType.PascalsGauge), temp.Convert(Measurements.TemperatureType.Kelvin), overridePressure, overrideTemp, 1.0);
        }

        public bool IsBelowLine(double pressurePa, double tempK, bool overridePressure, bool overrideTemp, double designFactor = 1.0d)
        {
            // A pressure override answers true before any rows are loaded or checked.
            if (overridePressure)
            {
                return true;
            }
            if (DataPointDetails.Count == 0)
            {
                return false;
            }
            // With temperature ignored, the pressure is compared only against the largest x in the
            // curve, with tolerance 0.0001 and no design factor applied.
            if (overrideTemp)
            {
                double maxP = DataPointDetails.Max(m => m.x);
                return MathHelper.IsNearlyBelowOrEqual(pressurePa, maxP, 0.0001d, false);
            }
            else
            {
                // Last is the lowest y, since the list descends; the earlier count check
                // guarantees it exists.
                if (tempK < DetailsOrderedByY.Last().y)
                {
                    var last = DetailsOrderedByY.Last();
                    double? dpX = last.x;
                    double? dpY = last.y;
                    // Passing the rounded y as both y and y1 makes the static test reduce to
                    // pressurePa strictly less than that row's x divided by designFactor.
                    return DataPoint.IsBelowLine(pressurePa, dpY.Value, dpX / designFactor, Math.Round(dpY.Value, 6), null, null);
                }

                for (int i = 0; i < DetailsOrderedByY.Count - 1; i++)
                {
                    // get the range that the temperature is between and do a curve fit through those two points
                    var detailEnd = DetailsOrderedByY[i + 1];
                    // Since the list descends, detailEnd.y is the lower bound; if the temperature
                    // fits two adjacent segments, the earlier, hotter one is used.
                    if (MathHelper.IsNearlyBelowOrEqual(tempK, detailEnd.y, DetailsOrderedByY[i].y, 0.0001d, false))
                    {
                        double? detailStartX = DetailsOrderedByY[i].x;
                        double? detailEndX = detailEnd.x;
                        double? detailEndY = detailEnd.y;
                        double? detailStartY = DetailsOrderedByY[i].y;
                        return DataPoint.IsBelowLine(pressurePa, tempK, detailStartX / designFactor, detailStartY, detailEndX / designFactor, detailEndY);
                    }
                }
            }
            // Reached when no segment matched the temperature.
            return false;
        }

        public static bool IsBelowLine(double x, double y, double? x1, double? y1, double? x2, double? y2)
        {
            // Rounding to six places lets y match a y1 that was rounded the same way.
            y = Math.Round(y, 6);

            if (x1 != null && y1 != null)
            {
                // With only one point, true needs x strictly below x1 and y exactly equal to y1.
                if (x2 == null || y2 == null)
                {
                    if ((x < x1 && y == y1))
                    {
                        return true;
                    }
                    return false;
                }
                else
                {
                    // On a horizontal segment no interpolation is possible, so x is compared
                    // directly with x1.
                    if (y1 == y2)
                    {
                        if (x1 >= x)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        // Interpolates x on the line at y as x1 + (x1 - x2) / (y1 - y2) * (y -
                        // y1); for points (100, 300) and (200, 400) at y = 350 this gives 150,
                        // which is then compared with x at tolerance 0.0001.
                        if (MathHelper.IsNearlyEqual((((x1 - x2) / (y1 - y2)) * (y - y1) + x1).Value, x, 0.0001, true))
                        {
                            return true;
                        }
                        return false;
                    }
                }
            }
            return false;
        }
    }
}
