/*
 * Holds a unit support cross member under the DbTable name "Part" with part number, description,
 * module id, length and width. Module resolves the module id into a SuperMaxModule on first read
 * and caches it.
 */
namespace HxData.Model
{
    [DbTable(Name = "Part")]
    public class ModularUnitSupportCrossMember : DbObject
    {
        private int _id;
        private string _partNo;
        private string _description;
        /// <summary>
        /// Stored as a double; Module converts it to int each time it has to query.
        /// </summary>
        private double _moduleId;
        private double _length;
        private double _width;
        
        private  SuperMaxModule _moduleObject;

        public ModularUnitSupportCrossMember()
        {
            
        }
        [Column(isPrimaryKey = true)] public int ModularUnitSupportCrossMemberId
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
        [ForeignKey]
        public double moduleId
        {
            get { return _moduleId; }
            set { _moduleId = value; }
        }
        [ForeignKey]
        public double Length
        {
            get { return _length; }
            set { _length = value; }
        }
        [ForeignKey]
        public double Width
        {
            get { return _width; }
            set { _width = value; }
        }
        /// <summary>
        /// Casts moduleId to int, truncating any fraction, then caches the result. Example:
        /// moduleId 2.0 loads module 2, and changing moduleId later keeps returning that module.
        /// </summary>
        public SuperMaxModule Module
        {
            get { return _moduleObject ?? (_moduleObject = DataQuery.GetById<SuperMaxModule>((int)moduleId)); }
        }
       
    }
}
