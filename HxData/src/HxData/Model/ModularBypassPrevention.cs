namespace HxData.Model
{
  public class ModularBypassPrevention : ModularCombPart
  {
    [Column(isPrimaryKey = true)]
    public int modularBypassPreventionId { get; set; }
    /// <summary>
    /// These are raw ids with no lookup properties here, so callers must load the referenced rows
    /// themselves.
    /// </summary>
    [Column] public int plateDiameterId { get; set; }
    [Column] public int plateThicknessId { get; set; }
    [Column] public double corrugationAngle { get; set; }
    [Column] public int modularCombId { get; set; }
    [Column] public int modularRopeId { get; set; }
  }
}
