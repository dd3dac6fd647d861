/*
 * Holds one tie rod part under the DbTable name "Part": part number, description, four double
 * values and a material id. The MetalMatlCode property turns materialId into a MetalMatlCode
 * object. It calls DataQuery on the first read and reuses that object afterwards.
 */
namespace HxData.Model
{
    [DbTable(Name = "Part")]
    public class ModularTieRod : DbObject
    {
        private int _id;
        private string _partNo;
        private string _description;
        private double _rodTravel;
        private double _rodDiameter;
        private double _rodSpringForce;
        private double _tieRodLength;
        private int _material;
        /// <summary>
        /// Null until MetalMatlCode is first read, and never cleared by the materialId setter.
        /// </summary>
        private MetalMatlCode _materialObject;

        public ModularTieRod()
        {
            
        }
        [Column(isPrimaryKey = true)] public int modularTieRodId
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
        public double rodTravel
        {
            get { return _rodTravel; }
            set { _rodTravel = value; }
        }
        [ForeignKey]
        public double rodDiameter
        {
            get { return _rodDiameter; }
            set { _rodDiameter = value; }
        }
        [ForeignKey]
        public double rodSpringForce
        {
            get { return _rodSpringForce; }
            set { _rodSpringForce = value; }
        }
        [ForeignKey]
        public double tieRodLength
        {
            get { return _tieRodLength; }
            set { _tieRodLength = value; }
        }
        [ForeignKey]
        public int materialId
        {
            get { return _material; }
            set { _material = value; }
        }
        /// <summary>
        /// Returns the cached object if present, otherwise calls GetById with the current
        /// materialId and stores the result. A null result is not kept, so the next read repeats
        /// the lookup. Example: read it with materialId 4, then set materialId to 7, and it still
        /// returns the object loaded for 4.
        /// </summary>
        public MetalMatlCode MetalMatlCode
        {
            get { return _materialObject ?? (_materialObject = DataQuery.GetById<MetalMatlCode>(materialId)); }
        }
    }
}
