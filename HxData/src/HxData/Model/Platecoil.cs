/*
 * Describes a platecoil part: inch width and length, a plate thickness, a metal material, an
 * econocoil flag, a weight and a production-location bit mask, with costs handled by the
 * Cost<PlatecoilCost> base. Raw columns are wrapped in Length and Mass values for callers. Related
 * rows are fetched lazily through DataQuery and cached per instance. Ratings are matched on
 * plateThicknessId alone, while the thickness-rating and platecoil lists load whole tables.
 */
using System.Collections.Generic;
using System.Linq;
using Measurements;

namespace HxData.Model
{
  [Table(Name = "Part")]
  public class Platecoil : Cost<PlatecoilCost>, IProductionLocation
  {
    private MetalMatlCode metalMatlCode;
    private List<PlatecoilRating> platecoilRatings;
    private List<PlatecoilRating> platecoilThicknessRatings;
    private List<Platecoil> platecoils;
    private bool isTypeEconocoil;
    private int _platecoilId;
    private double _widthInch;
    private double _lengthInch;
    private int _plateThicknessId;
    private int _metalMatlCodeId;
    private int _isEconocoil;
    private double _weight;
    private int _productionLocationBitMask;

    [Column(isPrimaryKey = true)] public int platecoilId
    {
      get => this._platecoilId;
      set => this._platecoilId = value;
    }

    [Column]
    public double widthInch
    {
      get => this._widthInch;
      set => this._widthInch = value;
    }

    [Column]
    public double lengthInch
    {
      get => this._lengthInch;
      set => this._lengthInch = value;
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
    public int isEconocoil
    {
      get => this._isEconocoil;
      set => this._isEconocoil = value;
    }

    [Column]
    public double weight
    {
      get => this._weight;
      set => this._weight = value;
    }

    [Column]
    public int productionLocationBitMask
    {
      get => this._productionLocationBitMask;
      set => this._productionLocationBitMask = value;
    }

    public MetalMatlCode MetalMatlCode => this.metalMatlCode ?? (this.metalMatlCode = DataQuery.GetById<MetalMatlCode>(this.metalMatlCodeId));

    /// <summary>
    /// Matches rating rows on plateThicknessId only; metalMatlCodeId takes no part in this lookup.
    /// </summary>
    public ICollection<PlatecoilRating> PlatecoilRatings => (ICollection<PlatecoilRating>) this.platecoilRatings ?? (ICollection<PlatecoilRating>) (this.platecoilRatings = DataQuery.GetWhereIn<PlatecoilRating>("plateThicknessId", this.plateThicknessId).ToList<PlatecoilRating>());

    /// <summary>
    /// After the first read, each instance holds its own full copy of every PlatecoilRating row.
    /// </summary>
    public ICollection<PlatecoilRating> PlatecoilThicknessRatings => (ICollection<PlatecoilRating>) this.platecoilThicknessRatings ?? (ICollection<PlatecoilRating>) (this.platecoilThicknessRatings = DataQuery.GetAll<PlatecoilRating>().ToList<PlatecoilRating>());

    public ICollection<Platecoil> Platecoils => (ICollection<Platecoil>) this.platecoils ?? (ICollection<Platecoil>) (this.platecoils = DataQuery.GetAll<Platecoil>().ToList<Platecoil>());

    public Length PlatecoilWidth => new Length(LengthType.Inch, this.widthInch);

    public Length PlatecoilLength => new Length(LengthType.Inch, this.lengthInch);

    /// <summary>
    /// The stored number is read in whatever unit Mass.GetDatabaseUOM reports, so the column and
    /// that unit must agree.
    /// </summary>
    public Mass PlatecoilWeight => new Mass(Mass.GetDatabaseUOM(), this.weight);

    public bool IsEconocoil
    {
      get
      {
        // A stored 1 reads as true and any other value, such as 0 or 2, reads as false. Each read
        // also overwrites isTypeEconocoil with the result.
        switch (this.isEconocoil)
        {
          case 1:
            this.isTypeEconocoil = true;
            break;
          default:
            this.isTypeEconocoil = false;
            break;
        }
        return this.isTypeEconocoil;
      }
    }
  }
}
