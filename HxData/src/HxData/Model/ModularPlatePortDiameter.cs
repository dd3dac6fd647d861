/*
 * Stores a plate port diameter record as an id and a millimetre value, and presents the value as a
 * Measurements.Length on request; ModularPlate.PlatePortDiameter resolves to this type.
 */
namespace HxData.Model
    {
    [DbTable(UseInXml = "Part")]
    public class ModularPlatePortDiameter : DbObject
        {
        private int platePortDiameterId1;
        private double diameterMM1;

        public ModularPlatePortDiameter()
            {}

        [Column(isPrimaryKey = true)] public int platePortDiameterId
            {
            get { return platePortDiameterId1; }
            set { platePortDiameterId1 = value; }
            }

        [ForeignKey]
        public double diameterMM
            {
            get { return diameterMM1; }
            set { diameterMM1 = value; }
            }

        public Measurements.Length diameter
            {
            // A new Length is created on each read, so later changes to diameterMM show up at
            // once.
            get { return new Measurements.Length (Measurements.LengthType.MilliMeter, diameterMM); }
            }
        }
    }
