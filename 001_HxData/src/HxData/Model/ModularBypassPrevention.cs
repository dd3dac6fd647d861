namespace HxData.Model
{
  public class ModularBypassPrevention : ModularCombPart
  {
    [Column(isPrimaryKey = true)]
    public int modularBypassPreventionId { get; set; }
  }
}
