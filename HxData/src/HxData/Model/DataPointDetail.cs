/*
 * One x/y row of a DataPoint curve, keyed by its own id and linked to its parent by dataPointId.
 * The parent is fetched by id on first read and cached. Pressure and Temperature wrap x and y in
 * database units, gauge for pressure, and build a new object on each read.
 */
namespace HxData.Model
{
    [DbTable(name = "Part")]
    public class DataPointDetail : DbObject
    {
        [Column(isPrimaryKey = true)] public int dataPointDetailId { get; set; }
        [ForeignKey]
        public int dataPointId { get; set; }
        [ForeignKey]
        public double x { get; set; }
        [ForeignKey]
        public double y { get; set; }

        public DataPoint DataPoint
        {
            get
            {
                if (dataPoint == null)
                {
                    dataPoint = DataQuery.GetById<DataPoint>(dataPointId);
                }
                return dataPoint;
            }
        }
        private DataPoint dataPoint;
        public Measurements.Pressure Pressure { get { return new Measurements.Pressure(Measurements.Pressure.DatabaseUOMGauge, x); } }

        public Measurements.Temperature Temperature { get { return new Measurements.Temperature(Measurements.Temperature.GetDatabaseUOM(), y); } }
    }
}
