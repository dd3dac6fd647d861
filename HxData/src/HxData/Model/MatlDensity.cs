/*
 * Maps a Part database row that holds a density for a metal material code. The raw double is
 * wrapped as a Density in the database unit on each read, and MetalMatlCode loads once by
 * matlCodeId.
 */
using Measurements;

namespace HxData.Model
{
    [DbTable(Database = "Part")] public class MatlDensity : DbObject
    {
        #region Fields

        private MetalMatlCode _metalMatlCode;

        private int _matlCodeId;
        private double _density;

        #endregion

        #region Properties

        /// <summary>
        /// Has no Column or ForeignKey attribute, unlike density.
        /// </summary>
        public int matlCodeId { get { return _matlCodeId; } set { _matlCodeId = value; } }
        /// <summary>
        /// Raw value, taken to be in Density's database unit when the Density property wraps it.
        /// </summary>
        [ForeignKey] public double density { get { return _density; } set { _density = value; } }

        /// <summary>
        /// MetalMatlCode
        /// </summary>
        public MetalMatlCode MetalMatlCode { get { return _metalMatlCode ?? (_metalMatlCode = DataQuery.GetById<MetalMatlCode>(this.matlCodeId)); } }

        /// <summary>
        /// Density
        /// </summary>
        public Density Density { get { return new Density(Density.GetDatabaseUOM(), density); } }

        #endregion
    }
}
