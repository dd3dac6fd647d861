/*
 * Holds a tie rod assembly under the DbTable name "Part". It stores a module id, part number,
 * description and three rod values, plus ids for plate diameter, core closing thickness, shell
 * length, shell material, tie rod and tie rod washer. Seven read-only properties turn those ids
 * into objects through DataQuery.GetById on first read, each caching its result in its own private
 * field. The tie rod and washer objects reached this way resolve their own material ids the same
 * way, so following one chain of properties can issue several separate lookups.
 */
namespace HxData.Model
{
    [DbTable(Name = "Part")]
    public class ModularTieRodAssy : DbObject
    {
        private int _tieRodAssyId;
        private int _module;
        private string _partNo;
        private string _description;
        private int _plateDiameter;
        private int _coreClosingThickness;
        private int _shellLength;
        /// <summary>
        /// rodTravel, rodDiameter and rodSpringForce are stored on the assembly itself. Nothing
        /// here copies them from the linked ModularTieRod or compares them with it.
        /// </summary>
        private double _rodTravel;
        private double _rodDiameter;
        private double _rodSpringForce;
        private int _shellMaterial;
        private int _modeltieRod;
        private int _modeltieRodWasher;
        /// <summary>
        /// The seven cache fields below start null and are filled only by their getters. No id
        /// setter resets them, so changing an id after a read leaves the earlier object in place.
        /// </summary>
        private SuperMaxModule _moduleObject;
        private ModularPlateDiameter _plateDiameterObject;
        private MetalMatlCode _shellMaterialObject;
        private ModularTieRod _modelTieRodObject;
        private ModularTieRodWasher _modelTieRodWasherObject;
        private ModularShellLength _plateShellLengthObject;
        private ModularCoreClosingThickness _coreClosingThicknessObject;
       
        public ModularTieRodAssy()
        {
            
        }
        /// <summary>
        /// The only property marked as primary key; all the others carry ForeignKey.
        /// </summary>
        [Column(isPrimaryKey = true)] public int modularTieRodAssyId
        {
            get { return _tieRodAssyId; }
            set { _tieRodAssyId = value; }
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
        public int coreClosingThicknessId
        {
            get { return _coreClosingThickness; }
            set { _coreClosingThickness = value; }
        }
        [ForeignKey]
        public int shellLengthId
        {
            get { return _shellLength; }
            set { _shellLength = value; }
        }
        [ForeignKey]
        public double rodTravel
        {
            get { return _rodTravel; }
            set { _rodTravel = value; }
        }
        [ForeignKey]
        public double rodDiameter
        {
            get { return _rodDiameter; }
            set { _rodDiameter = value; }
        }
        [ForeignKey]
        public double rodSpringForce
        {
            get { return _rodSpringForce; }
            set { _rodSpringForce = value; }
        }
        [ForeignKey]
        public int shellMaterialId
        {
            get { return _shellMaterial; }
            set { _shellMaterial = value; }
        }
        [ForeignKey]
        public int modularTieRodId
        {
            get { return _modeltieRod; }
            set { _modeltieRod = value; }
        }
        [ForeignKey]
        public int modularTieRodWasherId
        {
            get { return _modeltieRodWasher; }
            set { _modeltieRodWasher = value; }
        }
         /// <summary>
         /// Each getter from here on works the same way: it returns the cached object, or else
         /// looks one up by the id property's current value and stores it. A null lookup result is
         /// not cached and is retried on the next read.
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
        /// Named MetalMatlCode but keyed by shellMaterialId, so it returns the shell material.
        /// </summary>
        public MetalMatlCode MetalMatlCode
        {
            get { return _shellMaterialObject ?? (_shellMaterialObject = DataQuery.GetById<MetalMatlCode>(shellMaterialId)); }
        }
        /// <summary>
        /// Reading ModularTieRod and then its MetalMatlCode makes two lookups: the tie rod by
        /// modularTieRodId, then the material by that tie rod's own materialId.
        /// </summary>
        public ModularTieRod ModularTieRod
        {
            get { return _modelTieRodObject ?? (_modelTieRodObject = DataQuery.GetById<ModularTieRod>(modularTieRodId)); }
        }
        public ModularTieRodWasher ModularTieRodWasher
        {
            get { return _modelTieRodWasherObject ?? (_modelTieRodWasherObject = DataQuery.GetById<ModularTieRodWasher>(modularTieRodWasherId)); }
        }
        /// <summary>
        /// Example: with shellLengthId 12, the first read calls
        /// GetById&lt;ModularShellLength&gt;(12) and stores the result in _plateShellLengthObject;
        /// a second read returns that same instance without a lookup.
        /// </summary>
        public ModularShellLength ShellLength
        {
            get { return _plateShellLengthObject ?? (_plateShellLengthObject = DataQuery.GetById<ModularShellLength>(shellLengthId)); }
        }
        /// <summary>
        /// Keyed by coreClosingThicknessId, an int, so no cast is needed before the lookup.
        /// </summary>
        public ModularCoreClosingThickness CoreClosingThickness
        {
            get { return _coreClosingThicknessObject ?? (_coreClosingThicknessObject = DataQuery.GetById<ModularCoreClosingThickness>(coreClosingThicknessId)); }
        }
    }
}
