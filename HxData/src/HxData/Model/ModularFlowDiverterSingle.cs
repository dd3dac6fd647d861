/*
 * Declares two flow diverter records that hold only scalar columns: part numbers, description,
 * thickness, eccentricity and annular spacing. They make no DataQuery lookups.
 */
namespace HxData.Model {
  [DbTable(Category = "Part")]
  public class ModularFlowDiverterSingle:DbObject {
    public int ModularFlowDiverterSingleId { get; set; }
    [ForeignKey]
    public string assemblyPartNo { get; set; }
    [ForeignKey]
    public string partNo { get; set; }
    [ForeignKey]
    public string description { get; set; }
    [ForeignKey]
    public double thicknessMM { get; set; }
    [ForeignKey]
    public double eccentricityMM { get; set; }
    [ForeignKey]
    public double annularSpacingMM { get; set; }
  }
  

  [DbTable(Category = "Part")]
  public class ModularFlowDiverterSymetrical :DbObject{
    [Column(isPrimaryKey = true)] public int FlowDiverterSymetricalId { get; set; }
    [ForeignKey]
    public string assemblyPartNo { get; set; }
    [ForeignKey]
    public string partNo { get; set; }
    [ForeignKey]
    public string description { get; set; }
    [ForeignKey]
    public double thicknessMM { get; set; }
    [ForeignKey]
    public double eccentricityMM { get; set; }
    [ForeignKey]
    public double annularSpacingMM { get; set; }
  }
  
}
