/*
 * Reads a rating curve for a metal material from a Part data point and returns the pressure at a
 * requested temperature. GetPressure sorts the details by temperature, locates the stored points
 * at or below and at or above that temperature, and interpolates between them in database units.
 * MetalMatlCode and DataPoint are loaded by id on first read and kept afterwards.
 */
using System;
using System.Linq;
using System.Text;
using Measurements;

namespace HxData.Model
{
    [DbTable(Database = "Part")] public class MatlRating : DbObject
    {
        #region Fields

        private MetalMatlCode _metalMatlCode;
        private DataPoint _dataPoint;

        private int _matlRatingId;
        private int _matlCodeId;
        private int _dataPointId;

        #endregion

        #region Properties

        [Column(isPrimaryKey = true)] public int matlRatingId { get { return _matlRatingId; } set { _matlRatingId = value; } }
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
            // Deferred: each search below enumerates and sorts the details again, and each needs
            // them in ascending temperature order.
            var values = from c in DataPoint.DataPointDetails orderby c.Temperature select c;
            // Rounding to six decimals in database units lets a request that is a hair off a
            // stored temperature after conversion match it exactly.
            var temperatureK = new Temperature(Temperature.GetDatabaseUOM(), Math.Round(temperature.Convert(Temperature.GetDatabaseUOM()), 6));

            var fromPoint = values.LastOrDefault(r => r.Temperature.LessThanOrEqual(temperatureK));
            var toPoint = values.FirstOrDefault(r => r.Temperature.GreaterThanOrEqual(temperatureK));

            // An empty detail list, or a temperature below the lowest or above the highest stored
            // point, yields null. An exact match returns a clone of the stored pressure in its
            // original unit.
            if (fromPoint == null || toPoint == null)
                return null;
            else if (fromPoint.Temperature == toPoint.Temperature)
                return fromPoint.Pressure.Clone();
            else
            {
                // Linear in gauge database units: points 300→10 and 400→20 give 15 at 350. The
                // unrounded request temperature is used here.
                var pressure = Interpolator.Interpolate(fromPoint.Pressure.Convert(Pressure.DatabaseUOMGauge), toPoint.Pressure.Convert(Pressure.DatabaseUOMGauge),
                    fromPoint.Temperature.Convert(Temperature.GetDatabaseUOM()), toPoint.Temperature.Convert(Temperature.GetDatabaseUOM()), temperature.Convert(Temperature.GetDatabaseUOM()));

                return new Pressure(Pressure.DatabaseUOMGauge, pressure);
            }
        }

        #endregion
    }
}
