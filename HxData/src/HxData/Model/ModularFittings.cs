/*
 * Declares the fitting part record. It resolves its module, shell material, pipe schedule, fitting
 * size, fitting type and an engineering standard on first read and caches each one. The pressure
 * class and rating ids have no lookup property and stay plain ints.
 */
using Measurements;

namespace HxData.Model
{
  [DbTable(Category = "Part")]
  public class ModularFittings : DbObject
  {
    [Column(isPrimaryKey = true)] public int fittingsId { get; set; }

    [ForeignKey]
    public int moduleId { get; set; }
    private SuperMaxModule module;
    public SuperMaxModule Module { get {
      return module ?? (module = DataQuery.GetById<SuperMaxModule>(this.moduleId));
    } }

    [ForeignKey]
    public string partNo { get; set; }
    [ForeignKey]
    public string description { get; set; }
    [ForeignKey]
    public int ShellMaterialId { get; set; }
    private EngineeringStandard engineeringStandard;
    /// <summary>
    /// Despite its name, this property returns an EngineeringStandard. It loads that record by
    /// engineeringStandardId, which is declared below, and not by any material id.
    /// </summary>
    public EngineeringStandard MetalMatlCode { get {
      return engineeringStandard ?? (engineeringStandard = DataQuery.GetById<EngineeringStandard>(this.engineeringStandardId));
    } }
    private MetalMatlCode shellMaterial;
    public MetalMatlCode ShellMaterial { get {
      return shellMaterial ?? (shellMaterial = DataQuery.GetById<MetalMatlCode>(this.ShellMaterialId));
    } }
    [ForeignKey]
    public int pipeThicknessScheduleId { get; set; }
    private Schedule pipeThicknessSchedule;
    public Schedule PipeThicknessSchedule { get {
      return pipeThicknessSchedule ?? (pipeThicknessSchedule = DataQuery.GetById<Schedule>(this.pipeThicknessScheduleId));
    }

    }
    [ForeignKey]
    public int fittingSizeId { get; set; }
    private NominalSize fittingSize;
    public NominalSize FittingSize { get {
      return fittingSize ?? (fittingSize = DataQuery.GetById<NominalSize>(this.fittingSizeId));}
    }

    /// <summary>
    /// fittingTypeID resolves to a ConnectionCode row through FittingType.
    /// </summary>
    [ForeignKey]
    public int fittingTypeID { get; set; }
    private ConnectionCode fittingType;
    public ConnectionCode FittingType { get {
      return fittingType ?? (fittingType = DataQuery.GetById<ConnectionCode>(this.fittingTypeID));
    } }

    [ForeignKey]
    public int engineeringStandardId { get; set; }
    /// <summary>
    /// These two ids have no navigation property, so callers must resolve them themselves.
    /// </summary>
    [ForeignKey]
    public int pressureClassCodeId { get; set; }

    [ForeignKey]
    public int RatingCodeId { get; set; }
  }
}
