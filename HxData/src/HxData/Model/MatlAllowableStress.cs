/*
 * Reads an allowable-stress curve for a metal material from a Part data point and returns its
 * value at a requested temperature as a Pressure. GetPressure sorts the data point's details by
 * temperature, finds the nearest stored points at or below and at or above the request, then
 * interpolates between them in database units. MetalMatlCode and DataPoint each load once by id.
 */
using System;
using System.Linq;
using System.Text;
using Measurements;

namespace HxData.Model
{
    [DbTable(Database = "Part")] public class MatlAllowableStress : DbObject
    {
        #region Fields

        private MetalMatlCode _metalMatlCode;
        private DataPoint _dataPoint;

        private int _matlAllowableStressId;
        private int _matlCodeId;
        private int _dataPointId;


        #endregion

        #region Properties

        [Column(isPrimaryKey = true)] public int matlAllowableStressId { get { return _matlAllowableStressId; } set { _matlAllowableStressId = value; } }
        [ForeignKey] public int matlCodeId { get { return _matlCodeId; } set { _matlCodeId = value; } }
        [ForeignKey] public int dataPointId { get { return _dataPointId; } set { _dataPointId = value; } }

        /// <summary>
        /// MetalMatlCode
        /// </summary>
        public MetalMatlCode MetalMatlCode { get { return _metalMatlCode ?? (_metalMatlCode = DataQuery.GetById<MetalMatlCode>(this.matlCodeId)); } }

        /// <summary>
        /// DataPoint
        /// </summary>
        public DataPoint DataPoint { get { return _dataPoint ?? (_dataPoint = DataQuery.GetById<DataPoint>(this.dataPointId)); } }

        #endregion

        #region Methods

        /// <summary>
        /// Gets a linearly interpolated one-dimensional thermodynamic data point associated with the specified object.
        /// </summary>
        /// <returns>The pressure of the one-dimensional data point</returns>
        public Pressure GetPressure(Temperature temperature)
        {
            // Deferred query: each of the two searches below enumerates and sorts it again, and
            // both rely on the ascending temperature order.
            var values = from c in DataPoint.DataPointDetails orderby c.Temperature select c;
            // Rounding to six decimals in the database unit lets a request that differs from a
            // stored temperature only by conversion noise match that point exactly.
            var temperatureK = new Temperature(Temperature.GetDatabaseUOM(), Math.Round(temperature.Convert(Temperature.GetDatabaseUOM()), 6));

            var fromPoint = values.LastOrDefault(r => r.Temperature.LessThanOrEqual(temperatureK));
            var toPoint = values.FirstOrDefault(r => r.Temperature.GreaterThanOrEqual(temperatureK));

            // With no details, or a temperature outside the stored range, one search finds nothing
            // and null is returned. An exact match returns a copy of the stored pressure in its
            // own unit.
            if (fromPoint == null || toPoint == null)
                return null;
            else if (fromPoint.Temperature == toPoint.Temperature)
                return fromPoint.Pressure.Clone();
            else
            {
                // Interpolates linearly in gauge database units: points 300→10 and 400→20 give 15
                // at 350. This step uses the unrounded request temperature.
                var pressure = Interpolator.Interpolate(fromPoint.Pressure.Convert(Pressure.DatabaseUOMGauge), toPoint.Pressure.Convert(Pressure.DatabaseUOMGauge),
                    fromPoint.Temperature.Convert(Temperature.GetDatabaseUOM()), toPoint.Temperature.Convert(Temperature.GetDatabaseUOM()), temperature.Convert(Temperature.GetDatabaseUOM()));

                return new Pressure(Pressure.DatabaseUOMGauge, pressure);
            }
        }

        #endregion
    }
}
