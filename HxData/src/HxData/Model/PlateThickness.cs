/*
 * Describes one plate thickness option with a numeric thickness, display text and a millimetre
 * flag. It orders thickness options so that millimetre entries come first and each unit group runs
 * from thinnest to thickest. CompareTo and Compare share one rule, so sorting a list of these with
 * the default comparer gives that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Measurements;

namespace HxData.Model
{
  [Table(Name = "Part")]
  [DataContract]
  public class PlateThickness : DbObject, IComparer<PlateThickness>, IComparable
  {
    private List<PlateThickness> platecoilThicknessRatings;

    private int _plateThicknessId { get; set; }

    private double _thickness { get; set; }

    private string _description { get; set; }

    private int _isMM { get; set; }

    [XmlAttribute]
    [DataMember]
    [Column(isPrimaryKey = true)] public int plateThicknessId
    {
      get => this._plateThicknessId;
      set => this._plateThicknessId = value;
    }

    [Column]
    [DataMember]
    [XmlAttribute]
    public double thickness
    {
      get => this._thickness;
      set => this._thickness = value;
    }

    [DataMember]
    [Column]
    [XmlAttribute]
    public string description
    {
      get => this._description;
      set => this._description = value;
    }

    [DataMember]
    [Column]
    [XmlAttribute]
    public int isMM
    {
      get => this._isMM;
      set => this._isMM = value;
    }

    /// <summary>
    /// Only a stored 1 counts as millimetre; 0 or any other value reads as false.
    /// </summary>
    public bool IsMM => this.isMM == 1;

    public Length Thickness => new Length(LengthType.MilliMeter, this.thickness);

    public override string ToString() => this.description;

    public ICollection<PlateThickness> PlatecoilThicknessRatings => (ICollection<PlateThickness>) this.platecoilThicknessRatings ?? (ICollection<PlateThickness>) (this.platecoilThicknessRatings = DataQuery.GetAll<PlateThickness>().ToList<PlateThickness>());

    /// <summary>
    /// Passing null or an object of another type gives a null y, and reading y.IsMM then throws a
    /// NullReferenceException.
    /// </summary>
    int System.IComparable.CompareTo(object obj) => ((IComparer<PlateThickness>) this).Compare(this, obj as PlateThickness);

    int IComparer<PlateThickness>.Compare(PlateThickness x, PlateThickness y)
    {
      // For example, x in mm at 2.0 against y in mm at 1.5 gives 1 from the thickness comparison.
      // With x in mm and y not in mm, the result is -1 whatever the thicknesses.
      switch (x.IsMM == y.IsMM)
      {
        case true:
          return x.thickness.CompareTo(y.thickness);
        default:
          return x.IsMM ? -1 : 1;
      }
    }
  }
}
