/*
 * Holds a unit support foot under the DbTable name "Part" with part number, description, module
 * id, flange length, foot size and material id. Both ids are doubles, and two getters cast them to
 * int to load a SuperMaxModule and a MetalMatlCode on first read, caching each separately.
 */
namespace HxData.Model
{
    [DbTable(Name = "Part")]
    public class ModularUnitSupportFoot : DbObject
    {
        private int _id;
        private string _partNo;
        private string _description;
        private double _moduleId;
        private double _flangeLength;
        private double _footSize;
        /// <summary>
        /// The material id is a double here, so MetalMatlCode casts it before the lookup.
        /// </summary>
        private double _material;

        private  SuperMaxModule _moduleObject;
        private MetalMatlCode _materialObject;

        public ModularUnitSupportFoot()
        {
            
        }

        [Column(isPrimaryKey = true)] public int ModularUnitSupportFootId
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
        public double moduleId
        {
            get { return _moduleId; }
            set { _moduleId = value; }
        }
        [ForeignKey]
        public double FlangeLength
        {
            get { return _flangeLength; }
            set { _flangeLength = value; }
        }
        [ForeignKey]
        public double FootSize
        {
            get { return _footSize; }
            set { _footSize = value; }
        }
        [ForeignKey]
        public double materialId
        {
            get { return _material; }
            set { _material = value; }
        }
        /// <summary>
        /// Truncates moduleId to int before GetById, so 6.7 looks up module 6. The cache is kept
        /// until the object is discarded, even if moduleId changes.
        /// </summary>
        public SuperMaxModule Module
        {
            get { return _moduleObject ?? (_moduleObject = DataQuery.GetById<SuperMaxModule>((int)moduleId)); }
        }
        /// <summary>
        /// Same cast and cache rule as Module, but applied to materialId; a null result is looked
        /// up again on the next read.
        /// </summary>
        public MetalMatlCode MetalMatlCode
        {
            get { return _materialObject ?? (_materialObject = DataQuery.GetById<MetalMatlCode>((int)materialId)); }
        }
       
    }
}
