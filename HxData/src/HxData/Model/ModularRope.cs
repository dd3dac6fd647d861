/*
 * Holds a rope part row: a primary key, a part number, a description and four double dimensions
 * for length, diameter, thickness and width. It has no navigation getters and no derived values,
 * so each property stores and returns what it is given, and the numbers are 0 until set.
 */
namespace HxData.Model
    {
    [DbTable(UseInXml = "Part")]
    public class ModularRope : DbObject
        {
        private int modularRopeId1;
        private string partNo1;
        private string description1;
        /// <summary>
        /// The rope dimensions have no unit in their names, unlike the MM-suffixed fields
        /// elsewhere, so callers must know the unit.
        /// </summary>
        private double ropeLength1;
        private double ropeDiameter1;
        private double ropeThickness1;
        private double ropeWidth1;

        public ModularRope()
            {}

        [Column(isPrimaryKey = true)] public int modularRopeId
            {
            get { return modularRopeId1; }
            set { modularRopeId1 = value; }
            }

        [ForeignKey]
        public string partNo
            {
            get { return partNo1; }
            set { partNo1 = value; }
            }

        [ForeignKey]
        public string description
            {
            get { return description1; }
            set { description1 = value; }
            }

        [ForeignKey]
        public double ropeLength
            {
            get { return ropeLength1; }
            set { ropeLength1 = value; }
            }

        [ForeignKey]
        public double ropeDiameter
            {
            get { return ropeDiameter1; }
            set { ropeDiameter1 = value; }
            }

        [ForeignKey]
        public double ropeThickness
            {
            get { return ropeThickness1; }
            set { ropeThickness1 = value; }
            }

        [ForeignKey]
        public double ropeWidth
            {
            get { return ropeWidth1; }
            set { ropeWidth1 = value; }
            }
        }
    }
