/*
 * Describes a lug part row that stores integer ids for its module, plate diameter and material
 * beside its part number and description, and turns those ids into related objects on demand. The
 * first time a navigation getter gets a non-null object from DataQuery.GetById for its id, it
 * keeps that object in a private field, and later reads skip the query. After that first load, the
 * ids and the cached objects are no longer linked.
 */
namespace HxData.Model
    {
    [DbTable(UseInXml = "Part")]
    public class ModularLug : DbObject
        {
        private int lugId1;
        private int moduleId1;
        private string partNo1;
        private string description1;
        private int plateDiameterId1;
        private int materialId1;

        /// <summary>
        /// Caches for the navigation getters below; each stays null until its getter first gets a
        /// non-null result.
        /// </summary>
        private SuperMaxModule module;
        private ModularPlateDiameter plateDiameter;
        private MetalMatlCode metalMatlCode;

        public ModularLug()
            {}

        [Column(isPrimaryKey = true)] public int lugId
            {
            set { lugId1 = value; }
            get { return lugId1; }
            }

        [ForeignKey]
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
        public string description
            {
            set { description1 = value; }
            get { return description1; }
            }

        [ForeignKey]
        public int plateDiameterId
            {
            set { plateDiameterId1 = value; }
            get { return plateDiameterId1; }
            }

        [ForeignKey]
        public int materialId
            {
            set { materialId1 = value; }
            get { return materialId1; }
            }

        #region Navigation Properties

        public SuperMaxModule Module
            {
            get
                {
                // If GetById returns null the field stays null, so the next read queries again;
                // once filled, changing moduleId does not refresh it.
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
                return metalMatlCode ?? (metalMatlCode = DataQuery.GetById<MetalMatlCode>(materialId));
                }
            }

        #endregion Navigation Properties
        }
    }
