/*
 * Named flow diverter entry from the sizing-constant view, with a sort order and the id of a
 * DataPoint that is looked up on first read and cached.
 */
using System;
using System.Data.SqlClient;
using System.Data.SQLite;

namespace HxData.Model
{
    [DbTable(QueryView = "SizingConstant")]
    public class FlowDiverter : DbObject
    {
        #region Constructor
        #endregion

        #region Properties
        private DataPoint dataPoint;

        [Column(isPrimaryKey = true)] public Int32 flowDiverterId { get; set; }

        [ForeignKey]
        public String flowDiverter { get; set; }

        [ForeignKey]
        public Int32 sortOrder { get; set; }

        [ForeignKey]
        public Int32 dataPointId { get; set; }

        public DataPoint DataPoint
        {
            // If the lookup returns null, every read repeats the query.
            get { return (this.dataPoint != null) ? this.dataPoint : this.dataPoint = DataQuery.GetById<DataPoint>(this.dataPointId); }
        }
        #endregion
    }
}
