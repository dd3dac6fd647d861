/*
 * One plate count belonging to a PlateCountGroup, holding the group's key as a foreign key and
 * fetching the group itself on demand.
 */
namespace HxData.Model
{
  [Table(Name = "Part")]
  public class PlateCountGroupDetail : DbObject
  {
    private PlateCountGroup plateCountGroup;

    private int _plateCountGroupDetailId { get; set; }

    private int _plateCountGroupId { get; set; }

    private int _plateCount { get; set; }

    [Column(isPrimaryKey = true)] public int plateCountGroupDetailId
    {
      get => this._plateCountGroupDetailId;
      set => this._plateCountGroupDetailId = value;
    }

    [Column]
    public int plateCountGroupId
    {
      get => this._plateCountGroupId;
      set => this._plateCountGroupId = value;
    }

    [Column]
    public int plateCount
    {
      get => this._plateCount;
      set => this._plateCount = value;
    }

    /// <summary>
    /// Loaded by GetById on first read and cached. If no group matches, the field stays null and
    /// each read queries again.
    /// </summary>
    public PlateCountGroup PlateCountGroup => this.plateCountGroup ?? (this.plateCountGroup = DataQuery.GetById<PlateCountGroup>(this.plateCountGroupId));
  }
}
