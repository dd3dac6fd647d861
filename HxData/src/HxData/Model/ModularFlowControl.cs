/*
 * Declares the flow control part record. It loads its module, plate diameter, shell material and
 * shell length on first read and keeps each one cached.
 */
using Measurements;

namespace HxData.Model
{
  [DbTable(Category = "Part")]
  public class ModularFlowControl:DbObject{
    [Column(isPrimaryKey = true)] public int modularFlowControlId { get; set; }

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
    public ModularPlateDiameter PlateDiameter { get {
      return plateDiameter ?? (plateDiameter = DataQuery.GetById<ModularPlateDiameter>(this.plateDiameterId));
    } }

    [ForeignKey]
    public int ShellMaterialId { get; set; }
    private MetalMatlCode shellMaterial;
    public MetalMatlCode ShellMaterial { get {
      return shellMaterial ?? (shellMaterial = DataQuery.GetById<MetalMatlCode>(this.ShellMaterialId));
    } }

    /// <summary>
    /// Resolves to a ModularShellLength row and caches it like the other lookups.
    /// </summary>
    [ForeignKey]
    public int shellLengthId { get; set; }
    private ModularShellLength shellLength;
    public ModularShellLength ShellLength { get {
      return shellLength ?? (shellLength = DataQuery.GetById<ModularShellLength>(this.shellLengthId));
    } }

    /// <summary>
    /// isConcentric and isRemovableCore are stored as ints and not as bools.
    /// </summary>
    [ForeignKey]
    public int isConcentric { get; set; }

    [ForeignKey]
    public int isRemovableCore { get; set; }
  }
  
}
