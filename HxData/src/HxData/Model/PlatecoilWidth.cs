/*
 * One available platecoil width in inches, flagged for econocoil use and tagged with a
 * production-location bit mask. PlatecoilWidths loads every width row once per instance and keeps
 * it. Platecoilwidth wraps the raw width as an inch Length, and IsEconocoil turns the stored
 * integer into a bool.
 */
using System.Collections.Generic;
using System.Linq;
using Measurements;

namespace HxData.Model
{
  [Table(Name = "Part")]
  public class PlatecoilWidth : DbObject, IProductionLocation
  {
    private List<PlatecoilWidth> platecoilWidths;
    private bool isTypeEconocoil;
    private int _platecoilWidthId;
    private double _width;
    private int _isEconocoil;
    private int _productionLocationBitMask;

    [Column(isPrimaryKey = true)] public int platecoilWidthId
    {
      get => this._platecoilWidthId;
      set => this._platecoilWidthId = value;
    }

    [Column]
    public double width
    {
      get => this._width;
      set => this._width = value;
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

    public ICollection<PlatecoilWidth> PlatecoilWidths => (ICollection<PlatecoilWidth>) this.platecoilWidths ?? (ICollection<PlatecoilWidth>) (this.platecoilWidths = DataQuery.GetAll<PlatecoilWidth>().ToList<PlatecoilWidth>());

    public Length Platecoilwidth => new Length(LengthType.Inch, this.width);

    public bool IsEconocoil
    {
      get
      {
        // Only a stored 1 reads as true; every other value reads as false. Each read rewrites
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
