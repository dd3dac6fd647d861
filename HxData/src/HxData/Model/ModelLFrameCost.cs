/*
 * Maps an L-frame cost row of the PartPricing table, adding its own key and a ModelLFrame id to
 * the inherited CostDetail fields; ModelLFrame derives from Cost of this type.
 */
namespace HxData.Model
{
   [Table(Name = "PartPricing")]
   public class ModelLFrameCost  :CostDetail
   {
      #region DataFields
      private int modelLFrameCostIdValue;
      /// <summary>
      /// The row's own primary key, kept apart from the ModelLFrame id it points to.
      /// </summary>
      [Column(isPrimaryKey = true)] public int modelLFrameCostId
      {
         get { return modelLFrameCostIdValue; }
         set { modelLFrameCostIdValue = value; }
      }

      /// <summary>
      /// Links this PartPricing row to a ModelLFrame through its id.
      /// </summary>
      private int modelLFrameIdValue;
      [Column()]
      public int modelLFrameId
      {
         get { return modelLFrameIdValue; }
         set { modelLFrameIdValue = value; }
      }

      #endregion DataFields
   }
}
