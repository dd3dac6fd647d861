using Measurements;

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

      /// <summary>
      /// The model is cached on first access, and the cache is not reset when modelId changes.
      /// </summary>
      public Model Model { get { return model ?? (model = DataQuery.GetById<Model>(modelId)); } }

      public MetalMatlCode MetalMatlCode { get { return metalMatlCode ?? (metalMatlCode = DataQuery.GetById<MetalMatlCode>(matlCodeId)); } }

      /// <summary>The plate material under the name the calculators compare it by.</summary>
      public MetalMatlCode PlateMatlCode { get { return MetalMatlCode; } }

      public PlateThickness PlateThickness { get { return plateThickness ?? (plateThickness = DataQuery.GetById<PlateThickness>(plateThicknessId)); } }

      /// <summary>The weight of one plate: the model's plate area times this plate's thickness and material density.</summary>
      public Mass GetWeight(ModelControl modelControl)
      {
         // plateLength and plateWidth are multiplied raw with a thickness in meters, so they must
         // already be in meters for the result to be cubic meters. Example: 0.5 × 0.2 × 0.0006 =
         // 0.00006 m³, and times 8000 kg/m³ that gives 0.48 kg.
         double volume = modelControl.plateLength * modelControl.plateWidth * PlateThickness.Thickness.Convert(LengthType.Meter);
         return new Mass(MassType.KiloGrams, volume * MetalMatlCode.Density.Convert(DensityType.KG_MT3));
      }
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
