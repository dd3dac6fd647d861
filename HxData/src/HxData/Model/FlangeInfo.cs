/*
 * Dimensions and weight for a nominal size and rating code pair. The row also carries the
 * engineering-standard and production-location bit masks used by the interface extension methods.
 * Size and rating objects are looked up by id on first read and cached. The nullable measurements
 * are exposed as Length or Mass values in the database unit.
 */
using System;
using System.Data.SqlClient;
using System.Data.SQLite;

namespace HxData.Model
{
    [DbTable(QueryView = "Part")]
    public class FlangeInfo : DbObject, IEngineeringStandard, IProductionLocation
    {
        #region Constructor
        #endregion

        #region Properties
        private NominalSize nominalSize;
        private RatingCode ratingCode;

        [Column(isPrimaryKey = true)] public Int32 flangeInfoId { get; set; }

        [ForeignKey]
        public Int32 nominalSizeId { get; set; }

        [ForeignKey]
        public Int32 ratingCodeId { get; set; }

        [ForeignKey]
        public Double? outsideDiameter { get; set; }

        [ForeignKey]
        public Double? slipOnLengthThruHub { get; set; }

        [ForeignKey]
        public Double? slipOnWeight { get; set; }

        /// <summary>
        /// Each set bit marks one engineering standard; EngineeringStandardExt tests a standard by
        /// masking against this value.
        /// </summary>
        [ForeignKey]
        public Int32 engineeringStandardBitMask { get; set; }

        [ForeignKey]
        public Int32 productionLocationBitMask { get; set; }

        public NominalSize NominalSize
        {
            get { return (this.nominalSize != null) ? this.nominalSize : this.nominalSize = DataQuery.GetById<NominalSize>(this.nominalSizeId); }
        }

        public RatingCode RatingCode
        {
            get { return (this.ratingCode != null) ? this.ratingCode : this.ratingCode = DataQuery.GetById<RatingCode>(this.ratingCodeId); }
        }

        /// <summary>
        /// A missing value becomes 0.0, so these properties cannot distinguish an absent
        /// measurement from a zero one.
        /// </summary>
        public Measurements.Length OutsideDiameter { get { return new Measurements.Length(Measurements.Length.GetDatabaseUOM(), (this.outsideDiameter.HasValue) ? this.outsideDiameter.Value : 0.0); } }
        public Measurements.Length SlipOnLengthThruHub { get { return new Measurements.Length(Measurements.Length.GetDatabaseUOM(), (this.slipOnLengthThruHub.HasValue) ? this.slipOnLengthThruHub.Value : 0.0); } }
        public Measurements.Mass SlipOnWeight { get { return new Measurements.Mass(Measurements.Mass.GetDatabaseUOM(), (this.slipOnWeight.HasValue) ? this.slipOnWeight.Value : 0.0); } }
        #endregion

        #region Methods
        public override String ToString()
        {
            // Both related objects are loaded to build this text.
            return this.NominalSize + " - " + this.RatingCode;
        }
        #endregion
    }
}
