/*
 * Describes the L-frame used on a model: its metal material, thickness, weight, active flag and
 * location mask, with cost rows of type ModelLFrameCost. The raw columns are exposed for
 * DataContract and XML serialization. The cached related objects and the unit-wrapped properties
 * carry no serialization attributes.
 */
namespace HxData.Model
{
   using Measurements;
   using System.Runtime.Serialization;
   using System.Xml.Serialization;

   [Table(Name = "Part")]
   [DataContract]
   public class ModelLFrame : Cost<ModelLFrameCost>   , IProductionLocation
   {
      /// <summary>
      /// The caches have no DataMember attribute, so DataContractSerializer output leaves them out.
      /// After deserialization they load again on first read.
      /// </summary>
      private Model model;
      private MetalMatlCode metalMatlCode;

      #region ModelLFrame Data Fields
      private int modelLFrameIdValue;
      /// <summary>
      /// Each data field carries three attributes: DataMember for DataContract serialization,
      /// XmlAttribute for XmlSerializer, and Column for the table mapping.
      /// </summary>
      [DataMember]
      [XmlAttribute]
      [Column(isPrimaryKey = true)] public int modelLFrameId { get { return modelLFrameIdValue; } set { modelLFrameIdValue = value; } }

      private int modelIdValue;
      [DataMember]
      [XmlAttribute]
      [ColumnAttribute()]
      public int modelId { get { return modelIdValue; } set { modelIdValue = value; } }

      private int matlCodeIdValue;
      [DataMember]
      [XmlAttribute]
      [ColumnAttribute()]
      public int matlCodeId { get { return matlCodeIdValue; } set { matlCodeIdValue = value; } }

      private double thicknessValue;
      [DataMember]
      [XmlAttribute]
      [ColumnAttribute()]
      public double thickness { get { return thicknessValue; } set { thicknessValue = value; } }

      private double weightValue;
      [DataMember]
      [XmlAttribute]
      [ColumnAttribute()]
      public double weight { get { return weightValue; } set { weightValue = value; } }

      /// <summary>
      /// Internal, so XmlSerializer, which handles only public members, ignores it.
      /// DataContractSerializer still includes it because of DataMember.
      /// </summary>
      int isActiveValue;
      [DataMember]
      [XmlAttribute]
      [ColumnAttribute()]
      internal int isActive
      {
         get { return isActiveValue; }
         set { isActiveValue = value; }
      }

      private int productionLocationBitMaskValue;
      [DataMember] [XmlAttribute]
      [Column()]
      public int productionLocationBitMask
      {
         get { return productionLocationBitMaskValue; }
         set { productionLocationBitMaskValue = value; }
      }

      #endregion ModelLFrame Data Fields

      #region ModelLFrame Data Objects
      public Model Model => model ?? (model = DataQuery.GetById<Model>(modelId));
      /// <summary>
      /// Loaded through matlCodeId and cached once non-null.
      /// </summary>
      public MetalMatlCode MetalMatlCode => metalMatlCode ?? (metalMatlCode = DataQuery.GetById<MetalMatlCode>(matlCodeId));
      /// <summary>
      /// Both values are rebuilt on each read in the database unit, so the stored doubles are
      /// assumed to be in that unit already.
      /// </summary>
      public Length Thickness => new Length(Measurement<LengthType, Length>.GetDatabaseUOM(), thickness);
      public Mass Weight => new Mass(Measurement<MassType, Mass>.GetDatabaseUOM(), weight);

      #endregion ModelLFrame Data Objects
   }
}
