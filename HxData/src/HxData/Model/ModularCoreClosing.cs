/*
 * Declares part records that map to tables in the "Part" category. Scalar properties hold the
 * columns. Each related record, such as the module, plate diameter or material, is loaded through
 * DataQuery.GetById the first time its property is read and is then kept in a private field. Later
 * reads return that kept object. Setting the id again afterwards does not clear it, so an id must
 * be set before its object is first read.
 */
using Measurements;

namespace HxData.Model
{
  [DbTable(Category = "Part")]
  public class modularCoreClosing:DbObject{
    [Column(isPrimaryKey = true)] public int coreClosingId { get; set; }

    [ForeignKey]
    public int moduleId { get; set; }
    private SuperMaxModule module;
    /// <summary>
    /// Returns the cached module if there is one. Otherwise it looks the module up by moduleId and
    /// stores the result in the same expression. If the lookup yields null, the field stays null
    /// and the next read queries again.
    /// </summary>
    public SuperMaxModule Module { get { 
      return module?? (module = DataQuery.GetById<SuperMaxModule>(this.moduleId)); } 
    }

    [ForeignKey]
    public string partNo { get; set; }

    [ForeignKey]
    public string description { get; set; }

    [ForeignKey]
    public int plateDiameterId { get; set; }
    private ModularPlateDiameter plateDiameter;
    public ModularPlateDiameter PlateDiameter { get { 
      return plateDiameter?? (plateDiameter = DataQuery.GetById<ModularPlateDiameter>(this.plateDiameterId)); }
    }

    [ForeignKey]
    public int coreClosingThicknessId { get; set; }
    private ModularCoreClosingThickness coreClosingThickness;
    /// <summary>
    /// Resolves coreClosingThicknessId to a ModularCoreClosingThickness row, whose thickness
    /// property gives the value as a Length.
    /// </summary>
    public ModularCoreClosingThickness CoreClosingThickness { get {
      return coreClosingThickness ?? (coreClosingThickness = DataQuery.GetById<ModularCoreClosingThickness>(this.coreClosingThicknessId));
    } }

    [ForeignKey]
    public int platePortDiameterId { get; set; }
    private ModularPlatePortDiameter platePortDiameter;
    public ModularPlatePortDiameter PlatePortDiameter {
      get { return platePortDiameter ?? (platePortDiameter = DataQuery.GetById<ModularPlatePortDiameter>(this.platePortDiameterId)); }
    }

    [ForeignKey]
    public double rodDiameter { get; set; }

    [ForeignKey]
    public int shellMaterialId { get; set; }
    private MetalMatlCode shellMaterial;
    public MetalMatlCode ShellMaterial { get {
      return shellMaterial ?? (shellMaterial = DataQuery.GetById<MetalMatlCode>(this.shellMaterialId));
    } }

    [ForeignKey]
    public int plateThicknessId { get; set; }
    private PlateThickness plateThickness;
    public PlateThickness PlateThickness { get {
      return plateThickness ?? (plateThickness = DataQuery.GetById<PlateThickness>(this.plateThicknessId));
    } }    

    [ForeignKey]
    public int numOfPassesBitMask { get; set; }

    [ForeignKey]
    public double clampingPlateOD { get; set; }

    [ForeignKey]
    public int TopHole { get; set; }
    [ForeignKey]
    public int BottomHole { get; set; }
  }

  [DbTable(Category = "Part")]
  public class ModularCoreClosingThickness : HxData.Model.DbObject {
    public int coreClosingThicknessId { get; set; }

    [ForeignKey]
    public double thicknessMM { get; set; }
    /// <summary>
    /// Builds a new millimetre Length from thicknessMM on every read and caches nothing. It
    /// therefore always follows the current thicknessMM; for example, 3.5 gives a Length of 3.5 mm.
    /// </summary>
    public Measurements.Length thickness { 
      get { return new Measurements.Length(Measurements.LengthType.MilliMeter, thicknessMM); }
    }
  }

  [DbTable(Category = "Part")]
  public class ModularDeadManPlate:HxData.Model.DbObject {
    public int deadmanPlateId { get; set; }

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
    public int plateDiameterId { get; set; }
    private ModularPlateDiameter plateDiameter;
    public ModularPlateDiameter PlateDiameter {
      get { return plateDiameter ?? (plateDiameter = DataQuery.GetById<ModularPlateDiameter>(this.plateDiameterId)); }
    }

    [ForeignKey]
    public int ShellMaterialId { get; set; }
    private MetalMatlCode shellMaterial;
    public MetalMatlCode ShellMaterial { get {
      return shellMaterial ?? (shellMaterial = DataQuery.GetById<MetalMatlCode>(this.ShellMaterialId));
    } }

    [ForeignKey]
    public double SpacerthicknessMM { get; set; }
  }
}
