/*
 * Stores one data point's curve of details, where x is pressure and y is temperature, and tests
 * whether an operating condition lies below that curve. The details are fetched lazily and cached,
 * and a second cached copy sorted by falling y drives the segment search. The public overloads
 * convert units and pick a design factor, then reach the numeric IsBelowLine, which ends in the
 * static point-against-line test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HxData;
using Measurements;

namespace HxData.Model
{
    [TypeInfoAttribute(Summary = "Part")]
    public class DataPoint : DbObject
    {
        /// <summary>
        /// Cache of DataPointDetails sorted by y, built only while null; NonSerialized leaves it
        /// out of serialized state.
        /// </summary>
        [NonSerialized]
        private List<DataPointDetail> detailsOrderByY;

        private List<DataPointDetail> dataPointDetails;

        #region public Properties

        private int _dataPointId;
        public int dataPointId
        {
            get { return _dataPointId; }
            set { _dataPointId = value; }
        }

        private string _description;
        [FieldInfoAttribute]
        public string description
        {
            get { return _description; }
            set { _description = value; }
        }

        public ICollection<DataPointDetail> DataPointDetails
        {
            get
            {
                if (dataPointDetails == null)
                {
                    // Loaded once on first access through DataQuery, using a query text from
                    // StringTable and this point's dataPointId; later reads return the cached
                    // list, so later changes in storage are not seen.
                    dataPointDetails = DataQuery.Query<DataPointDetail>(StringTable.GetText2(9909), dataPointId).ToList();
                }

                return dataPointDetails;
            }
        }

        private List<DataPointDetail> DetailsOrderedByY
        {
            get
            {
                if (detailsOrderByY == null)
                {
                    // Highest y comes first, so Last() is the coldest point and each neighbouring
                    // pair j, j+1 spans a falling y interval.
                    detailsOrderByY = this.DataPointDetails.OrderByDescending(d => d.y).ToList();
                }

                return this.detailsOrderByY;
            }
        }

        #endregion public Properties

        #region public Methods

        // Check points below the plate assembly thermal expansion line to see if they are protected by the plate assembly.
        public bool IsPlateAssemblyBelowLine(Pressure pressure, Temperature temp, bool overridePressure, bool overrideTemp, EngineeringStandard engineeringStandard, ProductionLocation productionLocation)
        {
            // set design factors
            double globalDesignFactor = 1.0;
            double designFactor = globalDesignFactor;
            // The design factor divides the curve's pressures before comparison: IS, ASME, NonCode
            // and NBT47004 use 1.3, PED uses 1.43, and the combined ASME | NonCode value or any
            // unlisted standard keeps 1.0.
            switch (engineeringStandard.Standard)
            {
                case EngineeringStandards.IS:
                case EngineeringStandards.ASME:
                case EngineeringStandards.NonCode:
                    designFactor = 1.3;
                    break;
                case EngineeringStandards.ASME | EngineeringStandards.NonCode:
                    break;
                case EngineeringStandards.NBT47004:
                    designFactor = 1.3;
                    break;
                case EngineeringStandards.PED:
                    designFactor = 1.43;
                    break;
            }

            // Pressure is passed as gauge pascals and temperature as kelvin, the units the numeric
            // overload works in.
            return this.IsBelowLine(pressure.Convert(PressureType.PascalsGauge), temp.Convert(TemperatureType.Kelvin), overridePressure, overrideTemp, designFactor);
        }

        // Check points below the plate assembly thermal expansion line to see if they are protected by the plate assembly.
        public bool IsBelowLine(Pressure pressure, Temperature temp, bool overridePressure, bool overrideTemp)
        {
            // Same conversion as above, but no design factor is given, so the default 1.0 applies.
            return this.IsBelowLine(pressure.Convert(PressureType.PascalsGauge), temp.Convert(TemperatureType.Kelvin), overridePressure, overrideTemp);
        }

        /// <summary>
        /// When overridePressure is false the check passes at once. With overrideTemp false only
        /// pressure counts: the largest stored x is compared to pressurePa and no design factor is
        /// applied. Otherwise tempK selects a curve segment and the static overload tests the point
        /// against it.
        /// </summary>
        public bool IsBelowLine(double pressurePa, double tempK, bool overridePressure, bool overrideTemp, double designFactor = 1.0)
        {
            if (!overridePressure)
                return true;

            int count = this.DataPointDetails.Count;
            // Every branch inside returns, so the body runs at most once; with no details the loop
            // is skipped and the result is false.
            for (int i = 0; count > i; i++)
            {
                List<DataPointDetail> details = this.DetailsOrderedByY;
                if (overrideTemp == false)
                {
                    double maxPressure = this.DataPointDetails.Max(d => d.x);
                    return FloatComparer.FGreaterThan(maxPressure, pressurePa, 1.0e-4, true);
                }
                else
                {
                    double pressure = pressurePa;
                    double temp = tempK;

                    // Below the coldest stored temperature, the coldest point alone is used as a
                    // one-point line. Its own rounded y is passed as both y values, so the static
                    // equality holds and only pressure decides. Example: factor 1.3, x = 1.3e6 and
                    // pressure 9e5 give 9e5 < 1e6, which is true.
                    if (tempK < details.Last().y)
                    {
                        DataPointDetail hd = details.Last();
                        double? x = hd.x;
                        double? y = hd.y;
                        double? x1 = null;
                        double? y1 = null;

                        return IsBelowLine(pressure, y.Value, x / designFactor, Math.Round(y.Value, 6), x1 / designFactor, y1);
                    }
                    else
                    {
                        // Walks neighbouring pairs from the hottest point down. The first pair
                        // that FloatComparer.FEquals accepts for tempK against their two y values
                        // gives the segment, with both pressures divided by the design factor. If
                        // no pair matches, the result is false.
                        for (int j = 0; details.Count - 1 > j; j++)
                        {
                            if (FloatComparer.FEquals(tempK, details[j + 1].y, details[j].y, 1.0e-4, false))
                            {
                                // We need to search for the closest thermal points to the one received.
                                double? x = details[j].x;
                                double? y = details[j].y;
                                double? x1 = details[j + 1].x;
                                double? y1 = details[j + 1].y;

                                return IsBelowLine(pressure, temp, x / designFactor, y, x1 / designFactor, y1);
                            }

                        }
                        return false;
                    }
                }
            }

            return false;
        }

        #endregion public Methods

        #region public static Methods

        // Checks to see if a point is located below the given line.
        // x,y = The point to check.
        // x1,y1,x2,y2 = The line.
        public static bool IsBelowLine(double x, double y, double? x1, double? y1, double? x2, double? y2)
        {
            // Without a first line point, nothing counts as below the line.
            if (!x1.HasValue || !y1.HasValue)
                return false;

            // y is rounded to six places so that the equality tests against y1 match the rounded
            // value the callers pass.
            y = Math.Round(y, 6);
            if (x2 == null || y2 == null)
            {
                // One-point line: the point is below only when x is strictly smaller and y equals
                // y1.
                if (x < x1 && y == y1)
                    return true;
            }
            else if (y1 == y2)
            {
                // Horizontal line (equal y values): the point is below when x does not exceed x1,
                // and x2 is ignored.
                if (x1 >= x)
                    return true;
            }
            else
            {
                bool equals = true;
                // Interpolates the line's x at height y and checks that it exceeds x within
                // tolerance 1.0e-4, with the equals flag set. Example: for the line (2e6, 400) to
                // (1e6, 300) and y = 350, the slope is 1e4, times -50 gives -5e5, plus 2e6 gives
                // 1.5e6, so x = 1.2e6 is below.
                if (FloatComparer.FGreaterThan((x2.Value - x1.Value) / (y2.Value - y1.Value) * (y - y1.Value) + x1.Value, x, 1.0e-4, equals))
                    return true;
            }

            return false;
        }

        #endregion public static Methods
    }
}
