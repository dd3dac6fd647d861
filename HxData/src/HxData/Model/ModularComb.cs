namespace HxData.Model
{
  /// <summary>
  /// A modular part listed by model combination: its part number and description. Each kind of
  /// part has its own table and key.
  /// </summary>
  [DbTable(Category = "Part")]
  public abstract class ModularCombPart : DbObject
  {
    [Column]
    public int modelCombId { get; set; }

    [Column]
    public string partNo { get; set; }

    [Column]
    public string description { get; set; }
  }

  public class ModularComb : ModularCombPart
  {
    [Column(isPrimaryKey = true)]
    public int modularCombId { get; set; }
  }
}
