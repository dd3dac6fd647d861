using System;
using System.Data.SqlClient;
using System.Data.SQLite;
using HxUtil.Globalization;
using HxUtil.Format;

namespace HxData.Model
{
    [DbTable(QueryView = "PartPricing")]
    public class FlangeCost : CostDetail
    {
        #region Constructor
        #endregion

        #region Properties
        public Int32 flangeCostId { get; set; }

        [ForeignKey]
        public Int32 flangeId { get; set; }
        #endregion
    }
}
