/*
 * Links a model to a gasket material code, carrying cost rows typed as ModelGasketCost, an active
 * flag and a production location mask. The model and material code are fetched on first read and
 * cached.
 */
namespace HxData.Model
{
   [Table(Name = "Part")]
   public class ModelGasket : Cost<ModelGasketCost>    , IProductionLocation
   {
      private Model model;
      private GasketMatlCode matlCode;

      #region DataFields
      private int modelGasketIdValue;
      [Column(isPrimaryKey = true)] public int modelGasketId
      {
         get { return modelGasketIdValue; }
         set { modelGasketIdValue = value; }
      }

      private int modelIdValue;
      [Column]
      public int modelId
      {
         get { return modelIdValue; }
         set { modelIdValue = value; }
      }

      private int matlCodeIdValue;
      [Column]
      public int matlCodeId
      {
         get { return matlCodeIdValue; }
         set { matlCodeIdValue = value; }
      }

      /// <summary>
      /// Internal, so it is not visible to code outside the assembly.
      /// </summary>
      int isActiveValue;
      [Column]
      internal int isActive
      {
         get { return isActiveValue; }
         set { isActiveValue = value; }
      }

      private int productionLocationBitMaskValue;
      [Column]
      public int productionLocationBitMask
      {
         get { return productionLocationBitMaskValue; }
         set { productionLocationBitMaskValue = value; }
      }

      #endregion DataFields

      #region DataObjects

      /// <summary>
      /// Each lookup is cached only once it returns non-null. After that, changes to modelId or
      /// matlCodeId are not picked up.
      /// </summary>
      public Model Model => model ?? (model = DataQuery.GetById<Model>(modelId));
      public GasketMatlCode MatlCode => matlCode ?? (matlCode = DataQuery.GetById<GasketMatlCode>(matlCodeId));

      #endregion DataObjects
   }
}
