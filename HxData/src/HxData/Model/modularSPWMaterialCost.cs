/*
 * Holds a part number and description for a material-cost row under the DbTable name
 * "PartPricing", inheriting its other members from CostDetail.
 */
namespace HxData.Model
{
    [DbTable(Name = "PartPricing")]
    public class ModularSPWMaterialCost : CostDetail
    {
        private int _id;
        private string _partNo;
        private string _description;

        public ModularSPWMaterialCost()
        {
            
        }

        /// <summary>
        /// Unlike the two properties after it, this id has no attribute and stays zero until
        /// assigned.
        /// </summary>
        public int ModularSPWMaterialCostId
        {
            get { return _id; }
            set { _id = value; }
        }
        [ForeignKey]
        public string partNo
        {
            get { return _partNo; }
            set { _partNo = value; }
        }
        [ForeignKey]
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }
        
    }
}
