/*
 * Holds one row mapping a model name, plate diameter, pressure class, shell length and plate
 * thickness to a plate count and a plateTheta string. Each of the four id fields feeds a lazy
 * navigation getter that calls DataQuery.GetById on first read and caches the result. This class
 * does no lookup by model or by id combination.
 */
namespace HxData.Model
    {
    [DbTable(UseInXml = "Part")]
    public class ModularShellLengthPlateMap : DbObject
        {
        private int modularShellLengthPlateMapId1;
        private string modelName1;
        private int plateDiameterId1;
        private int pressureClassId1;
        private int shellLengthId1;
        private int plateThicknessId1;
        private int numOfPlates1;
        private string plateTheta1;

        // Nav Properties
        private PressureClassCode pressureClass;
        /// <summary>
        /// These caches, with pressureClass above, start null and are filled by the getters below.
        /// </summary>
        private ModularPlateDiameter plateDiameter;
        private PlateThickness plateThickness;
        private ModularShellLength shellLength;

        public ModularShellLengthPlateMap()
            {}

        [Column(isPrimaryKey = true)] public int modularShellLengthPlateMapId
            {
            get { return modularShellLengthPlateMapId1; }
            set { modularShellLengthPlateMapId1 = value; }
            }

        [ForeignKey]
        public string modelName
            {
            get { return modelName1; }
            set { modelName1 = value; }
            }

        [ForeignKey]
        public int plateDiameterId
            {
            get { return plateDiameterId1; }
            set { plateDiameterId1 = value; }
            }

        [ForeignKey]
        public int pressureClassId
            {
            get { return pressureClassId1; }
            set { pressureClassId1 = value; }
            }

        [ForeignKey]
        public int shellLengthId
            {
            get { return shellLengthId1; }
            set { shellLengthId1 = value; }
            }

        [ForeignKey]
        public int plateThicknessId
            {
            get { return plateThicknessId1; }
            set { plateThicknessId1 = value; }
            }

        /// <summary>
        /// numOfPlates is only a stored count; nothing here checks it against
        /// ModularPlate.NoOfPlates.
        /// </summary>
        [ForeignKey]
        public int numOfPlates
            {
            get { return numOfPlates1; }
            set { numOfPlates1 = value; }
            }

        /// <summary>
        /// plateTheta is kept as a string, and this class does not parse it.
        /// </summary>
        [ForeignKey]
        public string plateTheta
            {
            get { return plateTheta1; }
            set { plateTheta1 = value; }
            }

        #region Navigation Properties

        public PressureClassCode MetalMatlCode
            {
            get
                {
                // The getter named MetalMatlCode returns the PressureClassCode for
                // pressureClassId, so callers reading it get a pressure class, not a material.
                return pressureClass ?? (pressureClass = DataQuery.GetById<PressureClassCode>(pressureClassId));
                }
            }

        public ModularPlateDiameter PlateDiameter
            {
            get
                {
                return plateDiameter ?? (plateDiameter = DataQuery.GetById<ModularPlateDiameter>(plateDiameterId));
                }
            }

        public PlateThickness PlateThickness
            {
            get
                {
                // Resolves plateThicknessId to the same PlateThickness type that ModularPlate
                // uses.
                return plateThickness ?? (plateThickness = DataQuery.GetById<PlateThickness>(plateThicknessId));
                }
            }

        public ModularShellLength ShellLength
            {
            get
                {
                // A non-null result is cached for the object's lifetime, so later changes to
                // shellLengthId are not seen; a null result is queried again on the next read.
                return shellLength ?? (shellLength = DataQuery.GetById<ModularShellLength>(shellLengthId));
                }
            }

        #endregion Navigation Properties
        }
    }
