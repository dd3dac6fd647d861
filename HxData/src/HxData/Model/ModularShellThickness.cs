/*
 * Stores a shell thickness record as an id and a millimetre value, exposed as a
 * Measurements.Length; ModularShell and ModularReinforcementPad resolve to it through
 * shellThicknessId.
 */
namespace HxData.Model
    {
    [DbTable(UseInXml = "Part")]
    public class ModularShellThickness : DbObject
        {
        private int modularShellThicknessId1;
        private double thicknessMM1;

        public ModularShellThickness()
            {}

        [Column(isPrimaryKey = true)] public int modularShellThicknessId
            {
            get { return modularShellThicknessId1; }
            set { modularShellThicknessId1 = value; }
            }

        [ForeignKey]
        public double thicknessMM
            {
            get { return thicknessMM1; }
            set { thicknessMM1 = value; }
            }

        public Measurements.Length thickness
            {
            // A new Length is made on each read; for example, thicknessMM 8 gives an 8 millimetre
            // Length.
            get { return new Measurements.Length (Measurements.LengthType.MilliMeter, thicknessMM); }
            }
        }
    }
