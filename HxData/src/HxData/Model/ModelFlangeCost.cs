/*
 * Holds a cost row in PartPricing for one model–flange link. ModelFlange uses it in place of the
 * flange's own cost only when the override flag is set.
 */
namespace HxData.Model
{
   [Table(Name = "PartPricing")]
   public class ModelFlangeCost : CostDetail
   {
      public ModelFlangeCost()
      {
         // New rows default to not overriding, so the flange's base cost applies unless the flag
         // is set explicitly.
         overrideBaseCost = 0;
      }

      #region DataFields
      private int modelFlangeCostIdValue;
      [Column(isPrimaryKey = true)] public int modelFlangeCostId
      {
         get { return modelFlangeCostIdValue; }
         set { modelFlangeCostIdValue = value; }
      }

      private int modelFlangeIdValue;
      [Column]
      public int modelFlangeId
      {
         get { return modelFlangeIdValue; }
         set { modelFlangeIdValue = value; }
      }

      private int overrideBaseCostValue;
      [Column()]
      public int overrideBaseCost
      {
         get { return overrideBaseCostValue; }
         set { overrideBaseCostValue = value; }
      }
      #endregion DataFields

      /// <summary>
      /// Only the value 1 counts as an override. Any other stored int falls through to the flange
      /// cost.
      /// </summary>
      public bool OverrideBaseCost => overrideBaseCost == 1;

   }
}
