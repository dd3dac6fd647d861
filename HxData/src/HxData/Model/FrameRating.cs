/*
 * Maps a Part database row that ties a frame to a data point and carries two integer bit masks,
 * one for engineering standard and one for production location. Frame and DataPoint are loaded
 * through DataQuery.GetById on first read and then kept.
 */
using Measurements;

namespace HxData.Model
{
    [DbTable(Database = "Part")] public class FrameRating : DbObject, IEngineeringStandard, IProductionLocation
    {
        #region Fields

        /// <summary>
        /// Caches behind the Frame and DataPoint properties. Once filled they are never refreshed,
        /// so changing frameId or dataPointId afterwards still returns the earlier object.
        /// </summary>
        private Frame _frame;
        private DataPoint _dataPoint;

        private int _frameRatingId;
        private int _frameId;
        private int _engineeringStandardBitMask;
        private int _dataPointId;
        private int _productionLocationBitMask;

        #endregion

        #region Properties

        [Column(isPrimaryKey = true)] public int frameRatingId { get { return _frameRatingId; } set { _frameRatingId = value; } }
        [ForeignKey] public int frameId { get { return _frameId; } set { _frameId = value; } }
        /// <summary>
        /// Kept as a raw int mask; this class does not decode which bits are set.
        /// </summary>
        [ForeignKey] public int engineeringStandardBitMask { get { return _engineeringStandardBitMask; } set { _engineeringStandardBitMask = value; } }
        [ForeignKey] public int dataPointId { get { return _dataPointId; } set { _dataPointId = value; } }
        [ForeignKey] public int productionLocationBitMask { get { return _productionLocationBitMask; } set { _productionLocationBitMask = value; } }

        /// <summary>
        /// Frame
        /// </summary>
        public Frame Frame { get { return _frame ?? (_frame = DataQuery.GetById<Frame>(this.frameId)); } }

        /// <summary>
        /// DataPoint
        /// </summary>
        public DataPoint DataPoint { get { return _dataPoint ?? (_dataPoint = DataQuery.GetById<DataPoint>(this.dataPointId)); } }
        #endregion
    }
}
