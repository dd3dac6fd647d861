/*
 * Holds one x/y pair of a data point's curve, linked to its DataPoint by dataPointId. The owning
 * point is fetched through DataQuery on first access and then cached. Pressure and Temperature
 * wrap x and y in measurement types using the database units, and build a new object on each read.
 */
using HxData;
using Measurements;

namespace HxData.Model
{
    [TypeInfoAttribute(Summary = "Part")]
    public class DataPointDetail : DbObject
    {
        private int _dataPointDetailId;
        public int dataPointDetailId
        {
            get { return _dataPointDetailId; }
            set { _dataPointDetailId = value; }
        }

        private int _dataPointId;
        [FieldInfoAttribute]
        public int dataPointId
        {
            get { return _dataPointId; }
            set { _dataPointId = value; }
        }

        private double _x;
        [FieldInfoAttribute]
        public double x
        {
            get { return _x; }
            set { _x = value; }
        }

        private double _y;
        [FieldInfoAttribute]
        public double y
        {
            get { return _y; }
            set { _y = value; }
        }

        private DataPoint dataPoint;
        public DataPoint DataPoint
        {
            get
            {
                if (this.dataPoint == null)
                {
                    // Cached after the first lookup, so a later change of dataPointId does not
                    // reload it.
                    dataPoint = DataQuery.GetObject<DataPoint>(dataPointId);
                }

                return this.dataPoint;
            }
        }

        public Pressure Pressure
        {
            get { return new Pressure(Pressure.DatabaseUOMGauge, this.x); }
        }

        public Temperature Temperature
        {
            get { return new Temperature(Temperature.GetDatabaseUOM(), this.y); }
        }
    }
}
