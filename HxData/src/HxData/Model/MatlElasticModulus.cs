/*
 * Reads an elastic-modulus curve for a metal material from a Part data point and returns its value
 * at a given temperature, typed as a Pressure. GetPressure orders the details by temperature,
 * picks the closest stored points below and above the request, and interpolates between them in
 * database units. MetalMatlCode and DataPoint are fetched by id on first access and cached.
 */
using System;
using System.Linq;
using System.Text;
using Measurements;

namespace HxData.Model
{
    [DbTable(Database = "Part")] public class MatlElasticModulus : DbObject
    {
        #region Fields

        private MetalMatlCode _metalMatlCode;
        private DataPoint _dataPoint;

        private int _matlElasticModulusId;
        private int _matlCodeId;
        private int _dataPointId;


        #endregion

        #region Properties

        [Column(isPrimaryKey = true)] public int matlElasticModulusId { get { return _matlElasticModulusId; } set { _matlElasticModulusId = value; } }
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
            // Lazy query: LastOrDefault and FirstOrDefault each re-enumerate and re-sort it. Both
            // searches depend on this ascending order.
            var values = from c in DataPoint.DataPointDetails orderby c.Temperature select c;
            // Rounded to six decimals in the database unit so that a converted value almost equal
            // to a stored temperature hits that point exactly.
            var temperatureK = new Temperature(Temperature.GetDatabaseUOM(), Math.Round(temperature.Convert(Temperature.GetDatabaseUOM()), 6));

            var fromPoint = values.LastOrDefault(r => r.Temperature.LessThanOrEqual(temperatureK));
            var toPoint = values.FirstOrDefault(r => r.Temperature.GreaterThanOrEqual(temperatureK));

            // If there are no details or the temperature lies outside the stored range, a search
            // returns null and so does the method. If a stored point matches, a copy of its
            // pressure is returned unconverted.
            if (fromPoint == null || toPoint == null)
                return null;
            else if (fromPoint.Temperature == toPoint.Temperature)
                return fromPoint.Pressure.Clone();
            else
            {
                // Linear interpolation in gauge database units: stored points 300→10 and 400→20
                // yield 15 at 350. This step uses the unrounded request temperature.
                var pressure = Interpolator.Interpolate(fromPoint.Pressure.Convert(Pressure.DatabaseUOMGauge), toPoint.Pressure.Convert(Pressure.DatabaseUOMGauge),
                    fromPoint.Temperature.Convert(Temperature.GetDatabaseUOM()), toPoint.Temperature.Convert(Temperature.GetDatabaseUOM()), temperature.Convert(Temperature.GetDatabaseUOM()));

                return new Pressure(Pressure.DatabaseUOMGauge, pressure);
            }
        }

        #endregion
    }
}
