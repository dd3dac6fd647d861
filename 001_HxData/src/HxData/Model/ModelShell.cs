namespace HxData.Model
{
   [Table(Name = "Part")]
   public class ModelShell : Cost<ModelShellCost>, IProductionLocation
   {
      [Column(isPrimaryKey = true)]
      public int modelShellId { get; set; }

      [Column]
      public int modelId { get; set; }

      [Column]
      public int productionLocationBitMask { get; set; }

      public Model Model { get { return model ?? (model = DataQuery.GetById<Model>(modelId)); } }

      private Model model;
   }

   [Table(Name = "PartPricing")]
   public class ModelShellCost : CostDetail
   {
      [Column(isPrimaryKey = true)]
      public int modelShellCostId { get; set; }

      [Column]
      public int modelShellId { get; set; }
   }
}
