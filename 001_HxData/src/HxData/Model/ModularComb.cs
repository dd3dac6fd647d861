namespace HxData.Model
{
  [DbTable(Category = "Part")]
  public class ModularComb : DbObject
  {
    [Column(isPrimaryKey = true)]
    public int modularCombId { get; set; }

    [Column]
    public int modelCombId { get; set; }

    [Column]
    public string partNo { get; set; }

    [Column]
    public string description { get; set; }
  }
}
