namespace HxData.Model
{
   [Table(Name = "Part")]
   public class ModelPlate : Cost<ModelPlateCost>, IProductionLocation
   {
      [Column(isPrimaryKey = true)]
      public int modelPlateId { get; set; }

      [Column]
      public int modelId { get; set; }

      [Column]
      public int matlCodeId { get; set; }

      [Column]
      public int plateThicknessId { get; set; }

      [Column]
      public int productionLocationBitMask { get; set; }

      private Model model;
      private MetalMatlCode metalMatlCode;
      private PlateThickness plateThickness;

      public Model Model { get { return model ?? (model = DataQuery.GetById<Model>(modelId)); } }

      public MetalMatlCode MetalMatlCode { get { return metalMatlCode ?? (metalMatlCode = DataQuery.GetById<MetalMatlCode>(matlCodeId)); } }

      /// <summary>The plate material under the name the calculators compare it by.</summary>
      public MetalMatlCode PlateMatlCode { get { return MetalMatlCode; } }

      public PlateThickness PlateThickness { get { return plateThickness ?? (plateThickness = DataQuery.GetById<PlateThickness>(plateThicknessId)); } }
   }

   [Table(Name = "PartPricing")]
   public class ModelPlateCost : CostDetail
   {
      [Column(isPrimaryKey = true)]
      public int modelPlateCostId { get; set; }

      [Column]
      public int modelPlateId { get; set; }
   }
}
