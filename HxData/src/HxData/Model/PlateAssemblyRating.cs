/*
 * Maps one rating row that ties a model, a plate material, a plate thickness and a gasket material
 * to a data point, with engineering-standard and production-location bit masks. The integer id
 * properties hold the stored foreign keys. Each navigation property turns its id into the related
 * object on first read through DataQuery.GetById and keeps it in a private field. Nothing clears
 * those fields, so changing an id after its navigation property has been read leaves the old
 * object in place.
 */
using HxData;

namespace HxData.Model
{
  [Table(Name = "Part")]
  public class PlateAssemblyRating : DbObject, IEngineeringStandard, IProductionLocation
  {
    /// <summary>
    /// Cache fields for the navigation properties below. Null means not yet loaded, or that the
    /// lookup returned null, in which case the next read queries again.
    /// </summary>
    private Model model;
    private MetalMatlCode plateMatlCode;
    private PlateThickness plateThickness;
    private GasketMatlCode gasketMatlCode;
    private DataPoint dataPoint;
    private int _plateAssemblyRatingId;
    private int _modelId;
    private int _plateMatlCodeId;
    private int _plateThicknessId;
    private int _gasketMatlCodeId;
    private int _dataPointId;
    private int _engineeringStandardBitMask;
    private int _productionLocationBitMask;

    [Column(isPrimaryKey = true)] public int plateAssemblyRatingId
    {
      get => this._plateAssemblyRatingId;
      set => this._plateAssemblyRatingId = value;
    }

    [Column]
    public int modelId
    {
      get => this._modelId;
      set => this._modelId = value;
    }

    [Column]
    public int plateMatlCodeId
    {
      get => this._plateMatlCodeId;
      set => this._plateMatlCodeId = value;
    }

    [Column]
    public int plateThicknessId
    {
      get => this._plateThicknessId;
      set => this._plateThicknessId = value;
    }

    [Column]
    public int gasketMatlCodeId
    {
      get => this._gasketMatlCodeId;
      set => this._gasketMatlCodeId = value;
    }

    [Column]
    public int dataPointId
    {
      get => this._dataPointId;
      set => this._dataPointId = value;
    }

    [Column]
    public int engineeringStandardBitMask
    {
      get => this._engineeringStandardBitMask;
      set => this._engineeringStandardBitMask = value;
    }

    [Column]
    public int productionLocationBitMask
    {
      get => this._productionLocationBitMask;
      set => this._productionLocationBitMask = value;
    }

    public Model Model => this.model ?? (this.model = DataQuery.GetById<Model>(this.modelId));

    public MetalMatlCode PlateMatlCode => this.plateMatlCode ?? (this.plateMatlCode = DataQuery.GetById<MetalMatlCode>(this.plateMatlCodeId));

    public PlateThickness PlateThickness => this.plateThickness ?? (this.plateThickness = DataQuery.GetById<PlateThickness>(this.plateThicknessId));

    public GasketMatlCode GasketMatlCode => this.gasketMatlCode ?? (this.gasketMatlCode = DataQuery.GetById<GasketMatlCode>(this.gasketMatlCodeId));

    public DataPoint DataPoint => this.dataPoint ?? (this.dataPoint = DataQuery.GetById<DataPoint>(this.dataPointId));

    /// <summary>
    /// Casts the stored mask straight to EngineeringStandards with no range check, so any integer,
    /// including bit combinations the enum does not name, comes back as an enum value.
    /// </summary>
    public EngineeringStandards EngineeringStandard => (EngineeringStandards) this.engineeringStandardBitMask;

    /// <summary>
    /// Reading this can trigger up to four database lookups. String concatenation turns a null
    /// related object into an empty string, so missing parts leave only their separating spaces.
    /// </summary>
    public override string ToString() => this.Model + " " + this.PlateMatlCode + " " + this.PlateThickness + " " + this.GasketMatlCode;
  }
}
