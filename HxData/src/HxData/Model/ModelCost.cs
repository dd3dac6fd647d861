/*
 * Holds a production cost row in the PartPricing table, tied to one model through modelId, with
 * the cost values themselves inherited from CostDetail.
 */
namespace HxData.Model
{
   /// <summary>
   /// Provides a cost of the model to produce
   /// </summary>
   [Table(Name = "PartPricing")]
   public class ModelCost : CostDetail 
   {
      #region DataFields
      private int modelCostIdValue;
      [Column(isPrimaryKey = true)] public int modelCostId
      {
         get { return modelCostIdValue; }
         set { modelCostIdValue = value; }
      }

      /// <summary>
      /// Key of the model this cost belongs to.
      /// </summary>
      private int modelIdValue;
      [Column]
      public int modelId
      {
         get { return modelIdValue; }
         set { modelIdValue = value; }
      }


      #endregion DataFields
   }
}
