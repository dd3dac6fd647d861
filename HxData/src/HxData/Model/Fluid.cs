/*
 * Fluid row from the sizing-program view, holding an id, a name, a fluid package number, and
 * single-phase and active flags stored as integers.
 */
using System;
using System.Data.SqlClient;
using System.Data.SQLite;

namespace HxData.Model
{
    [DbTable(QueryView = "SizingProgram")]
    public class Fluid : DbObject
    {
        #region Constructor
        #endregion

        #region Properties
        [Column(isPrimaryKey = true)] public Int32 fluidId { get; set; }
        
        [ForeignKey]
        public String fluidName { get; set; }

        [ForeignKey]
        public Int32 fluidPackage { get; set; }

        /// <summary>
        /// Held as Int32 rather than Boolean, so callers compare numbers to read the flag.
        /// </summary>
        [ForeignKey]
        public Int32 isSinglePhaseFluid { get; set; }

        [ForeignKey]
        public Int32 isActive { get; set; }
        #endregion

        #region Methods
        #endregion
    }
}
