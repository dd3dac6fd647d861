namespace HxData.Model
{
  public class ModularBaffleShroud : ModularCombPart
  {
    /// <summary>
    /// Only the key is declared here; any other member comes from ModularCombPart.
    /// </summary>
    [Column(isPrimaryKey = true)]
    public int modularBaffleShroudId { get; set; }
  }
}
