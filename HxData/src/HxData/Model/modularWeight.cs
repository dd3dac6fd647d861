/*
 * Holds a part weight row under the DbTable name "Part": a part number, a description and a double
 * weight, each a plain get/set property with no related-object loading.
 */
namespace HxData.Model
{
    [DbTable(Name = "Part")]
    public class ModularWeight : DbObject
    {
        private int _id;
        private string _partNo;
        private string _description;
        private double _weight;

        public ModularWeight()
        {
            
        }
        /// <summary>
        /// This id has no Column attribute, and it stays zero until assigned.
        /// </summary>
        public int ModularWeightId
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
        public string description
        {
            get { return _description; }
            set { _description = value; }
        }
        [ForeignKey]
        public double weight
        {
            get { return _weight; }
            set { _weight = value; }
        }
       
    }
}
