/*
 * Holds one labor-time row under the DbTable name "PartPricing": twelve private fields, each
 * exposed through a get/set property that stores the value as given, with no checks or side
 * effects. The id property carries the primary-key Column attribute and every other property
 * carries ForeignKey. Nothing loads related objects, so the plate diameter, fitting size,
 * thickness, material and production location references stay bare integer ids.
 */
namespace HxData.Model
{
    [DbTable(Name = "PartPricing")]
    public class ModularSPWLaborTime : DbObject
    {
        /// <summary>
        /// The mapping attributes sit on the properties below, not on these backing fields, which
        /// are read and written only through those properties.
        /// </summary>
        private int _id;
        private int _sequence;
        private int _operation;
        private string _workCenter;
        private string _description;
        private double _setUpTime;
        private double _runTime;
        private int _plateDiameter;
        private int _fittingSize;
        private int _thickness;
        private int _material;
        private int _productionLocation;

        /// <summary>
        /// Empty parameterless constructor: ints and doubles start at zero and strings at null
        /// until assigned.
        /// </summary>
        public ModularSPWLaborTime()
        {
            
        }
        [Column(isPrimaryKey = true)] public int SPWLaborTimeId
        {
            get { return _id; }
            set { _id = value; }
        }
        [ForeignKey]
        public int sequence
        {
            get { return _sequence; }
            set { _sequence = value; }
        }
        [ForeignKey]
        public int operation
        {
            get { return _operation; }
            set { _operation = value; }
        }
        [ForeignKey]
        public string workCenter
        {
            get { return _workCenter; }
            set { _workCenter = value; }
        }
        [ForeignKey]
        public string description
        {
            get { return _description; }
            set { _description = value; }
        }
        /// <summary>
        /// setUpTime and runTime are independent doubles; neither setter checks sign or range.
        /// </summary>
        [ForeignKey]
        public double setUpTime
        {
            get { return _setUpTime; }
            set { _setUpTime = value; }
        }
        [ForeignKey]
        public double runTime
        {
            get { return _runTime; }
            set { _runTime = value; }
        }
        /// <summary>
        /// The five ids from here on are stored only as integers, with no getter that resolves them
        /// into objects.
        /// </summary>
        [ForeignKey]
        public int plateDiameterId
        {
            get { return _plateDiameter; }
            set { _plateDiameter = value; }
        }
        [ForeignKey]
        public int fittingSizeId
        {
            get { return _fittingSize; }
            set { _fittingSize = value; }
        }
        [ForeignKey]
        public int thicknessId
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
        [ForeignKey]
        public int productionLocationId
        {
            get { return _productionLocation; }
            set { _productionLocation = value; }
        }
       
    }
}
