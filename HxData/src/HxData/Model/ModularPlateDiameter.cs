/*
 * Stores a plate diameter record as an id and a millimetre number, and exposes that number as a
 * Measurements.Length through a read-only property.
 */
namespace HxData.Model
    {
    [DbTable(UseInXml = "Part")]
    public class ModularPlateDiameter : DbObject
        {
        private int plateDiameterId1;
        private double diameterMM1;

        public ModularPlateDiameter()
            {}

        [Column(isPrimaryKey = true)] public int plateDiameterId
            {
            set { plateDiameterId1 = value; }
            get { return plateDiameterId1; }
            }

        [ForeignKey]
        public double diameterMM
            {
            get { return diameterMM1; }
            set { diameterMM1 = value; }
            }

        public Measurements.Length diameter
            {
            // Builds a new Length on every read; for example, diameterMM 250 gives a 250
            // millimetre Length.
            get { return new Measurements.Length (Measurements.LengthType.MilliMeter, diameterMM); }
            }
        }
    }
