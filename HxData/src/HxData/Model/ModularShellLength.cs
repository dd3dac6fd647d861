/*
 * Stores a shell length record as an id and a millimetre value, and presents it as a
 * Measurements.Length; ModularShell and ModularShellLengthPlateMap resolve to it by id.
 */
namespace HxData.Model
    {
    [DbTable(UseInXml = "Part")]
    public class ModularShellLength : DbObject
        {
        private int modularShellLengthId1;
        private double lengthMM;

        public ModularShellLength()
            {}

        [Column(isPrimaryKey = true)] public int modularShellLengthId
            {
            get { return modularShellLengthId1; }
            set { modularShellLengthId1 = value; }
            }

        [ForeignKey]
        public double LengthMM
            {
            get { return lengthMM; }
            set { lengthMM = value; }
            }

        public Measurements.Length length
            {
            // Reads the capitalised LengthMM property; for example, 1200 gives a 1200 millimetre
            // Length built fresh each time.
            get { return new Measurements.Length (Measurements.LengthType.MilliMeter, LengthMM); }
            }
        }
    }
