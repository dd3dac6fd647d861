/*
 * Declares a lower flow diverter record that holds only scalar columns, such as part numbers and
 * millimetre dimensions, with no lazy lookups.
 */
namespace HxData.Model {
  [DbTable(Category = "Part")]
  public class ModularFlowDiverterlower:DbObject {
    public int ModularFlowDiverterLowerId { get; set; }
    [ForeignKey]
    public string assemblyPartNo { get; set; }
    [ForeignKey]
    public string partNo { get; set; }
    [ForeignKey]
    public string description { get; set; }
    [ForeignKey]
    public double thicknessMM { get; set; }
    [ForeignKey]
    public double eccenticityMM { get; set; }
    [ForeignKey]
    public double clampingPlateAngle { get; set; }
    [ForeignKey]
    public double annularSpacingMM { get; set; }
  }
  
}
