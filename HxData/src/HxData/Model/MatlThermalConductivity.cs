/*
 * Maps a Part database row that holds a thermal conductivity for a metal material code.
 * ThermalConductivity builds a new object in the database unit from the raw double on every read.
 */
using Measurements;

namespace HxData.Model
{
    [DbTable(Database = "Part")] public class MatlThermalConductivity : DbObject
    {
        #region Fields

        /// <summary>
        /// Filled on the first read of MetalMatlCode and then kept, even if matlCodeId changes
        /// later.
        /// </summary>
        private MetalMatlCode _metalMatlCode;

        private int _matlCodeId;
        private double _thermalConductivity;

        #endregion

        #region Properties

        /// <summary>
        /// Has no Column or ForeignKey attribute, unlike thermalConductivity.
        /// </summary>
        public int matlCodeId { get { return _matlCodeId; } set { _matlCodeId = value; } }
        [ForeignKey] public double thermalConductivity { get { return _thermalConductivity; } set { _thermalConductivity = value; } }

        /// <summary>
        /// MetalMatlCode
        /// </summary>
        public MetalMatlCode MetalMatlCode { get { return _metalMatlCode ?? (_metalMatlCode = DataQuery.GetById<MetalMatlCode>(this.matlCodeId)); } }
        /// <summary>
        /// ThermalConductivity
        /// </summary>
        public ThermalConductivity ThermalConductivity { get { return new ThermalConductivity(ThermalConductivity.GetDatabaseUOM(), thermalConductivity); } }

        #endregion
    }
}
