/*
 * A described group of plate counts. Its detail rows are loaded by matching their
 * plateCountGroupId to this group's key and are cached on first read.
 */
using System.Collections.Generic;
using System.Linq;

namespace HxData.Model
{
  [Table(Name = "Part")]
  public class PlateCountGroup : DbObject
  {
    private List<PlateCountGroupDetail> detail;

    private int _plateCountGroupId { get; set; }

    private string _description { get; set; }

    [Column(isPrimaryKey = true)] public int plateCountGroupId
    {
      get => this._plateCountGroupId;
      set => this._plateCountGroupId = value;
    }

    [Column]
    public string description
    {
      get => this._description;
      set => this._description = value;
    }

    /// <summary>
    /// The column name string passed to GetWhereIn must match the detail's property name. The list
    /// is built once per instance, so detail rows added later are not seen.
    /// </summary>
    public ICollection<PlateCountGroupDetail> PlateCountGroupDetail => (ICollection<PlateCountGroupDetail>) this.detail ?? (ICollection<PlateCountGroupDetail>) (this.detail = DataQuery.GetWhereIn<PlateCountGroupDetail>("plateCountGroupId", this.plateCountGroupId).ToList<PlateCountGroupDetail>());
  }
}
