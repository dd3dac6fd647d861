/*
 * Maps a gasket cost row of the PartPricing table, adding its own key and a ModelGasket id to the
 * inherited CostDetail fields; ModelGasket derives from Cost of this type.
 */
namespace HxData.Model
{
   [Table(Name = "PartPricing")]
   public class ModelGasketCost : CostDetail
   {
      #region DataFields
      private int modelGasketCostIdValue;
      /// <summary>
      /// The row's own primary key, kept apart from the ModelGasket id it points to.
      /// </summary>
      [Column(isPrimaryKey = true)] public int modelGasketCostId
      {
         get { return modelGasketCostIdValue; }
         set { modelGasketCostIdValue = value; }
      }

      /// <summary>
      /// Links this PartPricing row to a ModelGasket through its id.
      /// </summary>
      private int modelGasketIdValue;
      [Column]
      public int modelGasketId
      {
         get { return modelGasketIdValue; }
         set { modelGasketIdValue = value; }
      }

      #endregion DataFields
   }
}
