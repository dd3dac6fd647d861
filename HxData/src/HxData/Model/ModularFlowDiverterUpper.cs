/*
 * Holds one flow diverter upper part row as plain values: an id, assembly and part numbers, a
 * description, and four doubles whose names mark millimetres or an angle. Every property is a
 * field-backed get/set pair with no checks, conversions or lookups, so values come back exactly as
 * set, and numbers are 0 until assigned.
 */
namespace HxData.Model
    {
    /// <summary>
    /// The DbTable attribute uses UseInXml "Part", the same setting as every modular type in these
    /// files.
    /// </summary>
    [DbTable(UseInXml = "Part")]
    public class ModularFlowDiverterUpper : DbObject
        {
        private int modularFlowDiverterUpperId;
        private string assemblyPartNo1;
        private string partNo1;
        private string description1;
        private double thicknessMM1;
        private double eccenticityMM1;
        private double clampingPlateAngle1;
        private double annularSpacingMM1;

        public ModularFlowDiverterUpper()
            {}

        /// <summary>
        /// Unlike the id properties of the sibling modular types, this one has no Column or
        /// ForeignKey attribute and is a bare get/set over its field.
        /// </summary>
        public int ModularFlowDiverterUpperId
            {
            get { return modularFlowDiverterUpperId; }
            set { modularFlowDiverterUpperId = value; }
            }

        [ForeignKey]
        public string assemblyPartNo
            {
            get { return assemblyPartNo1; }
            set { assemblyPartNo1 = value; }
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
        public double thicknessMM
            {
            get { return thicknessMM1; }
            set { thicknessMM1 = value; }
            }

        [ForeignKey]
        public double eccenticityMM
            {
            get { return eccenticityMM1; }
            set { eccenticityMM1 = value; }
            }

        [ForeignKey]
        public double clampingPlateAngle
            {
            get { return clampingPlateAngle1; }
            set { clampingPlateAngle1 = value; }
            }

        [ForeignKey]
        public double annularSpacingMM
            {
            get { return annularSpacingMM1; }
            set { annularSpacingMM1 = value; }
            }
        }
    }
