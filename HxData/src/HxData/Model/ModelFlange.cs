/*
 * Links a model to a flange in a given location and resolves which base cost applies to that
 * pairing. A cost set on the link wins only when it is flagged as an override; otherwise the
 * flange's own cost is used.
 */
namespace HxData.Model
{
   using System;

   [Table(Name = "Part")]
   public class ModelFlange : Cost<ModelFlangeCost>   , IProductionLocation
   {
      /// <summary>
      /// Lazily filled caches. Unlike the caches in ModelControl they are not marked NonSerialized.
      /// </summary>
      private Model model;
      private Flange flange;

      #region DataFields
      private int modelFlangeIdValue;
      [Column(isPrimaryKey = true)] public int modelFlangeId
      {
         get { return modelFlangeIdValue; }
         set { modelFlangeIdValue = value; }
      }

      private int modelIdValue;
      [Column]
      public int modelId
      {
         get { return modelIdValue; }
         set { modelIdValue = value; }
      }

      private int flangeIdValue;
      [Column]
      public int flangeId
      {
         get { return flangeIdValue; }
         set { flangeIdValue = value; }
      }

      private int locationBitValue;
      [Column]
      public int locationBit
      {
         get { return locationBitValue; }
         set { locationBitValue = value; }
      }

      /// <summary>
      /// Internal, so callers outside the assembly cannot read or set it directly.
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

      public Model Model => model ?? (model = DataQuery.GetById<Model>(modelId));
      public Flange Flange => flange ?? (flange = DataQuery.GetById<Flange>(flangeId));

      /// <summary>
      /// Direct cast of the stored int, with no check that it names a defined FlangeLocation.
      /// </summary>
      public FlangeLocation FlangeLocation => (FlangeLocation)locationBit;
      #endregion DataObjects
      
      public override CostDetail GetEffectiveBaseCost(ProductionLocations prodLocation, DateTime? effDateTime = null)
      {
         // Looks up the cost attached to this link first. The as cast yields null when nothing is
         // found or the result is not a ModelFlangeCost.
         var lm = base.GetEffectiveBaseCost(prodLocation, effDateTime) as ModelFlangeCost;

         // The link's own cost is used only when it exists and has overrideBaseCost set to 1.
         if (lm != null && lm.OverrideBaseCost)
            return lm;

         // Otherwise falls back to the flange's cost for the same location and date. This loads
         // Flange if it is not cached yet.
         return Flange.GetEffectiveBaseCost(prodLocation, effDateTime);
      }

      public override string ToString()
      {
         // Loads both related records, so a single call may run two queries.
         return Model + " - " + Flange;
      }
   }
}
