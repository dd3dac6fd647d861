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
      public int matlCodeId { get; set; }

      [Column]
      public int isEccentric { get; set; }

      [Column]
      public int productionLocationBitMask { get; set; }

      /// <summary>
      /// Both lookups are cached on first access and are not reset when the id columns change.
      /// </summary>
      public Model Model { get { return model ?? (model = DataQuery.GetById<Model>(modelId)); } }

      public MetalMatlCode MatlCode { get { return matlCode ?? (matlCode = DataQuery.GetById<MetalMatlCode>(matlCodeId)); } }

      /// <summary>
      /// Only a stored 1 counts as eccentric; 0, 2 or any other value reads false.
      /// </summary>
      public bool IsEccentric { get { return isEccentric == 1; } }

      private Model model;
      private MetalMatlCode matlCode;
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
