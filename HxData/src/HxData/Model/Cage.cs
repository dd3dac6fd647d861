namespace HxData.Model
{
   [Table(Name = "Part")]
   public class Cage : Cost<CageCost>, IProductionLocation
   {
      [Column(isPrimaryKey = true)]
      public int cageId { get; set; }

      [Column]
      public int modelId { get; set; }

      /// <summary>A cage fits one shell material, plate material and plate thickness of its model.</summary>
      [Column]
      public int shellMatlCodeId { get; set; }

      [Column]
      public int plateMatlCodeId { get; set; }

      [Column]
      public int plateThicknessId { get; set; }

      [Column]
      public int productionLocationBitMask { get; set; }

      /// <summary>
      /// The model is loaded on first access and cached. Changing modelId afterwards does not
      /// reload it, and a null lookup result is queried again on the next access.
      /// </summary>
      public Model Model { get { return model ?? (model = DataQuery.GetById<Model>(modelId)); } }

      private Model model;
   }

   [Table(Name = "PartPricing")]
   public class CageCost : CostDetail
   {
      [Column(isPrimaryKey = true)]
      public int cageCostId { get; set; }

      [Column]
      public int cageId { get; set; }
   }
}
