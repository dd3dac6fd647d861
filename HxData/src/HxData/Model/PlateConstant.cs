/*
 * Holds one row of sizing constants for a model combination, valid from an effective date. It
 * stores plate length and width, allowable pressure, enlarged length, depth height, an area
 * coefficient, port-pressure values and two split/depth integer pairs. Each public property reads
 * and writes a private auto-property and carries Column for database mapping plus DataMember for
 * data-contract serialization. Most also carry XmlAttribute, so XmlSerializer writes them as
 * attributes. The related ModelComb is fetched lazily by modelCombId and is left out of both
 * serialized forms.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using HxData;

namespace HxData.Model
{
  [Table(Name = "SizingConstant")]
  [DataContract]
  public class PlateConstant : DbObject
  {
    /// <summary>
    /// NonSerialized keeps the cached ModelComb out of formatter-based serialization. The
    /// data-contract serializer skips it anyway, because it has no DataMember.
    /// </summary>
    [NonSerialized] private ModelComb modelComb;

    private int _plateConstantId { get; set; }

    private int _modelCombId { get; set; }

    private DateTime _effectiveDate { get; set; }

    private double _length { get; set; }

    private double _width { get; set; }

    private double _allowablePressure { get; set; }

    private double _enlargedLength { get; set; }

    private double _depthHeight { get; set; }

    private double _areaCoefficient { get; set; }

    private int _portPressure { get; set; }

    private double _portPressureConstant { get; set; }

    private double? _portPressureConstantAlt { get; set; }

    private int _split1 { get; set; }

    private int _depth1 { get; set; }

    private int _split2 { get; set; }

    private int _depth2 { get; set; }

    [XmlAttribute]
    [DataMember]
    [Column(isPrimaryKey = true)] public int plateConstantId
    {
      get => this._plateConstantId;
      set => this._plateConstantId = value;
    }

    [DataMember]
    [XmlAttribute]
    [Column]
    public int modelCombId
    {
      get => this._modelCombId;
      set => this._modelCombId = value;
    }

    [DataMember]
    [XmlAttribute]
    [Column]
    public DateTime effectiveDate
    {
      get => this._effectiveDate;
      set => this._effectiveDate = value;
    }

    [DataMember]
    [XmlAttribute]
    [Column]
    public double Length
    {
      get => this._length;
      set => this._length = value;
    }

    [DataMember]
    [XmlAttribute]
    [Column]
    public double Width
    {
      get => this._width;
      set => this._width = value;
    }

    [DataMember]
    [XmlAttribute]
    [Column]
    public double AllowablePressure
    {
      get => this._allowablePressure;
      set => this._allowablePressure = value;
    }

    [DataMember]
    [Column]
    [XmlAttribute]
    public double EnlargedLength
    {
      get => this._enlargedLength;
      set => this._enlargedLength = value;
    }

    [DataMember]
    [Column]
    [XmlAttribute]
    public double DepthHeight
    {
      get => this._depthHeight;
      set => this._depthHeight = value;
    }

    [DataMember]
    [XmlAttribute]
    [Column]
    public double AreaCoefficient
    {
      get => this._areaCoefficient;
      set => this._areaCoefficient = value;
    }

    [DataMember]
    [Column]
    [XmlAttribute]
    public int portPressure
    {
      get => this._portPressure;
      set => this._portPressure = value;
    }

    [DataMember]
    [XmlAttribute]
    [Column]
    public double portPressureConstant
    {
      get => this._portPressureConstant;
      set => this._portPressureConstant = value;
    }

    /// <summary>
    /// This is the only nullable column here and the only one without XmlAttribute. XmlSerializer
    /// does not allow XmlAttribute on a Nullable&lt;double&gt;, so it writes this value as a child
    /// element. A null value means the row has no alternate constant.
    /// </summary>
    [Column]
    [DataMember]
    public double? portPressureConstantAlt
    {
      get => this._portPressureConstantAlt;
      set => this._portPressureConstantAlt = value;
    }

    [Column]
    [DataMember]
    [XmlAttribute]
    public int split1
    {
      get => this._split1;
      set => this._split1 = value;
    }

    [DataMember]
    [XmlAttribute]
    [Column]
    public int depth1
    {
      get => this._depth1;
      set => this._depth1 = value;
    }

    [DataMember]
    [Column]
    [XmlAttribute]
    public int split2
    {
      get => this._split2;
      set => this._split2 = value;
    }

    [DataMember]
    [XmlAttribute]
    [Column]
    public int depth2
    {
      get => this._depth2;
      set => this._depth2 = value;
    }

    /// <summary>
    /// Being read-only, this is ignored by XmlSerializer, and having no DataMember keeps it out of
    /// data-contract output. The lookup runs on first read and is cached in modelComb, so a later
    /// change to modelCombId is not reflected.
    /// </summary>
    public ModelComb ModelComb => this.modelComb ?? (this.modelComb = DataQuery.GetById<ModelComb>(this.modelCombId));
  }
}
