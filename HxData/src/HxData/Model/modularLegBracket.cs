/*
 * Describes a leg bracket part row with a part number, a description, ids for module, plate
 * diameter, surface finish and material, and an int shell orientation. Four navigation getters
 * resolve the ids with DataQuery.GetById on first read and keep the results in private fields.
 * shellOrientationEnum is stored as a raw int with no lookup.
 */
namespace HxData.Model
    {
    [DbTable(UseInXml = "Part")]
    public class modularLegBracket : DbObject
        {
        private int legBracketId1;
        private int moduleId1;
        private string partNo1;
        private string description1;
        private int plateDiameterId1;
        private int surfaceFinishId1;
        /// <summary>
        /// materialId lacks the trailing 1, and its property is the capitalised MaterialId, which
        /// MetalMatlCode uses as its key.
        /// </summary>
        private int materialId;

        private SuperMaxModule module;
        private ModularPlateDiameter plateDiameter;
        private MetalMatlCode metalMatlCode;
        private SurfaceColorCode surfaceFinish;
        /// <summary>
        /// Declared among the caches, but it is a plain stored value behind shellOrientationEnum,
        /// not a lazily loaded object.
        /// </summary>
        private int shellOrientation;

        public modularLegBracket()
            {}

        [Column(isPrimaryKey = true)] public int legBracketId
            {
            get { return legBracketId1; }
            set { legBracketId1 = value; }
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
        public int surfaceFinishId
            {
            get { return surfaceFinishId1; }
            set { surfaceFinishId1 = value; }
            }

        [ForeignKey]
        public int MaterialId
            {
            get { return materialId; }
            set { materialId = value; }
            }

        /// <summary>
        /// The name says enum, but the value is an int, and this class does not map it to any
        /// orientation.
        /// </summary>
        [ForeignKey]
        public int shellOrientationEnum
            {
            get { return shellOrientation; }
            set { shellOrientation = value; }
            }

        #region Navigation Properties

        public SuperMaxModule Module
            {
            get
                {
                // A non-null result is kept, so later changes to moduleId do not reload Module; a
                // null result makes the next read query again.
                return module ?? (module = DataQuery.GetById<SuperMaxModule>(moduleId));
                }
            }

        public ModularPlateDiameter PlateDiameter
            {
            get
                {
                return plateDiameter ?? (plateDiameter = DataQuery.GetById<ModularPlateDiameter>(plateDiameterId));
                }
            }

        public MetalMatlCode MetalMatlCode
            {
            get
                {
                return metalMatlCode ?? (metalMatlCode = DataQuery.GetById<MetalMatlCode>(MaterialId));
                }
            }

        public SurfaceColorCode SurfaceFinish
            {
            get
                {
                // Same lazy pattern as ModularShell.SurfaceFinish, keyed by surfaceFinishId.
                return surfaceFinish ?? (surfaceFinish = DataQuery.GetById<SurfaceColorCode>(surfaceFinishId));
                }
            }

        #endregion Navigation Properties
        }
    }
