/*
 * Holds a minimum shell length keyed by four integer ids: plate diameter, pressure class code,
 * shell material and nominal size. The DbTable name is "Part". Each property is a plain get/set
 * over its own field with no related-object loading, so callers must match the ids themselves.
 */
namespace HxData.Model
{
    [DbTable(Name = "Part")]
    public class ModularSPWMinimumShellLength : DbObject
    {
        private int _id;
        private int _plateDiameter;
        private int _pressureClassCode;
        private int _shellMaterial;
        private int _nominalSize;
        private double _minShellLength;

        public ModularSPWMinimumShellLength()
        {
            
        }
        /// <summary>
        /// This id has no Column primary-key attribute.
        /// </summary>
        public int modularSPWMinimumShellLengthID
        {
            get { return _id; }
            set { _id = value; }
        }
        [ForeignKey]
        public int plateDiameterId
        {
            get { return _plateDiameter; }
            set { _plateDiameter = value; }
        }
        [ForeignKey]
        public int pressureClassCodeId
        {
            get { return _pressureClassCode; }
            set { _pressureClassCode = value; }
        }
        [ForeignKey]
        public int shellMaterialId
        {
            get { return _shellMaterial; }
            set { _shellMaterial = value; }
        }
        [ForeignKey]
        public int nominalSizeId
        {
            get { return _nominalSize; }
            set { _nominalSize = value; }
        }
        /// <summary>
        /// This is the only double in the class and the only value that is not an id.
        /// </summary>
        [ForeignKey]
        public double MinShellLengthMM
        {
            get { return _minShellLength; }
            set { _minShellLength = value; }
        }
       
    }
}
