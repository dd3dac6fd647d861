/*
 * Holds a unit support brace under the DbTable name "Part" with a part number, a module id, length
 * and width. Its Module property loads the SuperMaxModule on first read and caches it.
 */
namespace HxData.Model
{
    [DbTable(Name = "Part")]
    public class ModularUnitSupportBrace : DbObject
    {
        private int _id;
        private string _partNo;
        /// <summary>
        /// The module id is kept as a double, while the lookup in Module takes an int.
        /// </summary>
        private double _moduleId;
        private double _length;
        private double _width;

        private  SuperMaxModule _moduleObject;

        public ModularUnitSupportBrace()
        {
            
        }
        [Column(isPrimaryKey = true)] public int modularUnitSupportBraceId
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
        /// Casts moduleId to int before the lookup, which drops any fraction toward zero: 3.0 and
        /// 3.9 both look up module 3. A null result is not cached and is retried on the next read.
        /// </summary>
        public SuperMaxModule Module
        {
            get { return _moduleObject ?? (_moduleObject = DataQuery.GetById<SuperMaxModule>((int)moduleId)); }
        }
    }
}
