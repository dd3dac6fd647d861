/*
 * Defines a part record, keyed by modelId, that can be carried through data-contract and XML
 * serialization and that loads its related rows through DataQuery. Each related collection is
 * fetched the first time its property is read and then kept in a non-serialized field. Read-only
 * flags derived from FamilyCode.Code and the model number classify the part. A lookup table maps
 * production location, family and model number to a port diameter override string. Equality and
 * hashing depend on modelId alone.
 */
using HxData.Attributes;
using HxData.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace HxData.Model
{
  /// <summary>
  /// KnownType and XmlInclude let a DuplicateModel instance be written and read wherever a Model is
  /// declared.
  /// </summary>
  [KnownType(typeof(DuplicateModel))]
  [XmlInclude(typeof(DuplicateModel))]
  [DataContract]
  [TypeInfo(Summary = "Part")]
  public class Model : Cost<ModelCost>
  {
    /// <summary>
    /// Cache fields for the lazy properties below: null means not loaded yet. NonSerialized keeps
    /// them out of field-based serialization, so a deserialized instance starts empty and queries
    /// again on first access.
    /// </summary>
    [NonSerialized]
    private FamilyCode familyCode = null;
    [NonSerialized]
    private List<ModelComb> modelCombs = null;
    [NonSerialized]
    private List<ModelControl> modelControls = null;
    [NonSerialized]
    private List<ModelGasket> modelGaskets = null;
    [NonSerialized]
    private List<ModelPlate> modelPlates = null;
    [NonSerialized]
    private List<ModelFlange> modelFlanges = null;
    [NonSerialized]
    private List<ModelFrameLink> modelFrames = null;
    [NonSerialized]
    private List<ModelLFrame> modelLFrames = null;
    [NonSerialized]
    private List<ModelShell> modelShells = null;
    [NonSerialized]
    private List<ModelOutputDefault> modelOutputDefaults = null;
    [NonSerialized]
    private List<ShellCoverPlate> shellCoverPlates = null;
    [NonSerialized]
    private List<TighteningDimension> tighteningDimensions = null;
    [NonSerialized]
    private List<PlateAssemblyRating> plateAssemblyRatings = null;
    [NonSerialized]
    private List<PressureClassMapping> pressureClassMappings = null;
    [NonSerialized]
    private List<Cage> cages = null;

    /// <summary>
    /// modelId is the key passed to every SelectByModelId call and the only value used by Equals
    /// and GetHashCode.
    /// </summary>
    [XmlAttribute]
    [DataMember]
    public int modelId { get; set; }
    /// <summary>
    /// model is the model number that the switch tables below test against.
    /// </summary>
    [DataMember]
    [FieldInfo]
    [XmlAttribute]
    public int model { get; set; }
    [XmlAttribute]
    [FieldInfo]
    [DataMember]
    public int familyCodeId { get; set; }

    /// <summary>
    /// If DataQuery.Select returns null, the field stays null and the query repeats on the next
    /// read. The classification members read FamilyCode.Code directly, so they throw when no family
    /// code is found.
    /// </summary>
    public FamilyCode FamilyCode
    {
      get
      {
        if (familyCode == null)
          familyCode = DataQuery.Select<FamilyCode>(this.familyCodeId);
        return familyCode;
      }
    }
    /// <summary>
    /// Same pattern for every collection: the first read runs the query and materializes it with
    /// ToList, and later reads return that same list. Changing modelId afterwards does not refresh
    /// it, and callers that add or remove items change the cached list itself.
    /// </summary>
    public ICollection<ModelComb> ModelCombs
    {
      get
      {
        if (modelCombs == null)
          modelCombs = DataQuery.SelectByModelId<ModelComb>(this.modelId).ToList();
        return modelCombs;
      }
    }
    /// <summary>
    /// Virtual so a subclass can supply its own controls; GetModelControl reads through this
    /// property, so an override also changes what it returns.
    /// </summary>
    public virtual ICollection<ModelControl> ModelControls
    {
      get
      {
        if (modelControls == null)
          modelControls = DataQuery.SelectByModelId<ModelControl>(this.modelId).ToList();
        return modelControls;
      }
    }
    public ICollection<ModelGasket> ModelGaskets
    {
      get
      {
        if (modelGaskets == null)
          modelGaskets = DataQuery.SelectByModelId<ModelGasket>(this.modelId).ToList();
        return modelGaskets;
      }
    }
    public ICollection<ModelPlate> ModelPlates
    {
      get
      {
        if (modelPlates == null)
          modelPlates = DataQuery.SelectByModelId<ModelPlate>(this.modelId).ToList();
        return modelPlates;
      }
    }
    public ICollection<ModelFlange> ModelFlanges
    {
      get
      {
        if (modelFlanges == null)
          modelFlanges = DataQuery.SelectByModelId<ModelFlange>(this.modelId).ToList();
        return modelFlanges;
      }
    }
    public ICollection<ModelFrameLink> ModelFrames
    {
      get
      {
        if (modelFrames == null)
          modelFrames = DataQuery.SelectByModelId<ModelFrameLink>(this.modelId).ToList();

        return modelFrames;
      }
    }
    public ICollection<ModelLFrame> ModelLFrames
    {
      get
      {
        if (modelLFrames == null)
          modelLFrames = DataQuery.SelectByModelId<ModelLFrame>(this.modelId).ToList();
        return modelLFrames;
      }
    }
    /// <summary>
    /// Exposed as IEnumerable, but the object returned is still the cached List.
    /// </summary>
    public IEnumerable<ModelShell> ModelShells
    {
      get
      {
        if (modelShells == null)
          modelShells = DataQuery.SelectByModelId<ModelShell>(this.modelId).ToList();
        return modelShells;
      }
    }
    public IEnumerable<ModelOutputDefault> ModelOutputDefaults
    {
      get
      {
        if (modelOutputDefaults == null)
          modelOutputDefaults = DataQuery.SelectByModelId<ModelOutputDefault>(this.modelId).ToList();
        return modelOutputDefaults;
      }
    }
    public IEnumerable<ShellCoverPlate> ShellCoverPlates
    {
      get
      {
        if (shellCoverPlates == null)
          shellCoverPlates = DataQuery.SelectByModelId<ShellCoverPlate>(this.modelId).ToList();
        return shellCoverPlates;
      }
    }
    public ICollection<TighteningDimension> TighteningDimensions
    {
      get
      {
        if (tighteningDimensions == null)
          tighteningDimensions = DataQuery.SelectByModelId<TighteningDimension>(this.modelId).ToList();
        return tighteningDimensions;
      }
    }
    public ICollection<PlateAssemblyRating> PlateAssemblyRatings
    {
      get
      {
        if (plateAssemblyRatings == null)
          plateAssemblyRatings = DataQuery.SelectByModelId<PlateAssemblyRating>(this.modelId).ToList();
        return plateAssemblyRatings;
      }
    }
    public ICollection<PressureClassMapping> PressureClassMappings
    {
      get
      {
        if (pressureClassMappings == null)
          pressureClassMappings = DataQuery.SelectByModelId<PressureClassMapping>(modelId).ToList();
        return pressureClassMappings;
      }
    }
    public ICollection<Cage> Cages
    {
      get
      {
        if (cages == null)
          cages = DataQuery.SelectByModelId<Cage>(modelId).ToList();
        return cages;
      }
    }
    /// <summary>
    /// Depends on the declaration order of FamilyCodes: every code at or after GC counts as
    /// all-welded except SpiralTypeA. A new enum member placed after GC becomes all-welded unless
    /// it is excluded here.
    /// </summary>
    public bool IsAllWelded { get { return this.FamilyCode.Code >= FamilyCodes.GC && this.FamilyCode.Code != FamilyCodes.SpiralTypeA; } }
    /// <summary>
    /// Returns false here; being virtual, a subclass can report itself as a duplicate.
    /// </summary>
    public virtual bool IsDuplicate { get { return false; } }
    /// <summary>
    /// SuperMax is PW only for the listed model numbers: SuperMax 40 gives true and SuperMax 41
    /// gives false. For the other families the model number is ignored, and only SPW, DPW, HPW and
    /// CPW give true.
    /// </summary>
    public bool IsPW
    {
      get
      {
        if (this.FamilyCode.Code == FamilyCodes.SuperMax)
        {
          switch (this.model)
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
          }
          return false;
        }

        switch (this.FamilyCode.Code)
        {
          case FamilyCodes.SPW:
            return true;
          case FamilyCodes.DPW:
            return true;
          case FamilyCodes.HPW:
            return true;
          case FamilyCodes.CPW:
            return true;
        }
        return false;
      }
    }

    /// <summary>
    /// Unlike IsPW, this is true for every SuperMax model, whether or not the model number is
    /// listed.
    /// </summary>
    public bool IsPWOrSM { get { return this.IsPW || this.FamilyCode.Code == FamilyCodes.SuperMax; } }
    public bool IsDoubleWall { get { return this.FamilyCode.Code == FamilyCodes.GD || this.FamilyCode.Code == FamilyCodes.UD; } }

    /// <summary>
    /// Needs an elbow only when the part is all-welded and the location number is above 4. For an
    /// all-welded part, location 5 gives true and 4 gives false. A part that is not all-welded
    /// gives false for any location.
    /// </summary>
    public bool IsElbowRequired(int location)
    {
      if (!IsAllWelded)
      {
        return false;
      }
      return (location > 4);
    }

    /// <summary>
    /// Unwraps the location enum from the object, so a null argument throws before any lookup.
    /// </summary>
    public string GetBestFitPortDiameterOverride(ProductionLocation productionLocation)
    {
      return GetBestFitPortDiameterOverride(productionLocation.Location);
    }

    /// <summary>
    /// An empty string means no override applies. MAIN has its own short table, in which each
    /// listed family and model pair maps to DN100. For example, P37 model 12 gives DN100 at MAIN
    /// but DN175 at any other location.
    /// </summary>
    public string GetBestFitPortDiameterOverride(ProductionLocations productionLocation)
    {
      if (productionLocation == ProductionLocations.MAIN)
      {
        if (this.FamilyCode.Code == FamilyCodes.P25 && this.model == 13)
          return "DN100";

        if (this.FamilyCode.Code == FamilyCodes.GC && this.model == 50)
          return "DN100";

        if (this.FamilyCode.Code == FamilyCodes.GD && this.model == 13)
          return "DN100";

        if (this.FamilyCode.Code == FamilyCodes.P37 && this.model == 12)
          return "DN100";

        if (this.FamilyCode.Code == FamilyCodes.P37 && this.model == 18)
          return "DN100";

        return String.Empty;
      }

      // Non-MAIN locations check the family once through this if/else chain and then switch on the
      // model number. A family or model number that is not listed falls through to the final empty
      // return.
      if (this.FamilyCode.Code == FamilyCodes.GC)
      {
        switch (this.model)
        {
          case 8:
            return "DN150";
          case 9:
            return "DN200";
          case 12:
            return "DN150";
          case 16:
            return "DN175";
          case 26:
            return "DN150";
          case 28:
            return "DN150";
          case 30:
            return "DN200";
          case 44:
            return "DN150";
          case 51:
          case 54:
            return "DN200";
          case 60:
            return "DN200";
        }
      }
      else
      {
        if (this.FamilyCode.Code == FamilyCodes.GD)
        {
          switch (this.model)
          {
            case 7:
              return "DN150";
            case 13:
              return "DN175";
            case 16:
              return "DN175";
            case 26:
              return "DN150";
            case 30:
              return "DN200";
            case 42:
              return "DN150";
          }
        }
        else
        {
          if (this.FamilyCode.Code == FamilyCodes.GF)
          {
            switch (this.model)
            {
              case 57:
              case 97:
                return "DN200";
              case 145:
              case 205:
                return "DN250";
              case 187:
                return "DN200";
            }
          }
          else
          {
            if (this.FamilyCode.Code == FamilyCodes.GL)
            {
              switch (model)
              {
                case 8:
                  return "DN150";
                case 13:
                  return "DN175";
                case 85:
                case 145:
                case 205:
                case 265:
                case 325:
                  return "DN250";
                case 230:
                case 330:
                case 430:
                  return "DN300";
              }
            }
            else
            {
              if (this.FamilyCode.Code == FamilyCodes.P37)
              {
                switch (model)
                {
                  case 7:
                    return "DN150";
                  case 12:
                  case 18:
                    return "DN175";
                  case 26:
                    return "DN150";
                  case 42:
                    return "DN150";
                  case 51:
                  case 64:
                    return "DN200";
                  case 60:
                    return "DN200";
                  case 85:
                    return "DN250";
                  case 100:
                  case 118:
                    return "DN200";
                  case 91:
                    return "DN200";
                  case 140:
                    return "DN200";
                  case 145:
                  case 205:
                  case 265:
                  case 325:
                    return "DN250";
                  case 180:
                    return "DN200";
                }
              }
            }
          }
        }
      }
      // Reached for non-MAIN lookups that no family table matched.
      return String.Empty;
    }

    /// <summary>
    /// Unwraps the location enum, so a null argument throws.
    /// </summary>
    public ModelControl GetModelControl(ProductionLocation productionLocation)
    {
      return GetModelControl(productionLocation.Location);
    }
    /// <summary>
    /// Returns the first control in loaded order that covers the location, or null if none does.
    /// Reading ModelControls triggers the lazy load on first use.
    /// </summary>
    public ModelControl GetModelControl(ProductionLocations productionLocation)
    {
      return ModelControls.Where(mc => mc.HasProductionLocation(productionLocation)).FirstOrDefault();
    }

    /// <summary>
    /// Any Model, including a DuplicateModel, equals another Model when their modelId values match,
    /// even if other fields differ. An argument that is not a Model is handed to the base Equals.
    /// </summary>
    public override bool Equals(object obj)
    {
      if (!(obj is Model)) return base.Equals(obj);
      return (obj as Model).modelId == this.modelId;
    }
    /// <summary>
    /// Hashes modelId only, so it stays consistent with Equals and keeps equal models in the same
    /// hash bucket.
    /// </summary>
    public override int GetHashCode()
    {
      return this.modelId.GetHashCode();
    }

    /// <summary>
    /// Writes the family code's text directly followed by the model number, with no separator.
    /// Calling it loads FamilyCode if that has not happened yet.
    /// </summary>
    public override string ToString()
    {
      return string.Format("{0}{1}", this.FamilyCode, this.model);
    }

  }
}
