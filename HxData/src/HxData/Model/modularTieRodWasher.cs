/*
 * Holds a tie rod washer part under the DbTable name "Part": part number, description, outer and
 * inner diameter, thickness and material id, all as plain get/set fields. MetalMatlCode turns
 * materialId into a MetalMatlCode object on first read and keeps it for later reads.
 */
namespace HxData.Model
{
    [DbTable(Name = "Part")]
    public class ModularTieRodWasher : DbObject
    {
        private int _id;
        private string _partNo;
        private string _description;
        /// <summary>
        /// The three dimensions are independent doubles. No setter checks that innerDiameter is
        /// below outerDiameter or that any value is positive.
        /// </summary>
        private double _outerDiameter;
        private double _innerDiameter;
        private double _thickness;
        private int _material;
        private MetalMatlCode _materialObject;

        public ModularTieRodWasher()
        {
            
        }
        [Column(isPrimaryKey = true)] public int modularTieRodWasherId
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
        public double outerDiameter
        {
            get { return _outerDiameter; }
            set { _outerDiameter = value; }
        }
        [ForeignKey]
        public double innerDiameter
        {
            get { return _innerDiameter; }
            set { _innerDiameter = value; }
        }
        [ForeignKey]
        public double thickness
        {
            get { return _thickness; }
            set { _thickness = value; }
        }
        [ForeignKey]
        public int materialId
        {
            get { return _material; }
            set { _material = value; }
        }
        /// <summary>
        /// Looks up by materialId only when the cache is null. The cached object outlives later
        /// changes to materialId, and a null result is fetched again on the next read.
        /// </summary>
        public MetalMatlCode MetalMatlCode
        {
            get { return _materialObject ?? (_materialObject = DataQuery.GetById<MetalMatlCode>(materialId)); }
        }
    }
}
