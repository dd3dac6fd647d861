/*
 * Describes a modular shell part row. It holds a part number, a description, integer ids for
 * module, pressure class, plate diameter, shell thickness, shell length, material and surface
 * finish, and raw ints for nozzle location, vent location, engineering standard and concentricity.
 * Seven navigation getters resolve the ids through DataQuery.GetById on first read and cache the
 * results in private fields. Two Measurements.Length values, outside and inside diameter, are held
 * only in memory, and nothing here computes them from the plate diameter or thickness.
 */
namespace HxData.Model
    {
    [DbTable(UseInXml = "Part")]
    public class ModularShell : DbObject
        {
        private int modularShellId1;
        private int moduleId1;
        private string partNo1;
        private string description1;
        private int pressureClassId1;
        private int engineeringStandardBitmask1;
        private int plateDiameterId1;
        private int shellThicknessId1;
        private int shellLengthId1;
        /// <summary>
        /// Both are kept as raw ints; this class does not decode the enum value or the bits of the
        /// mask.
        /// </summary>
        private int nozzleLocationEnum1;
        private int ventLocationBitMask1;
        private int materialId1;
        private int surfaceFinishId1;
        /// <summary>
        /// isConcentric is an int, not a bool, so it is up to the reader to interpret its values.
        /// </summary>
        private int isConcentric1;
        private double annularSpacing1;
        /// <summary>
        /// These two have no ForeignKey or Column attribute and no lookup; they are set and read
        /// directly through OutsideDiameter and InsideDiameter.
        /// </summary>
        private Measurements.Length outsideDiameter;
        private Measurements.Length insideDiameter;

        // Navigation Properties
        private SuperMaxModule module;

        /// <summary>
        /// Caches for the navigation getters; each stays null until its getter gets a non-null
        /// result.
        /// </summary>
        private PressureClassCode pressureClass;
        private MetalMatlCode shellMaterial;
        private SurfaceColorCode surfaceFinish;
        private ModularPlateDiameter plateDiameter;
        private ModularShellThickness shellThickness;
        private ModularShellLength shellLength;

        public ModularShell()
            {}

        [Column(isPrimaryKey = true)] public int modularShellId
            {
            get { return modularShellId1; }
            set { modularShellId1 = value; }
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
        public int pressureClassId
            {
            get { return pressureClassId1; }
            set { pressureClassId1 = value; }
            }

        [ForeignKey]
        public int engineeringStandardBitmask
            {
            get { return engineeringStandardBitmask1; }
            set { engineeringStandardBitmask1 = value; }
            }

        [ForeignKey]
        public int plateDiameterId
            {
            get { return plateDiameterId1; }
            set { plateDiameterId1 = value; }
            }

        [ForeignKey]
        public int shellThicknessId
            {
            get { return shellThicknessId1; }
            set { shellThicknessId1 = value; }
            }

        [ForeignKey]
        public int shellLengthId
            {
            get { return shellLengthId1; }
            set { shellLengthId1 = value; }
            }

        [ForeignKey]
        public int nozzleLocationEnum
            {
            get { return nozzleLocationEnum1; }
            set { nozzleLocationEnum1 = value; }
            }

        [ForeignKey]
        public int ventLocationBitMask
            {
            get { return ventLocationBitMask1; }
            set { ventLocationBitMask1 = value; }
            }

        [ForeignKey]
        public int materialId
            {
            get { return materialId1; }
            set { materialId1 = value; }
            }

        [ForeignKey]
        public int surfaceFinishId
            {
            get { return surfaceFinishId1; }
            set { surfaceFinishId1 = value; }
            }

        [ForeignKey]
        public int isConcentric
            {
            get { return isConcentric1; }
            set { isConcentric1 = value; }
            }

        /// <summary>
        /// annularSpacing has no MM suffix, unlike annularSpacingMM on ModularFlowDiverterUpper,
        /// and this class applies no unit.
        /// </summary>
        [ForeignKey]
        public double annularSpacing
            {
            get { return annularSpacing1; }
            set { annularSpacing1 = value; }
            }

        #region Navigation Properties

        public SuperMaxModule Module
            {
            get
                {
                // A non-null result is kept for the life of the object, so changing moduleId later
                // does not reload Module; a null result is retried on every read.
                return module ?? (module = DataQuery.GetById<SuperMaxModule>(moduleId));
                }
            }

        public PressureClassCode pressureClassCode
            {
            get
                {
                // The property name starts lower-case, but it returns the resolved
                // PressureClassCode object, not an id.
                return pressureClass ?? (pressureClass = DataQuery.GetById<PressureClassCode>(pressureClassId));
                }
            }

        public MetalMatlCode ShellMaterial
            {
            get
                {
                // Resolves materialId into the ShellMaterial record, with the same key that
                // ModularPlate uses for MetalMatlCode.
                return shellMaterial ?? (shellMaterial = DataQuery.GetById<MetalMatlCode>(materialId));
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
                return shellThickness ?? (shellThickness = DataQuery.GetById<ModularShellThickness>(shellThicknessId));
                }
            }

        public ModularShellLength ShellLength
            {
            get
                {
                // ShellLength resolves to a ModularShellLength, whose length getter turns LengthMM
                // into a millimetre Length.
                return shellLength ?? (shellLength = DataQuery.GetById<ModularShellLength>(shellLengthId));
                }
            }

        /// <summary>
        /// Placed in the navigation region but not lazy: it returns the stored field as is, and
        /// nothing in this class assigns it, so it holds only what a caller set.
        /// </summary>
        public Measurements.Length OutsideDiameter
            {
            get { return outsideDiameter; }
            set { outsideDiameter = value; }
            }

        public Measurements.Length InsideDiameter
            {
            get { return insideDiameter; }
            set { insideDiameter = value; }
            }

        #endregion Navigation Properties
        }
    }
