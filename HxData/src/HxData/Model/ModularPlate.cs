/*
 * Describes one plate part row: part number, description, plate count, integer ids for the
 * diameter, port diameter, thickness and material records, and attributes such as draw depth,
 * corrugation angle, pitch, type, size and stamping. Plain properties only store what they are
 * given. Four navigation getters each turn one id into its record through DataQuery.GetById on
 * first use and cache it in a private field. moduleId and modelCombId are stored but have no
 * navigation getter here.
 */
namespace HxData.Model
    {
    [DbTable(UseInXml = "Part")]
    public class ModularPlate : DbObject
        {
        private int modularPlateId1;
        private int moduleId1;
        private string partNo1;
        /// <summary>
        /// Unlike the other fields, description and noOfPlates lack the trailing 1, and their
        /// properties are spelled Description and NoOfPlates.
        /// </summary>
        private string description;
        private int noOfPlates;
        private int plateDiameterId1;
        private int platePortDiameterId1;
        private int plateThicknessId1;
        private int modelCombId1;
        private double drawDepthMM1;
        private double corrugationAngle1;
        private int materialId1;
        private double pitchMM1;
        private string type1;
        private double size1;
        private string stamping1;

        // Navigable Properties
        private ModularPlateDiameter plateDiameter;

        /// <summary>
        /// These caches, with plateDiameter above, start null and are filled by the navigation
        /// getters at the end of the class.
        /// </summary>
        private ModularPlatePortDiameter platePortDiameter;
        private PlateThickness plateThickness;
        private MetalMatlCode metalMatlCode;

        public ModularPlate()
            {}

        [Column(isPrimaryKey = true)] public int modularPlateId
            {
            set { modularPlateId1 = value; }
            get { return modularPlateId1; }
            }

        /// <summary>
        /// Apart from the key, moduleId is the only property here without the ForeignKey attribute.
        /// </summary>
        public int moduleId
            {
            set { moduleId1 = value; }
            get { return moduleId1; }
            }

        [ForeignKey]
        public string partNo
            {
            set { partNo1 = value; }
            get { return partNo1; }
            }

        [ForeignKey]
        public string Description
            {
            set { description = value; }
            get { return description; }
            }

        [ForeignKey]
        public int NoOfPlates
            {
            set { noOfPlates = value; }
            get { return noOfPlates; }
            }

        [ForeignKey]
        public int plateDiameterId
            {
            set { plateDiameterId1 = value; }
            get { return plateDiameterId1; }
            }

        [ForeignKey]
        public int platePortDiameterId
            {
            set { platePortDiameterId1 = value; }
            get { return platePortDiameterId1; }
            }

        [ForeignKey]
        public int plateThicknessId
            {
            set { plateThicknessId1 = value; }
            get { return plateThicknessId1; }
            }

        /// <summary>
        /// modelCombId is only stored; no getter in this class resolves it to an object.
        /// </summary>
        [ForeignKey]
        public int modelCombId
            {
            set { modelCombId1 = value; }
            get { return modelCombId1; }
            }

        [ForeignKey]
        public double drawDepthMM
            {
            set { drawDepthMM1 = value; }
            get { return drawDepthMM1; }
            }

        [ForeignKey]
        public double corrugationAngle
            {
            set { corrugationAngle1 = value; }
            get { return corrugationAngle1; }
            }

        [ForeignKey]
        public int materialId
            {
            set { materialId1 = value; }
            get { return materialId1; }
            }

        [ForeignKey]
        public double pitchMM
            {
            set { pitchMM1 = value; }
            get { return pitchMM1; }
            }

        [ForeignKey]
        public string type
            {
            set { type1 = value; }
            get { return type1; }
            }

        [ForeignKey]
        public double size
            {
            set { size1 = value; }
            get { return size1; }
            }

        [ForeignKey]
        public string stamping
            {
            set { stamping1 = value; }
            get { return stamping1; }
            }

        #region Navigable Properties

        public ModularPlateDiameter PlateDiameter
            {
            get
                {
                // The first read with a non-null result fills plateDiameter; a null result leaves
                // it empty, so the query repeats on the next read. Setting plateDiameterId
                // afterwards does not reload it.
                return plateDiameter ?? (plateDiameter = DataQuery.GetById<ModularPlateDiameter>(plateDiameterId));
                }
            }

        public ModularPlatePortDiameter PlatePortDiameter
            {
            get
                {
                // Same lazy pattern, keyed by platePortDiameterId and resolved as a
                // ModularPlatePortDiameter, which keeps its own diameterMM apart from the plate
                // diameter.
                return platePortDiameter ?? (platePortDiameter = DataQuery.GetById<ModularPlatePortDiameter>(platePortDiameterId));
                }
            }

        public PlateThickness PlateThickness
            {
            get
                {
                // Keyed by plateThicknessId; PlateThickness is a different type from the
                // ModularShellThickness that shells use.
                return plateThickness ?? (plateThickness = DataQuery.GetById<PlateThickness>(plateThicknessId));
                }
            }

        public MetalMatlCode MetalMatlCode
            {
            get
                {
                // Resolves materialId to a MetalMatlCode; ModularLug and modularLegBracket do the
                // same id-to-material lookup.
                return metalMatlCode ?? (metalMatlCode = DataQuery.GetById<MetalMatlCode>(materialId));
                }
            }

        #endregion Navigable Properties
        }
    }
