/*
 * Holds a unit support leg under the DbTable name "Part" with part number, description, module id,
 * width, length and material id. The module and material ids are doubles that the two getters cast
 * to int when loading a SuperMaxModule and a MetalMatlCode on first read.
 */
namespace HxData.Model
{
    [DbTable(Name = "Part")]
    public class ModularUnitSupportLeg : DbObject
    {
        private int _id;
        private string _partNo;
        private string _description;
        /// <summary>
        /// Kept as a double. Any fractional part is lost when Module casts it for the lookup.
        /// </summary>
        private double _moduleId;
        private double _width;
        private double _length;
        private double _material;

        private SuperMaxModule _moduleObject;
        private MetalMatlCode _materialObject;

        public ModularUnitSupportLeg()
        {
            
        }
        [Column(isPrimaryKey = true)] public int ModularUnitSupportLegId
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
        public double Width
        {
            get { return _width; }
            set { _width = value; }
        }
        [ForeignKey]
        public double Length
        {
            get { return _length; }
            set { _length = value; }
        }
         [ForeignKey]
        public double materialId
        {
            get { return _material; }
            set { _material = value; }
        }
       
        /// <summary>
        /// Returns the cached module, or else loads GetById&lt;SuperMaxModule&gt;((int)moduleId)
        /// and stores it. Example: moduleId 4.0 loads module 4, and a later moduleId change still
        /// returns module 4.
        /// </summary>
        public SuperMaxModule Module
        {
            get { return _moduleObject ?? (_moduleObject = DataQuery.GetById<SuperMaxModule>((int)moduleId)); }
        }
        /// <summary>
        /// Casts materialId to int the same way; a null lookup result is not cached, so each read
        /// retries it.
        /// </summary>
        public MetalMatlCode MetalMatlCode
        {
            get { return _materialObject ?? (_materialObject = DataQuery.GetById<MetalMatlCode>((int)materialId)); }
        }
       
    }
}
