/*
 * Maps a PartPricing database row for a cost entry that extends CostDetail. It adds an operation
 * number and text, a per-segment cost, three integer flag columns and four integer ids for shell
 * material, plate diameter, schedule and nozzle size. The class only stores values; it does not
 * check how the columns relate to one another.
 */
using Measurements;

namespace HxData.Model
{
    [DbTable(Database = "PartPricing")] public class MapicsOSPCost : CostDetail
    {
        #region Fields

        private int _mapicsOSPCostId;
        private int _operationNo;
        private string _description;
        private string _operation;
        /// <summary>
        /// A plain double with no unit attached, unlike the measurement-typed values the Matl
        /// classes build.
        /// </summary>
        private double _costPerSegment;
        private int _isLongShellLength;
        private int _isOver7MetricTon;
        private int _shellMaterialId;
        private int _plateDiameterId;
        private int _scheduleId;
        private int _nozzleSizeId;
        private int _isOnsite;

        #endregion

        #region Properties

        [Column(isPrimaryKey = true)] public int mapicsOSPCostId { get { return _mapicsOSPCostId; } set { _mapicsOSPCostId = value; } }
        [ForeignKey] public int operationNo { get { return _operationNo; } set { _operationNo = value; } }
        [ForeignKey] public string description { get { return _description; } set { _description = value; } }
        [ForeignKey] public string operation { get { return _operation; } set { _operation = value; } }
        [ForeignKey] public double costPerSegment { get { return _costPerSegment; } set { _costPerSegment = value; } }
        /// <summary>
        /// isLongShellLength, isOver7MetricTon and isOnsite are ints rather than bools, so callers
        /// compare the stored number themselves.
        /// </summary>
        [ForeignKey] public int isLongShellLength { get { return _isLongShellLength; } set { _isLongShellLength = value; } }
        [ForeignKey] public int isOver7MetricTon { get { return _isOver7MetricTon; } set { _isOver7MetricTon = value; } }
        /// <summary>
        /// The four ids are plain columns; no property here loads the rows they point to.
        /// </summary>
        [ForeignKey] public int shellMaterialId { get { return _shellMaterialId; } set { _shellMaterialId = value; } }
        [ForeignKey] public int plateDiameterId { get { return _plateDiameterId; } set { _plateDiameterId = value; } }
        [ForeignKey] public int scheduleId { get { return _scheduleId; } set { _scheduleId = value; } }
        [ForeignKey] public int nozzleSizeId { get { return _nozzleSizeId; } set { _nozzleSizeId = value; } }
        [ForeignKey] public int isOnsite { get { return _isOnsite; } set { _isOnsite = value; } }
        #endregion
    }
}
