/*
 * Maps a PartPricing database row that describes a labor rate by description, operation and work
 * center. It extends CostDetail with an integer key and three text columns.
 */
using Measurements;

namespace HxData.Model
{
    [DbTable(Database = "PartPricing")] public class MapicsLaborRate : CostDetail
    {
        #region Fields

        private int _MapicsLaborRateId;
        private string _description;
        private string _operation;
        private string _workCenter;

        #endregion

        #region Properties
        
        /// <summary>
        /// The property name begins with a capital M, unlike the other column properties here.
        /// </summary>
        [Column(isPrimaryKey = true)] public int MapicsLaborRateId { get { return _MapicsLaborRateId; } set {_MapicsLaborRateId = value; } }
        [ForeignKey] public string description { get { return _description; } set {_description = value; } }
        [ForeignKey] public string operation { get { return _operation; } set {_operation = value; } }
        [ForeignKey] public string workCenter { get { return _workCenter; } set {_workCenter = value; } }
        #endregion
    }
}
