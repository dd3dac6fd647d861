/*
 * Holds a unit support under the DbTable name "Part". It stores a module id, part number,
 * description, plate diameter and material ids, an int removable-core value, a length, a leg
 * spacing, and ids for the leg, cross member and foot parts. Six read-only properties resolve
 * those ids into objects through DataQuery.GetById on first read, each caching its result in a
 * private field. The leg, cross member and foot objects keep their own module and material ids as
 * doubles and cast them to int for their lookups, so one support can fan out into many queries.
 */
namespace HxData.Model
{
    [DbTable(Name = "Part")]
    public class ModularUnitSupport : DbObject
    {
        private int _id;
        private int _module;
        private string _partNo;
        private string _description;
        private int _plateDiameter;
        private int _material;
        /// <summary>
        /// Stored as an int with no check, so any integer is kept as set, not just 0 or 1.
        /// </summary>
        private int _isRemovableCore;
        /// <summary>
        /// UnitSupportLengthMM and LegSpacing are plain doubles; no setter relates them to each
        /// other or to the plate diameter.
        /// </summary>
        private double _unitSupportLengthMM;
        private int _modelUnitSupportLeg;
        private int _modelUnitSupportCrossMember;
        private int _modelUnitSupportFoot;
        private double _legSpacing;
       
        /// <summary>
        /// Each cache below is null until its getter runs, and the id setters above never reset
        /// them.
        /// </summary>
        private SuperMaxModule _moduleObject;
        private ModularPlateDiameter _plateDiameterObject;
        private MetalMatlCode _materialObject;
        private ModularUnitSupportLeg _modelUnitSupportLegObject;
        private ModularUnitSupportCrossMember _modelUnitSupportCrossMemberObject;
        private ModularUnitSupportFoot _modelUnitSupportFootObject;

        public ModularUnitSupport()
        {
            
        }
        [Column(isPrimaryKey = true)] public int UnitSupportId
        {
            get { return _id; }
            set { _id = value; }
        }
        [ForeignKey]
        public int moduleId
        {
            get { return _module; }
            set { _module = value; }
        }
        [ForeignKey]
        public string partNo
        {
            get { return _partNo; }
            set { _partNo = value; }
        }
        [ForeignKey]
        public string description
        {
            get { return _description; }
            set { _description = value; }
        }
        [ForeignKey]
        public int plateDiameterId
        {
            get { return _plateDiameter; }
            set { _plateDiameter = value; }
        }
        [ForeignKey]
        public int MaterialId
        {
            get { return _material; }
            set { _material = value; }
        }
        [ForeignKey]
        public int isRemovableCore
        {
            get { return _isRemovableCore; }
            set { _isRemovableCore = value; }
        }
        [ForeignKey]
        public double UnitSupportLengthMM
        {
            get { return _unitSupportLengthMM; }
            set { _unitSupportLengthMM = value; }
        }
        [ForeignKey]
        public int modularUnitSupportLegId
        {
            get { return _modelUnitSupportLeg; }
            set { _modelUnitSupportLeg = value; }
        }
        [ForeignKey]
        public int modularUnitSupportCrossMemberId
        {
            get { return _modelUnitSupportCrossMember; }
            set { _modelUnitSupportCrossMember = value; }
        }
        [ForeignKey]
        public int modularUnitSupportFootId
        {
            get { return _modelUnitSupportFoot; }
            set { _modelUnitSupportFoot = value; }
        }
        [ForeignKey]
        public double LegSpacing
        {
            get { return _legSpacing; }
            set { _legSpacing = value; }
        }
       
        /// <summary>
        /// Same pattern for all six getters: return the cached object, or else look it up by the id
        /// property's current value. A null result is not cached and is retried on the next read.
        /// </summary>
        public SuperMaxModule Module
        {
            get { return _moduleObject ?? (_moduleObject = DataQuery.GetById<SuperMaxModule>(moduleId)); }
        }
        public ModularPlateDiameter PlateDiameter
        {
            get { return _plateDiameterObject ?? (_plateDiameterObject = DataQuery.GetById<ModularPlateDiameter>(plateDiameterId)); }
        }
        /// <summary>
        /// Keyed by MaterialId, with a capital M, which is this class's only material id property.
        /// </summary>
        public MetalMatlCode MetalMatlCode
        {
            get { return _materialObject ?? (_materialObject = DataQuery.GetById<MetalMatlCode>(MaterialId)); }
        }
        /// <summary>
        /// Example: with modularUnitSupportLegId 5, the first read calls
        /// GetById&lt;ModularUnitSupportLeg&gt;(5) and stores the result, and later reads return
        /// that same instance.
        /// </summary>
        public ModularUnitSupportLeg ModularUnitSupportLeg
        {
            get { return _modelUnitSupportLegObject ?? (_modelUnitSupportLegObject = DataQuery.GetById<ModularUnitSupportLeg>(modularUnitSupportLegId)); }
        }
        public ModularUnitSupportCrossMember ModularUnitSupportCrossMember
        {
            get { return _modelUnitSupportCrossMemberObject ?? (_modelUnitSupportCrossMemberObject = DataQuery.GetById<ModularUnitSupportCrossMember>(modularUnitSupportCrossMemberId)); }
        }
        /// <summary>
        /// Despite the Id suffix, this returns the ModularUnitSupportFoot object loaded by
        /// modularUnitSupportFootId, not an integer.
        /// </summary>
        public ModularUnitSupportFoot ModularUnitSupportFootId
        {
            get { return _modelUnitSupportFootObject ?? (_modelUnitSupportFootObject = DataQuery.GetById<ModularUnitSupportFoot>(modularUnitSupportFootId)); }
        }
    }
}
