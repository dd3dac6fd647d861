/*
 * Links a plate thickness, a metal material, double-embossed and econocoil flags and a
 * production-location mask to a data point. The thickness and data point are fetched on first read
 * through DataQuery.GetById and kept in private fields. metalMatlCodeId and the two flags stay raw
 * integers with no wrapping property. Platecoil selects these rows by plateThicknessId.
 */
using Measurements;

namespace HxData.Model
{
  [Table(Name = "Part")]
  public class PlatecoilRating : DbObject, IProductionLocation
  {
    private PlateThickness plateThickness;
    private DataPoint dataPoint;
    private int _platecoilRatingId;
    private int _plateThicknessId;
    private int _metalMatlCodeId;
    private int _isDoubleEmbossed;
    private int _isEconocoil;
    private int _dataPointId;
    private int _productionLocationBitMask;

    [Column(isPrimaryKey = true)] public int platecoilRatingId
    {
      get => this._platecoilRatingId;
      set => this._platecoilRatingId = value;
    }

    [Column]
    public int plateThicknessId
    {
      get => this._plateThicknessId;
      set => this._plateThicknessId = value;
    }

    [Column]
    public int metalMatlCodeId
    {
      get => this._metalMatlCodeId;
      set => this._metalMatlCodeId = value;
    }

    [Column]
    public int isDoubleEmbossed
    {
      get => this._isDoubleEmbossed;
      set => this._isDoubleEmbossed = value;
    }

    [Column]
    public int isEconocoil
    {
      get => this._isEconocoil;
      set => this._isEconocoil = value;
    }

    [Column]
    public int dataPointId
    {
      get => this._dataPointId;
      set => this._dataPointId = value;
    }

    [Column]
    public int productionLocationBitMask
    {
      get => this._productionLocationBitMask;
      set => this._productionLocationBitMask = value;
    }

    /// <summary>
    /// Cached after the first lookup, so a later change to plateThicknessId is not picked up by
    /// this property.
    /// </summary>
    public PlateThickness PlatetThickness => this.plateThickness ?? (this.plateThickness = DataQuery.GetById<PlateThickness>(this.plateThicknessId));

    /// <summary>
    /// Works the same way for dataPointId: a null result is not cached, so a missing data point is
    /// queried again on every read.
    /// </summary>
    public DataPoint DataPoint => this.dataPoint ?? (this.dataPoint = DataQuery.GetById<DataPoint>(this.dataPointId));
  }
}
