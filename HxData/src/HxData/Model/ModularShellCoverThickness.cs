/*
 * Stores a shell cover thickness record as an id and a millimetre value, and offers the value as a
 * Measurements.Length; no type in these files navigates to it.
 */
namespace HxData.Model
    {
    [DbTable(UseInXml = "Part")]
    public class ModularShellCoverThickness : DbObject
        {
        private int shellCoverThicknessId1;
        private double thicknessMM1;

        public ModularShellCoverThickness()
            {}

        [Column(isPrimaryKey = true)] public int shellCoverThicknessId
            {
            get { return shellCoverThicknessId1; }
            set { shellCoverThicknessId1 = value; }
            }

        [ForeignKey]
        public double thicknessMM
            {
            get { return thicknessMM1; }
            set { thicknessMM1 = value; }
            }

        public Measurements.Length thickness
            {
            // Rebuilt on every read; for example, thicknessMM 6 gives a 6 millimetre Length.
            get { return new Measurements.Length (Measurements.LengthType.MilliMeter, thicknessMM); }
            }
        }
    }
