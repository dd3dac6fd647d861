/*
 * Describes a reinforcement pad part row and implements IEngineeringStandard. It stores a part
 * number, a description, integer ids for the module, plate diameter, shell material, shell
 * thickness, pressure class, surface finish and fitting size, an engineering standard bitmask and
 * id, and four double dimensions. Six navigation getters resolve ids to related records with
 * DataQuery.GetById on first use and cache them. The pressure class and engineering standard
 * values stay numbers with no lookup here.
 */
namespace HxData.Model
    {
    [DbTable(UseInXml = "Part")]
    public class ModularReinforcementPad : DbObject, IEngineeringStandard
        {
        private int reinforcementPadId1;
        private int moduleId1;
        private string partNo1;
        private string description1;
        private int plateDiameterId1;
        /// <summary>
        /// shellMaterialId and pressureClassCodeId drop the trailing 1 that the other fields use,
        /// and their properties start with a capital letter.
        /// </summary>
        private int shellMaterialId;
        private int shellThicknessId1;
        /// <summary>
        /// Stored as a plain int; this class never reads individual bits of it.
        /// </summary>
        private int engineeringStandardBitMask1;
        private int pressureClassCodeId;
        private int surfaceFinishId1;
        private int fittingSizeId1;
        private double annularSpace1;
        private double rePadThickness1;
        private double rePadWidth1;
        private double nozzleOD1;

        // Navigation Properties
        private SuperMaxModule module;

        /// <summary>
        /// These caches, like module above, start null and are filled by the navigation getters
        /// below.
        /// </summary>
        private MetalMatlCode shellMaterial;
        private SurfaceColorCode surfaceFinish;
        private ModularPlateDiameter plateDiameter;
        private ModularShellThickness shellThickness;
        private NominalSize fittingSize;

        public ModularReinforcementPad()
            {}

        [Column(isPrimaryKey = true)] public int reinforcementPadId
            {
            get { return reinforcementPadId1; }
            set { reinforcementPadId1 = value; }
            }

        [ForeignKey]
        public int moduleId
            {
            get { return moduleId1; }
            set { moduleId1 = value; }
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
        public int plateDiameterId
            {
            get { return plateDiameterId1; }
            set { plateDiameterId1 = value; }
            }

        [ForeignKey]
        public int ShellMaterialId
            {
            get { return shellMaterialId; }
            set { shellMaterialId = value; }
            }

        [ForeignKey]
        public int shellThicknessId
            {
            get { return shellThicknessId1; }
            set { shellThicknessId1 = value; }
            }

        [ForeignKey]
        public int engineeringStandardBitMask
            {
            get { return engineeringStandardBitMask1; }
            set { engineeringStandardBitMask1 = value; }
            }

        /// <summary>
        /// An auto-property with no explicit backing field, unlike its neighbours; it sits beside
        /// engineeringStandardBitMask, and neither is derived from the other.
        /// </summary>
        [ForeignKey]
        public int engineeringStandardId { get; set; }

        /// <summary>
        /// No getter in this class turns PressureClassCodeId into a PressureClassCode, whereas
        /// ModularShell has one.
        /// </summary>
        [ForeignKey]
        public int PressureClassCodeId
            {
            get { return pressureClassCodeId; }
            set { pressureClassCodeId = value; }
            }

        [ForeignKey]
        public int surfaceFinishId
            {
            get { return surfaceFinishId1; }
            set { surfaceFinishId1 = value; }
            }

        [ForeignKey]
        public int fittingSizeId
            {
            get { return fittingSizeId1; }
            set { fittingSizeId1 = value; }
            }

        /// <summary>
        /// These four doubles have no unit suffix in their names, and this class does no conversion
        /// on them.
        /// </summary>
        [ForeignKey]
        public double annularSpace
            {
            get { return annularSpace1; }
            set { annularSpace1 = value; }
            }

        [ForeignKey]
        public double rePadThickness
            {
            get { return rePadThickness1; }
            set { rePadThickness1 = value; }
            }

        [ForeignKey]
        public double rePadWidth
            {
            get { return rePadWidth1; }
            set { rePadWidth1 = value; }
            }

        [ForeignKey]
        public double nozzleOD
            {
            get { return nozzleOD1; }
            set { nozzleOD1 = value; }
            }

        #region Navigation Properties

        public SuperMaxModule Module
            {
            get
                {
                // Loaded once per instance: a non-null result is kept, a null result makes the
                // next read query again, and later changes to moduleId are not reflected.
                return module ?? (module = DataQuery.GetById<SuperMaxModule>(moduleId));
                }
            }

        public MetalMatlCode ShellMaterial
            {
            get
                {
                // Keyed by the capitalised ShellMaterialId, not by a materialId as in the other
                // part types.
                return shellMaterial ?? (shellMaterial = DataQuery.GetById<MetalMatlCode>(ShellMaterialId));
                }
            }

        public SurfaceColorCode SurfaceFinish
            {
            get
                {
                return surfaceFinish ?? (surfaceFinish = DataQuery.GetById<SurfaceColorCode>(surfaceFinishId));
                }
            }

        public ModularPlateDiameter PlateDiameter
            {
            get
                {
                return plateDiameter ?? (plateDiameter = DataQuery.GetById<ModularPlateDiameter>(plateDiameterId));
                }
            }

        public ModularShellThickness ShellThickness
            {
            get
                {
                // ModularShellThickness is the same type a ModularShell resolves, so a pad and a
                // shell with equal shellThicknessId get equal values from separate queries.
                return shellThickness ?? (shellThickness = DataQuery.GetById<ModularShellThickness>(shellThicknessId));
                }
            }

        public NominalSize FittingSize
            {
            get
                {
                // fittingSizeId resolves to a NominalSize, the only navigation target of that type
                // in these files.
                return fittingSize ?? (fittingSize = DataQuery.GetById<NominalSize>(fittingSizeId));
                }
            }

        #endregion Navigation Properties
        }
    }
