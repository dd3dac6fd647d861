/*
 * Declares the end connection and end cover part records, using the same load-once lookups as the
 * other modular parts. Each navigation property reads its id, calls DataQuery.GetById for the
 * matching type and caches the result in its own field. Two properties of the same type, such as
 * ShellMaterial and MetalMatlCode, keep separate caches and query separately even when their ids
 * are equal. Some ids, such as pipeThicknessScheduleId, have no lookup property here and stay
 * plain numbers.
 */
using Measurements;

namespace HxData.Model
{
  [DbTable(Category = "Part")]
  public class ModularEndConnection:DbObject{
    [Column(isPrimaryKey = true)] public int endConnectionId { get; set; }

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
    public int surfaceFinishId { get; set; }
    private SurfaceColorCode surfaceFinish;
    public SurfaceColorCode SurfaceFinish { get {
      return surfaceFinish ?? (surfaceFinish = DataQuery.GetById<SurfaceColorCode>(this.surfaceFinishId));
    } }

    /// <summary>
    /// ShellMaterialId and materialID both resolve to MetalMatlCode. They are cached in different
    /// fields, so changing one never affects the other.
    /// </summary>
    [ForeignKey]
    public int ShellMaterialId { get; set; }
    private MetalMatlCode shellMaterial;
    public MetalMatlCode ShellMaterial { get {
      return shellMaterial ?? (shellMaterial = DataQuery.GetById<MetalMatlCode>(this.ShellMaterialId));
    } }

    /// <summary>
    /// Has no lazy lookup in this class. ModularFittings resolves a column of the same name to a
    /// Schedule.
    /// </summary>
    [ForeignKey]
    public int pipeThicknessScheduleId { get; set; }

    [ForeignKey]
    public int fittingSizeId { get; set; }
    private NominalSize fittingSize;
    public NominalSize FittingSize { get {
      return fittingSize ?? (fittingSize = DataQuery.GetById<NominalSize>(this.fittingSizeId));
    } }

    /// <summary>
    /// Holds a raw double. Nothing in this class converts it to a Length.
    /// </summary>
    [ForeignKey]
    public double endConnectionLengthMM { get; set; }

    [ForeignKey]
    public int materialID { get; set; }
    private MetalMatlCode metalMatlCode;
    public MetalMatlCode MetalMatlCode { get {
      return metalMatlCode ?? (metalMatlCode = DataQuery.GetById<MetalMatlCode>(this.materialID));
    } }
  }

  [DbTable(Category = "Part")]
  public class ModularEndCover:DbObject
  {
    public int modularEndcoverId { get; set; }

    [ForeignKey]
    public int moduleId { get; set; }
    private SuperMaxModule module;
    public SuperMaxModule Module { get {
      return module ?? (module = DataQuery.GetById<SuperMaxModule>(this.moduleId));
    } }

    

    [ForeignKey]
    public string partNo { get; set; }
    [ForeignKey]
    public int pressureClassId { get; set; }
    private PressureClassCode pressureClass;
    /// <summary>
    /// The public name is pressureClassCode, but it is backed by the field pressureClass and keyed
    /// by pressureClassId.
    /// </summary>
    public PressureClassCode pressureClassCode { get {
     return pressureClass ?? (pressureClass = DataQuery.GetById<PressureClassCode>(this.pressureClassId));
    } }

    [ForeignKey]
    public int engineeringStandardId { get; set; }
    private EngineeringStandard engineeringStandard;
    public EngineeringStandard EngineeringStandard { get {
      return engineeringStandard ?? (engineeringStandard = DataQuery.GetById<EngineeringStandard>(this.engineeringStandardId));
    } }

    [ForeignKey]
    public string description { get; set; }

    [ForeignKey]
    public int materialId { get; set; }
    private MetalMatlCode metalMatlCode;
    public MetalMatlCode MetalMatlCode { get {
      return metalMatlCode ?? (metalMatlCode = DataQuery.GetById<MetalMatlCode>(this.materialId));
    } }

    [ForeignKey]
    public int ShellMaterialId { get; set; }
    private MetalMatlCode shellMaterial;
    public MetalMatlCode ShellMaterial { get {
      return shellMaterial ?? (shellMaterial = DataQuery.GetById<MetalMatlCode>(this.ShellMaterialId));
    } }

    [ForeignKey]
    public int surfaceFinishId { get; set; }
    private SurfaceColorCode surfaceFinish;
    public SurfaceColorCode SurfaceFinish { get {
      return surfaceFinish ?? (surfaceFinish = DataQuery.GetById<SurfaceColorCode>(this.surfaceFinishId));
    } }

    [ForeignKey]
    public int plateDiameterId { get; set; }
    private ModularPlateDiameter plateDiameter;
    public ModularPlateDiameter PlateDiameter { get {
      return plateDiameter ?? (plateDiameter = DataQuery.GetById<ModularPlateDiameter>(this.plateDiameterId));
    } }

    [ForeignKey]
    public int platePortDiameterId { get; set; }
    private ModularPlatePortDiameter platePortDiameter;
    public ModularPlatePortDiameter PlatePortDiameter { get {
      return platePortDiameter ?? (platePortDiameter = DataQuery.GetById<ModularPlatePortDiameter>(this.platePortDiameterId));
    } }

    /// <summary>
    /// The shell thickness and the shell cover thickness are separate ids that resolve to two
    /// different types, ModularShellThickness and ModularShellCoverThickness.
    /// </summary>
    [ForeignKey]
    public int shellThicknessId { get; set; }
    private ModularShellThickness shellThickness;
    public ModularShellThickness ShellThickness { get {
      return shellThickness ?? (shellThickness = DataQuery.GetById<ModularShellThickness>(this.shellThicknessId));
    } }
    
    [ForeignKey]
    public int shellCoverThicknessId { get; set; }
    private ModularShellCoverThickness shellCoverThickness;
    public ModularShellCoverThickness ShellCoverThickness { get {
      return shellCoverThickness ?? (shellCoverThickness = DataQuery.GetById<ModularShellCoverThickness>(this.shellCoverThicknessId));
    } }
    
    [ForeignKey]
    public double annularSpacingMM { get; set; }

    /// <summary>
    /// Stored as an int rather than a bool, so callers compare against a number.
    /// </summary>
    [ForeignKey]
    public int isRemovableCore { get; set; }
    
  }
}
