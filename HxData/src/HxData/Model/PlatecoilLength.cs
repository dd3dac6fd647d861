/*
 * One available platecoil length in inches, flagged for econocoil use and tagged with a
 * production-location bit mask. PlatecoilLengths loads every length row once per instance and
 * caches it. IsEconocoil turns the stored integer into a bool.
 */
using System.Collections.Generic;
using System.Linq;
using Measurements;

namespace HxData.Model
{
  [Table(Name = "Part")]
  public class PlatecoilLength : DbObject, IProductionLocation
  {
    private List<PlatecoilLength> platecoilLengths;
    private bool isTypeEconocoil;
    private int _platecoilLengthId;
    private double _length;
    private int _isEconocoil;
    private int _productionLocationBitMask;

    [Column(isPrimaryKey = true)] public int platecoilLengthId
    {
      get => this._platecoilLengthId;
      set => this._platecoilLengthId = value;
    }

    [Column]
    public double length
    {
      get => this._length;
      set => this._length = value;
    }

    [Column]
    public int isEconocoil
    {
      get => this._isEconocoil;
      set => this._isEconocoil = value;
    }

    [Column]
    public int productionLocationBitMask
    {
      get => this._productionLocationBitMask;
      set => this._productionLocationBitMask = value;
    }

    /// <summary>
    /// The list includes this row itself and is not refreshed after the first read.
    /// </summary>
    public ICollection<PlatecoilLength> PlatecoilLengths => (ICollection<PlatecoilLength>) this.platecoilLengths ?? (ICollection<PlatecoilLength>) (this.platecoilLengths = DataQuery.GetAll<PlatecoilLength>().ToList<PlatecoilLength>());

    public Length Platecoillength => new Length(LengthType.Inch, this.length);

    public bool IsEconocoil
    {
      get
      {
        // Only 1 gives true; 0, 2 or negative values give false. The result is also written to
        // isTypeEconocoil.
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
