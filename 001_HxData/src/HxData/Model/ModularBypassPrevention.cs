namespace HxData.Model
{
  [DbTable(Category = "Part")]
  public class ModularBypassPrevention : DbObject
  {
    [Column(isPrimaryKey = true)]
    public int modularBypassPreventionId { get; set; }

    [Column]
    public int modelCombId { get; set; }

    [Column]
    public string partNo { get; set; }

    [Column]
    public string description { get; set; }
  }
}
