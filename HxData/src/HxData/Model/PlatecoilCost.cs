/*
 * A pricing row for a platecoil, tied to it by platecoilId, with the rest of its cost detail in
 * the CostDetail base.
 */
using System.Collections.Generic;
using System.Linq;

namespace HxData.Model
{
  [Table(Name = "PartPricing")]
  public class PlatecoilCost : CostDetail
  {
    private List<PlatecoilCost> platecoilCost;
    private List<CostType> Costtype;

    private int _platecoilCostId { get; set; }

    private int _platecoilId { get; set; }

    [Column(isPrimaryKey = true)] public int platecoilCostId
    {
      get => this._platecoilCostId;
      set => this._platecoilCostId = value;
    }

    [Column]
    public int platecoilId
    {
      get => this._platecoilId;
      set => this._platecoilId = value;
    }

    /// <summary>
    /// Loads every PlatecoilCost row, not only those sharing this platecoilId, and caches the list
    /// per instance. costType does the same for all CostType rows.
    /// </summary>
    public ICollection<PlatecoilCost> Platecoilcost => (ICollection<PlatecoilCost>) this.platecoilCost ?? (ICollection<PlatecoilCost>) (this.platecoilCost = DataQuery.GetAll<PlatecoilCost>().ToList<PlatecoilCost>());

    public ICollection<CostType> costType => (ICollection<CostType>) this.Costtype ?? (ICollection<CostType>) (this.Costtype = DataQuery.GetAll<CostType>().ToList<CostType>());
  }
}
