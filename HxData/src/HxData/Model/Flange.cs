/*
 * Flange part record holding foreign-key ids. Each id is resolved on first read into its related
 * object and cached in a private field. Weight wraps the stored number as a Mass in the database
 * unit. FlangeInfo is fetched with a composite key built from the nominal size id and the loaded
 * NozzleRating's rating code id, so reading it also loads NozzleRating.
 */
using System;
using Measurements;

namespace HxData.Model
{
    [DbTable(QueryView = "Part")]
    public class Flange : Cost<FlangeCost>
    {
        #region Constructor
        #endregion

        #region Properties
        private ConnectionCode connectionCode;
        private NominalSize nominalSize;
        private NozzleRating nozzleRating;
        private MetalMatlCode matlCode;
        private FlangeInfo flangeInfo;

        [Column(isPrimaryKey = true)] public Int32 flangeId { get; set; }

        [ForeignKey]
        public Int32 connectionCodeId { get; set; }

        [ForeignKey]
        public Int32 matlCodeId { get; set; }

        [ForeignKey]
        public Int32 nominalSizeId { get; set; }

        [ForeignKey]
        public Int32 nozzleRatingId { get; set; }

        [ForeignKey]
        public Double weight { get; set; }

        public Mass Weight { get { return new Mass(Mass.GetDatabaseUOM(), this.weight); } }

        public ConnectionCode ConnectionCode
        {
            // The null test doubles as the cache check; if the lookup returns null, the next read
            // queries again.
            get { return (this.connectionCode != null) ? this.connectionCode : this.connectionCode = DataQuery.GetById<ConnectionCode>(this.connectionCodeId); }
        }

        public NominalSize NominalSize
        {
            get { return (this.nominalSize != null) ? this.nominalSize : this.nominalSize = DataQuery.GetById<NominalSize>(this.nominalSizeId); }
        }

        public NozzleRating NozzleRating
        {
            get { return (this.nozzleRating != null) ? this.nozzleRating : this.nozzleRating = DataQuery.GetById<NozzleRating>(this.nozzleRatingId); }
        }

        public MetalMatlCode MatlCode
        {
            get { return (this.matlCode != null) ? this.matlCode : this.matlCode = DataQuery.GetById<MetalMatlCode>(this.matlCodeId); }
        }

        public FlangeInfo FlangeInfo
        {
            get
            {
                // The query text is read on every access, even once FlangeInfo is cached.
                String query = GlobalStrings.FlangeInfoQuery;
                // Key order is nominal size id, then rating code id; reading this.NozzleRating
                // here triggers its lookup if not yet loaded.
                return (this.flangeInfo != null) ? this.flangeInfo : this.flangeInfo = DataQuery.GetById<FlangeInfo>(query, new Int32[] { this.nominalSizeId, this.NozzleRating.ratingCodeId });
            }
        }
        #endregion

        #region Methods
        public override string ToString()
        {
            // Building this string loads all three related objects.
            return this.NominalSize + ", " + this.ConnectionCode + ", " + this.NozzleRating;
        }
        #endregion
    }
}
