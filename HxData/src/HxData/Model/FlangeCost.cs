/*
 * Maps a PartPricing row to one flange's cost detail, and Flange names this type as its Cost type
 * argument.
 */
using System;
using System.Data.SqlClient;
using System.Data.SQLite;

namespace HxData.Model
{
    [DbTable(QueryView = "PartPricing")]
    public class FlangeCost : CostDetail
    {
        #region Constructor
        #endregion

        #region Properties
        [Column(isPrimaryKey = true)] public Int32 flangeCostId { get; set; }

        /// <summary>
        /// Links this row to the Flange with the same flangeId.
        /// </summary>
        [ForeignKey]
        public Int32 flangeId { get; set; }
        #endregion
    }
}
