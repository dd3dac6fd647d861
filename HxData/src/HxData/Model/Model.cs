/*
 * Maps a row of the "Part" table, keyed by modelId, to an object whose family code and child
 * collections are loaded through DataQuery on first access and then cached in non-serialized
 * fields. The serialized surface is only the three integer columns; everything else is rebuilt on
 * demand from them. Family rules such as all-welded, PW, double wall, elbow need and port diameter
 * override are derived from FamilyCode.Code together with the model number. Equality and hashing
 * use modelId alone, so two instances loaded separately for the same row compare equal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace HxData.Model
{
    [XmlInclude(typeof(DuplicateModel))]
    [DataContract]
    [KnownType(typeof(DuplicateModel))]
    [Table(Name = "Part")]
    public partial class Model : Cost<ModelCost>
    {
        /// <summary>
        /// Primary key; every child-collection query, Equals and GetHashCode are driven by this
        /// value.
        /// </summary>
        [XmlAttribute]
        [DataMember]
        [Column(isPrimaryKey = true)] public int modelId
        {
            get;
            set;
        }

        /// <summary>
        /// Model number within its family; the lookup switches in IsPW and
        /// GetBestFitPortDiameterOverride match on it.
        /// </summary>
        [XmlAttribute]
        [DataMember]
        [Column]
        public int model
        {
            get;
            set;
        }


        /// <summary>
        /// Foreign key read by the FamilyCode property on its first access.
        /// </summary>
        [XmlAttribute]
        [DataMember]
        [Column]
        public int familyCodeId
        {
            get;
            set;
        }
        /// <summary>
        /// Cache for FamilyCode; once filled it is not reloaded, so changing familyCodeId
        /// afterwards leaves the old family in place.
        /// </summary>
        [NonSerialized]
        private FamilyCode familyCode;
        public FamilyCode FamilyCode
        {
		    // If GetById yields null, nothing is cached and the next access queries again; the
		    // family-based properties below read FamilyCode.Code without a null check, so they
		    // require a matching row.
		    get { return familyCode ?? (familyCode = DataQuery.GetById<FamilyCode>(familyCodeId)); }
	    }


        /// <summary>
        /// Each collection below follows the same pattern: the first get runs GetWhereIn with its
        /// query and modelId, copies the result with ToList and keeps that list, so an empty result
        /// is cached too and later gets return the same list even if modelId changes.
        /// </summary>
        [NonSerialized]
        private IList<ModelComb> modelCombs;
        /// <summary>
        /// ModelCombs
        /// </summary>
        public ICollection<ModelComb> ModelCombs
        {
            // The query named by ModelCombs_Q is filtered by this model's modelId.
            get { return modelCombs ?? (modelCombs = DataQuery.GetWhereIn<ModelComb>(ModelCombs_Q, modelId).ToList()); }
        }

        [NonSerialized]
        private IList<ModelControl> modelControls;
        /// <summary>
        /// ModelControls
        /// </summary>
        public virtual ICollection<ModelControl> ModelControls
        {
            // Virtual, so a derived type can supply its own controls; GetModelControl reads
            // through this property and picks up such an override.
            get { return modelControls ?? (modelControls = DataQuery.GetWhereIn<ModelControl>(ModelControl_Q, modelId).ToList()); }
        }

        [NonSerialized]
        private IList<ModelGasket> modelGaskets;
        public ICollection<ModelGasket> ModelGaskets
        {
            get { return modelGaskets ?? (modelGaskets = DataQuery.GetWhereIn<ModelGasket>(modelGasket_Q, modelId).ToList()); }
        }

        [NonSerialized]
        private IList<ModelPlate> modelPlates;
        public ICollection<ModelPlate> ModelPlates
        {
            get { return modelPlates ?? (modelPlates = DataQuery.GetWhereIn<ModelPlate>(ModelPlate_Q, modelId).ToList()); }
        }

        [NonSerialized]
        private IList<ModelFlange> modelFlanges;
        public ICollection<ModelFlange> ModelFlanges
        {
            get { return modelFlanges ?? (modelFlanges = DataQuery.GetWhereIn<ModelFlange>(modelFlange_Q, modelId).ToList()); }
        }

        [NonSerialized]
        private IList<ModelFrameLink> modelFrames;
        public ICollection<ModelFrameLink> ModelFrames
        {
            get { return modelFrames ?? (modelFrames = DataQuery.GetWhereIn<ModelFrameLink>(modelFrameLink_Q, modelId).ToList()); }
	    }

        [NonSerialized]
        private IList<ModelLFrame> modelLFrames;
        public ICollection<ModelLFrame> ModelLFrames
        {
            get { return modelLFrames ?? (modelLFrames = DataQuery.GetWhereIn<ModelLFrame>(modelLFrame_Q, modelId).ToList()); }
	    }

        [NonSerialized]
        private IList<ModelShell> modelShells;
        /// <summary>
        /// Exposed as IEnumerable rather than ICollection, so this type offers callers no Add or
        /// Count on the shells.
        /// </summary>
        public IEnumerable<ModelShell> ModelShells
        {
            get { return this.modelShells ?? (this.modelShells = DataQuery.GetWhereIn<ModelShell>(modelShell_Q, modelId).ToList()); }
        }

        [NonSerialized]
        private IList<ModelOutputDefault> modelOutputDefaults;
        public IEnumerable<ModelOutputDefault> ModelOutputDefaults
        {
            get { return modelOutputDefaults ?? (modelOutputDefaults = DataQuery.GetWhereIn<ModelOutputDefault>(modelOutputDefault_Q, modelId).ToList()); }
        }

        [NonSerialized]
        private IList<ShellCoverPlate> shellCoverPlates;
        public IEnumerable<ShellCoverPlate> ShellCoverPlates
        {
            get { return shellCoverPlates ?? (shellCoverPlates = DataQuery.GetWhereIn<ShellCoverPlate>(shellCoverPlate_Q, modelId).ToList()); }
        }

        [NonSerialized]
        private IList<TighteningDimension> tighteningDimensions;
        public ICollection<TighteningDimension> TighteningDimensions
        {
            get { return tighteningDimensions ?? (tighteningDimensions = DataQuery.GetWhereIn<TighteningDimension>(tighteningDimension_Q, modelId).ToList()); }
        }

        [NonSerialized]
        private IList<PlateAssemblyRating> plateAssemblyRatings;
        public ICollection<PlateAssemblyRating> PlateAssemblyRatings
        {
            get { return plateAssemblyRatings ?? (plateAssemblyRatings = DataQuery.GetWhereIn<PlateAssemblyRating>(plateAssemblyRating_Q, modelId).ToList()); }
        }

        [NonSerialized]
        private IList<PressureClassMapping> pressureClassMappings;
        public ICollection<PressureClassMapping> PressureClassMappings
        {
            get { return pressureClassMappings ?? (pressureClassMappings = DataQuery.GetWhereIn<PressureClassMapping>(pressureClassMapping_Q, modelId).ToList()); }
        }

        [NonSerialized]
        private IList<Cage> cages;
        public ICollection<Cage> Cages
        {
            get { return cages ?? (cages = DataQuery.GetWhereIn<Cage>(cage_Q, modelId).ToList()); }
        }


        /// <summary>
        /// Constructors
        /// </summary>
        public Model(
            )
        {
        }

        /// <summary>
        /// IsAllWelded
        /// </summary>
        public bool IsAllWelded
        {
            get
            {
                // Depends on the numeric order of FamilyCodes values: RW and every code after it
                // count as all-welded, except SpiralTypeA, which is excluded explicitly.
                return FamilyCode.Code >= FamilyCodes.RW && !(FamilyCode.Code == FamilyCodes.SpiralTypeA);
            }
        }
        public virtual bool IsDuplicate
        {
            get
            {
                // The base model is never a duplicate; a derived type may override this.
                return false;
            }
        }

        /// <summary>
        /// IsPW
        /// </summary>
        public bool IsPW
        {
            get
            {
                // EZ counts as PW only for the listed model numbers, e.g. EZ 42 gives true and EZ
                // 41 gives false; SPW, DPW, HPW and CPW are PW for any model number, and every
                // other family is not.
                switch (FamilyCode.Code)
                {
                case FamilyCodes.EZ:
                    switch (model)
                    {
                    case 17:
                    case 30:
                    case 40:
                    case 42:
                    case 54:
                    case 55:
                    case 75:
                    case 100:
                        return true;
                    default:
                        return false;
                    }
                case FamilyCodes.SPW:
                case FamilyCodes.DPW:
                case FamilyCodes.HPW:
                case FamilyCodes.CPW:
                    return true;
                default:
                    return false;
                }
            }
        }

        public bool IsPWOrSM
        {
            get
            {
                // SuperMax is added to the PW set here, for any model number.
                return IsPW || FamilyCode.Code == FamilyCodes.SuperMax;
            }
        }

        public bool IsDoubleWall
        {
            get
            {
                // Only the GD and UD families count as double wall.
                return FamilyCode.Code == FamilyCodes.GD || FamilyCode.Code == FamilyCodes.UD;
            }
        }

        public bool IsElbowRequired(int location)
        {
            // All-welded models never need an elbow; for the rest it is needed only past location
            // 4, so location 5 gives true and 4 gives false.
            if (IsAllWelded) return false;
            return location > 4;
        }

        public string GetBestFitPortDiameterOverride(ProductionLocation productionLocation)
        {
            // Unwraps the location enum; a null productionLocation throws before the lookup runs.
            return GetBestFitPortDiameterOverride(productionLocation.Location);
        }

        /// <summary>
        /// Diameters are returned as strings, and string.Empty means no override applies; a few
        /// cases below return literals such as "18", "24" and "36" instead of these constants.
        /// </summary>
        const string defaultPortDiameter = "3";
        const string small = "4";
        const string medium = "6";
        const string large = "8";
        const string mXL = "10";
        const string maxSML = "20";
        public string GetBestFitPortDiameterOverride(ProductionLocations productionLocation)
        {
            // Outside MSL a per-family table decides; at MSL only a few fixed models get the
            // default diameter. For example, GC model 30 gives "6" elsewhere but an empty string
            // at MSL, while GC model 13 gives an empty string elsewhere but "3" at MSL.
            if(productionLocation != ProductionLocations.MSL)
            {
                // GC table: e.g. model 28 gives "4", model 16 gives "8", and model 44 gives "20".
                if (FamilyCode.Code == FamilyCodes.GC)
                {
                    switch (model)
                    {
                        case 8:
                        case 12:
                        case 28:
                            return small;
                        case 9:
                        case 30:
                            return medium;
                        case 16:
                            return large;
                        case 26:
                        case 44:
                            return maxSML;
                        case 51:
                        case 52:
                        case 54:
                            return mXL;
                        case 60:
                            return "18";
                        default:
                            return string.Empty;
                    }
                }
                else if (FamilyCode.Code == FamilyCodes.GD)
                {
                    // GD table: model 13 shares "8" with model 16, and any model not listed gives
                    // no override.
                    switch(model)
                    {
                        case 7:
                            return small;
                        case 16:
                        case 13:
                            return large;
                        case 26:
                        case 42:
                            return maxSML;
                        case 30:
                            return medium;
                        default:
                            return string.Empty;
                    }
                }
                else if (FamilyCode.Code == FamilyCodes.GF)
                {
                    // GF only has large diameters, "18" or "24", for the listed models.
                    switch (model)
                    {
                        case 57:
                        case 97:
                        case 187:
                            return "18";
                        case 145:
                        case 205:
                            return "24";
                        default:
                            return string.Empty;
                    }
                }
                else if (FamilyCode.Code == FamilyCodes.GL)
                {
                    // GL table: the listed larger models map to "24" or "36".
                    switch (model)
                    {
                        case 8:
                            return small;
                        case 13:
                            return large;
                        case 85:
                        case 145:
                        case 152:
                        case 205:
                        case 218:
                        case 265:
                        case 284:
                        case 325:
                            return "24";
                        case 230:
                        case 240:
                        case 330:
                        case 340:
                        case 430:
                        case 440:
                            return "36";
                        default:
                            return string.Empty;
                    }
                }
                else if (FamilyCode.Code == FamilyCodes.Size150Plus)
                {
                    // Size150Plus table, e.g. model 91 gives "10" and model 205 gives "24".
                    switch (model)
                    {
                        case 7:
                            return small;
                        case 12:
                        case 18:
                            return large;
                        case 26:
                        case 42:
                            return maxSML;
                        case 51:
                        case 64:
                        case 91:
                        case 118:
                            return mXL;
                        case 60:
                        case 100:
                        case 140:
                        case 180:
                            return "18";
                        case 85:
                        case 145:
                        case 205:
                        case 265:
                        case 325:
                            return "24";
                        default:
                            return string.Empty;
                    }
                }
            }
            else if ((FamilyCode.Code == FamilyCodes.GC && (model == 13 || model == 50))
                || (FamilyCode.Code == FamilyCodes.GD && model == 13)
                || (FamilyCode.Code == FamilyCodes.Size150Plus && (model == 12 || model == 18)))
            {
                return defaultPortDiameter;
            }
            // Reached for families with no table outside MSL and for unlisted models at MSL.
            return string.Empty;
        }

        public ModelControl GetModelControl(ProductionLocation productionLocation)
        {
            return GetModelControl(productionLocation.Location);
        }
        public ModelControl GetModelControl(ProductionLocations productionLocation)
        {
            // Returns the first control, in the order the query returned them, whose production
            // locations include the given one, or null when none match.
            return ModelControls.Where(mc => mc.HasProductionLocation(productionLocation)).FirstOrDefault();
        }

        public override bool Equals(object obj)
        {
            // Any Model, including a derived type, is compared by modelId alone; other objects
            // fall back to the base class Equals.
            if(obj is Model)
            {
                return (obj as Model).modelId == modelId;
            }
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            // Matches Equals, so equal models land in the same hash bucket in sets and
            // dictionaries.
            return modelId.GetHashCode();
        }

        public override string ToString()
        {
            // The doubled braces print literal braces, giving "{Model <family> - <number>}";
            // formatting FamilyCode triggers its lazy load.
            return string.Format("{{Model {0} - {1}}}", FamilyCode, model);
        }
    }
}
