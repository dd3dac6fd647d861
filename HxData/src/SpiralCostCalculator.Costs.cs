/*
 * Computes cost and labor figures for a spiral heat exchanger as independent static helpers:
 * material, stud and flange prices, labor hours for coiling, welding, wrapping and assembly, and
 * one-off surcharges for cranes, pivot arms, coatings and the shell. Price methods read
 * location-dependent rates through GetEffectiveCost on the plate or model and scale them by
 * material or size factors. Labor methods are closed-form formulas of diameter, coil width, coil
 * count, thickness and weld layout. No state is shared, so call order does not matter. Several
 * results are multiplied up when the plate material's default label is "Steel (12.1)".
 */
using System;
using System.Linq;
using System.Text;
using HxData.Model;

public partial class SpiralCostCalculator
{
    #region Spiral Material cost
    /// <summary>
    /// Material price is given as money per kg
    /// </summary>
    /// <param name="material"></param>
    /// <returns></returns>
    public static Pricing2 SpiralMaterialPrice(MetalMatlCode material, ProductionLocation location, ModelPlate plate)
    {
        // Both rates are fetched for the given location up front, even for materials that only use
        // the base rate.
        Pricing2 baseCost = (Pricing2)plate.GetEffectiveCost(location, CostTypes.SpiralMaterialBaseCost);

        Pricing2 surchargeCost = (Pricing2)plate.GetEffectiveCost(location, CostTypes.SpiralMaterialSurchargeCost);

        // Material codes matched by no case below return this default-constructed value unless the
        // label check further down replaces it.
        Pricing2 materialCost = new Pricing2();

        switch (material.Code)
        {
            case MetalMatlCodes.Carbon_Steel:
            case MetalMatlCodes.P265GH:
            case MetalMatlCodes.SA_516_70:
            case MetalMatlCodes.Hast_C_276:
                materialCost = baseCost;
                break;
            case MetalMatlCodes.m254_SMO:
                // Example: base 3 and surcharge 1 give (3 + 1) * 1.1 = 4.4 per kg.
                materialCost = (baseCost + surchargeCost) * 1.1;
                break;
            case MetalMatlCodes.m304L_SS:
            case MetalMatlCodes.m304_SS:
            case MetalMatlCodes.m321Ti:
            case MetalMatlCodes.m316_SS:
            case MetalMatlCodes.m316L_SS:
            case MetalMatlCodes.m316Ti:
                // The 304, 321 and 316 family gets an 8% markup on the sum, so base 3 and
                // surcharge 1 give 4.32.
                materialCost = (baseCost + surchargeCost) * 1.08;
                break;
        }

        // This label check runs after the switch and overrides whatever the code-based case chose,
        // dropping the surcharge.
        if (material.defaultLabel == "Steel (12.1)")
            materialCost = baseCost;

        return materialCost;
    }

    /// <summary>
    /// calculate the ratio between plate and stud
    /// </summary>
    /// <param name="material"></param>
    /// <returns></returns>
    public static double StudPriceFactor(MetalMatlCode material)
    {
        switch (material.Code)
        {
            case MetalMatlCodes.m304L_SS:
            case MetalMatlCodes.m304_SS:
            case MetalMatlCodes.m316_SS:
            case MetalMatlCodes.m321Ti:
            case MetalMatlCodes.m316L_SS:
                return 2.0;
            case MetalMatlCodes.m316Ti:
                return 1.5;
            case MetalMatlCodes.Carbon_Steel:
            case MetalMatlCodes.SA_516_70:
                return 6.0;
            case MetalMatlCodes.P265GH:
                return 6.0;
            // Codes not listed, such as Hast_C_276 and m254_SMO, fall back to 2.5.
            default:
                return 2.5;
        }
    }

    /// <param name="material"></param>
    /// <returns></returns>
    public static double FlangePriceFactor(MetalMatlCode material)
    {
        switch (material.Code)
        {
            case MetalMatlCodes.m304L_SS:
            case MetalMatlCodes.m304_SS:
            case MetalMatlCodes.m316_SS:
            case MetalMatlCodes.m321Ti:
            case MetalMatlCodes.m316L_SS:
                return 1.5;
            case MetalMatlCodes.m316Ti:
                return 1.4;
            // Every material not in the stainless group above gets 2.0.
            default:
                return 2.0;
        }
    }

    /// <param name="ratingCode"></param>
    /// <returns></returns>
    public static double FlangePriceFactor(RatingCode ratingCode)
    {
        switch (ratingCode.Code)
        {
            case RatingCodes.DIN2501_PN10: return 1.0;
            case RatingCodes.DIN2501_PN16: return 1.0;
            case RatingCodes.DIN2501_PN25: return 1.5;
            case RatingCodes.DIN2501_PN40: return 2.0;
            case RatingCodes.DIN2501_PN64: return 4.0;
            case RatingCodes.DIN2501_PN100: return 6.0;
            // Ratings outside the listed DIN2501 pressure classes give a factor of 0, which
            // cancels the flange price wherever this factor is multiplied in.
            default: return 0;
        }
    }

    /// <summary>
    /// get all cost related to stud
    /// </summary>
    /// <param name="material"></param>
    /// <returns></returns>
    public static Pricing2 GetStudUnitCost(MetalMatlCode material ,Measurements.Length channelHeight, Measurements.Length studDiameter, Pricing2 studCostperKg)
    {
        // Weight is 1.12 times a cylinder of the stud diameter (converted to metres) and the
        // channel height plus 3 mm, times density; the / 1000 turns the millimetre height into
        // metres so the result is kg times price per kg. Example: 10 mm stud, 12 mm channel, 7900
        // kg/m³ gives about 0.0104 kg per stud.
        return 1.12 * Math.PI * Math.Pow(studDiameter.Convert(Measurements.LengthType.MilliMeter) / 1000, 2) / 4
                                                * (channelHeight.Convert(Measurements.LengthType.MilliMeter) + 3)
                                                * material.Density.Convert(Measurements.DensityType.KG_MT3)
                                                / 1000
                                                * studCostperKg;
    }
    #endregion

    #region Welding speed
    public static Pricing2 LookupSizeCost( double plateThickness)
    {
        // Thickness must equal one of the listed values exactly; any other value, including near
        // misses, returns 0.
        if (plateThickness == 60)
            return (Pricing2)5d;
        if (plateThickness == 90)
            return (Pricing2)6d;
        if (plateThickness == 100)
            return (Pricing2)7d;
        if (plateThickness == 120)
            return (Pricing2)20d;
        if (plateThickness == 150)
            return (Pricing2)45d;
        if (plateThickness == 160)
            return (Pricing2)50d;
        if (plateThickness == 200)
            return (Pricing2)70d;
        return (Pricing2)0d;
    }
    
    #endregion

    #region Labor cost during Spiral production
    public static double GeneralSpiralLabor(double shellOutsideDiameter, double coilWidth, MetalMatlCode plateMaterial)
    {
        double generalSpiralLabor = 0;
        // Example: 1000 outside diameter and 500 coil width give 1000 * 500 / 1000 / 30 + 33.3 ≈
        // 49.97.
        generalSpiralLabor = shellOutsideDiameter * coilWidth / 1000 / 30 + 33.3;
        if (plateMaterial.defaultLabel == "Steel (12.1)")
           generalSpiralLabor *=  2.75;

        return generalSpiralLabor;
    }
    #endregion

    #region Spiral Coil
    public static double CoilRolingLabor(double plateThickness, double coilWeight, double coilLenght, MetalMatlCode plateMaterial)
    {
        double coilRolingLabor = 0;
        // Rolling labor applies only to coils under 1500 in weight; heavier coils get 0, and the
        // later doubling leaves that at 0. Example: thickness 6, length 50 gives 6 * 50 / 25 + 3 =
        // 15.
        if (coilWeight < 1500)
            coilRolingLabor = plateThickness * coilLenght / 25 + 3;
        else
            coilRolingLabor = 0;

        if (plateMaterial.defaultLabel == "Steel (12.1)")
            coilRolingLabor *= 2;

        return coilRolingLabor;
    }

    public static double PlateEdgeCost(int firstLength, double firstThickness, int secondLength, double secondThickness)
    {
        // Each piece contributes twice, once per side. Example: lengths 3000 and 2000 at thickness
        // 8 give 2 * 2 + 2 * (2000 / 1500) ≈ 6.67.
        return 2 * EdgeFactorByThickness(firstLength, firstThickness) + 2 * EdgeFactorByThickness(secondLength, secondThickness);
    }

    public static double EdgeFactorByThickness(double length, double thickness)
    {
        // The bands are checked in order, so exactly 6 uses 3500, values above 6 up to 7 use 2500,
        // up to 8 use 1500, and up to 10 use 750.
        if (thickness < 6)
            return length / 4000;
        if (thickness == 6)
            return length / 3500;
        if (thickness <= 7)
            return length / 2500;
        if (thickness <= 8)
            return length / 1500;
        if (thickness <= 10)
            return length / 750;
        // Thicknesses above 10 contribute no edge cost.
        return 0;
    }

    /// <summary>
    /// calculate welding labor needed to weld coil 
    /// </summary>
    /// <param name="coilNum"></param>
    /// <param name="coilWidth"></param>
    /// <param name="plateMaterial"></param>
    /// <returns></returns>
    public static double CoilWeldingLabor(int coilNum, double coilWidth, MetalMatlCode plateMaterial)
    {
        double coilWeldingLabor = 0;
        // coilNum / 2 is integer division, so 3 coils count as 1 pair. Example: 4 coils, width 360
        // give 2 * (360 / 180 + 3) = 10.
        coilWeldingLabor = coilNum / 2 * (coilWidth / 180 + 3);

        if (plateMaterial.defaultLabel == "Steel (12.1)")
            coilWeldingLabor *= 3;


        return coilWeldingLabor;
    }
    #endregion

    #region Labor cost during spooling

    #region Spiral
    public static double WrapLabor(int StudNumber, MetalMatlCode plateMaterial)
    {
        double wrapLabor = 0;
        // Two spellings of the Hastelloy label are accepted alongside the stainless label;
        // StudNumber / 280 and / 470 below are integer divisions, so 1000 studs give 2 + 28 = 30
        // in the default branch.
        if (plateMaterial.defaultLabel == "Hast-C 276" ||
            plateMaterial.defaultLabel == "Hast C-276" ||
            plateMaterial.defaultLabel == "1.4404 SS"
            )
            wrapLabor = StudNumber / 280 + 70;
        else
            wrapLabor = StudNumber / 470 + 28;

        // The labels are compared separately from the check above, so the steel scaling applies on
        // top of the default-branch result.
        if (plateMaterial.defaultLabel == "Steel (12.1)")
            wrapLabor *= 2.5;            

        return wrapLabor;
    }
    #endregion

    #region Spiral welding new matlaber-model

    #region new matlaber-model
    public static double SpiralWeldingLabor(double coilLength, int weldingLayerNum, WeldType weldingMethod, HxMiddleLayer.Spiral.ChannelClosure side1ChannelClosure, HxMiddleLayer.Spiral.ChannelClosure side2ChannelClosure, MetalMatlCode plateMatlCode)
    {
        double weldingLabor = 0d;
        double channelClosureWeldingFactor = 0d;

        // calculate the number of daba related times welding cost
        foreach(HxMiddleLayer.Spiral.ChannelClosure channelClosure in new HxMiddleLayer.Spiral.ChannelClosure[] { side1ChannelClosure, side2ChannelClosure })
        {
            // Each side adds its own amount (OpenBar 1, RollBar 1.75, BarBar 2, anything else 0),
            // so the total ranges from 0 to 4 and the multiplier (1 + factor / 4) below ranges
            // from 1 to 2.
            if (channelClosure == HxMiddleLayer.Spiral.ChannelClosure.OpenBar )
                channelClosureWeldingFactor += 1;// extra laber for one side of outer welding

            if (channelClosure == HxMiddleLayer.Spiral.ChannelClosure.BarBar )
                channelClosureWeldingFactor += 2;// extra labor for double side of outer welding
                
            if (channelClosure == HxMiddleLayer.Spiral.ChannelClosure.RollBar )
                channelClosureWeldingFactor += 1.75;
        }

        // Weld types without a case leave the labor at 0. Example with coil length 30, two layers,
        // factor 0: top_down 16, bottom_up 32, both 48.
        switch (weldingMethod)
        {                
            case (WeldType.top_down):
                weldingLabor = (weldingLayerNum) * (
                    2 // 1h setup time
                    + (1 + channelClosureWeldingFactor / 4) * coilLength / 5 // welding time
                    );
                break;

            // The first layer has a larger setup and slower welding; each further layer uses the
            // top_down rate, with the closure multiplier applied to its setup time as well.
            case (WeldType.bottom_up):
                weldingLabor = 4 // 2h setup time
                    + (1 + channelClosureWeldingFactor / 4) * coilLength / 1.5
                    + (weldingLayerNum-1) * (1 + channelClosureWeldingFactor / 4) * (
                    2 // 1h setup time
                    +  coilLength / 5 // welding time
                    );
                break;
            // Every layer uses the slow bottom_up rate, and the closure multiplier scales setup
            // too.
            case (WeldType.both):
                  weldingLabor = (weldingLayerNum) * (1 + channelClosureWeldingFactor / 4) * (
                    4 // setup
                    + coilLength / 1.5 // welding time
                    );
                break;
        }

        if (plateMatlCode.defaultLabel == "Steel (12.1)")
            weldingLabor *= 2.75;

        return weldingLabor;
    }
    #endregion

    #region old matlaber-model
    public static double WeldingLabor(int coilNum, WeldType weldingMethod, double shellOutsideDiameter, double coilWidth, MetalMatlCode plateMaterial)
    {
        double weldingLabor = 0;

        switch (weldingMethod)
        {
            case (WeldType.top_down):
                // coilNum / 2 is integer division. Example: diameter 1000, 4 coils, width 500 give
                // 10 + 2 * 500 / 50 = 30 for top_down.
                weldingLabor = shellOutsideDiameter / 100 + coilNum / 2 * coilWidth / 50;
                break;

            default:
                // Every non-top_down type doubles the coil term, so the same inputs give 10 + 40 =
                // 50.
                weldingLabor = shellOutsideDiameter / 100 + 2 * (coilNum / 2) * coilWidth / 50;
                break;
        }
        if (plateMaterial.defaultLabel == "Steel (12.1)")
            weldingLabor *= 2.75;
        return weldingLabor;
    }

    public static double SeamPrepLabor(int plateThickness, double weldLength)
    {
        // plateThickness / 24 is integer division, so it steps in whole units: 48 gives 2 and 30
        // gives 1.
        return plateThickness / 24 * (weldLength / 30 - 10);
    }

    public static double SquareMeterCost(double studLength, double studDiameter)
    {
        return studLength * studDiameter / 10;
    }
    #endregion

    #region Endcover
    public static double WallThicknessFactor(Measurements.Length plateThickness, Measurements.Length studLength, Measurements.Length studDiameter)
    {
        double pl = plateThickness.Convert(Measurements.LengthType.MilliMeter);
        // Factor 1 needs both a plate of at most 3 mm and the larger of stud length and diameter
        // at most 20 mm; failing either gives 2.
        if (pl <= 3 && Math.Max(studLength.Convert(Measurements.LengthType.MilliMeter), studDiameter.Convert(Measurements.LengthType.MilliMeter)) <= 20)
            return 1;

        return 2;
    }
    #endregion

    #endregion

    #region AssemblingLabor
    public static double AssemblingLabor(int numCoil, double shellOutsideDiameter, double coilWidth, double shellThickness, MetalMatlCode plateMaterial)
    {
        double AssemblingLabor = 0;

        int welderNum;
        // numCoil / 2 counts whole coil pairs: 0 or 1 coil gives no welder, 2 to 5 coils give one,
        // 6 or more give two.
        switch (numCoil / 2)
        {
            case 0:
                welderNum = 0;
                break;
            case 1:
            case 2:
                welderNum = 1;
                break;
            default:
                welderNum = 2;
                break;
        }

        
        // The welder term uses integer 45 / (welderNum + 1), so one welder adds 22 + 2.5 = 24.5
        // and two add 2 * (15 + 5) = 40. Example: 4 coils, diameter 1000, width 500 give 1000 /
        // 51.8 + 39 + 24.5 ≈ 82.8.
        if (shellOutsideDiameter * coilWidth / 1000 <= 1500)
            AssemblingLabor = (numCoil / 2 * shellOutsideDiameter * coilWidth / 1000) / 51.8 + 39 + welderNum * (45 / (welderNum + 1) + welderNum * 2.5);
        else
            AssemblingLabor = (numCoil / 2 * shellOutsideDiameter * coilWidth * shellThickness / 5000) / 97 + 45 + welderNum * (45 / (welderNum + 1) + welderNum * 2.5);

        if (plateMaterial.defaultLabel == "Steel (12.1)")
            AssemblingLabor *= 1.75;

        // These flat per-welder amounts are added after the steel multiplier, so they are never
        // scaled; the example above ends at about 112.8.
        if (welderNum == 2)
            AssemblingLabor += 60;
        else if (welderNum == 1)
            AssemblingLabor += 30;
        return AssemblingLabor;
    }

    public static double ChannelDepthFactor(double cylindricalHeight, double conncialDepth, double discSize)
    {
        // The extra 3 matches the allowance added to channel height in the stud cost.
        double h = cylindricalHeight + conncialDepth + 3;
        double heightMax = 105;
        int heightOver = h > heightMax ? 1 : 0;
        // Heights over 105 raise the disc term by 30%. Example: disc size 250 gives 4, or 7 when
        // over the limit.
        return (1 + 0.3 * heightOver) * discSize / 25 - 6;
    }

    #endregion

    public static double DiameterAdjustment(double laborCost)
    {
        int welder = 1;
        // With a single welder this reduces to laborCost / 35 - 7, so 350 gives 3.
        return welder * laborCost / 35 - 7;
    }
    #endregion

    #region Channel Closure

    public static double ChannelClosureLabor(Model model, HxMiddleLayer.Spiral.ChannelClosure side1chlClosure, HxMiddleLayer.Spiral.ChannelClosure side2chlClosure)
    {
        double channelClosureLabor = 0;
        // Only the SpiralTypeA family gets closure labor; the amount is 40 whether one side or
        // both are OpenOpen, since each switch assigns rather than adds.
        if (model.FamilyCode.Code == FamilyCodes.SpiralTypeA)
        {
            switch (side1chlClosure)
            {
                case HxMiddleLayer.Spiral.ChannelClosure.OpenOpen:
                    channelClosureLabor = 40;
                    break;
            }
            switch (side2chlClosure)
            {
                case HxMiddleLayer.Spiral.ChannelClosure.OpenOpen:
                    channelClosureLabor = 40;
                    break;
            }
        }
        return channelClosureLabor;
    }
    #endregion

    #region labor property
    #region Crane
    public static Pricing2 LohmüllerCraneCost(Measurements.Mass spiralWeight, Model model, ProductionLocation productionLocation)
    {
        Pricing2 tempCost = new Pricing2();
        var spiralWeightInKg = spiralWeight.Convert(Measurements.MassType.KiloGrams);

        // Below or at 20000 kg the default-constructed value is returned; above it the location
        // rate is charged twelve times.
        if (spiralWeightInKg > 20000)
            tempCost = 12 * (Pricing2)model.GetEffectiveCost(productionLocation, CostTypes.PrisanoCraneCost);

        return tempCost;
    }
    #endregion

    #region Spiral Pivot Arm
    public static Pricing2 CoverPivotArmCost(Measurements.Mass endCoverWeight, Model model, ProductionLocation productionLocation)
    {
        Pricing2 tempCost = new Pricing2();
        var weightInKg = endCoverWeight.Convert(Measurements.MassType.KiloGrams);

        // The pivot arm rate is charged once, and only for end covers heavier than 2000 kg.
        if (weightInKg > 2000)
            tempCost = (Pricing2)model.GetEffectiveCost(productionLocation, CostTypes.EndCoverPivotArm);

        return tempCost;            
    }

    public static Pricing2 SurfaceCoatingCost(HeatExchangerSpec discType, Pricing2 consumablesItemData)
    {
        Pricing2 tempCost = new Pricing2();                        

        // The band is chosen by heat transfer area in square metres: under 10, under 30, under
        // 100, or larger. Only the currency of consumablesItemData is used, not its amounts.
        if (discType.HeatTransferArea.Convert(Measurements.AreaType.MeterSqrd) < 10)
        {
            // In each band the second amount is the first times 1.4285. Example: an area of 20
            // falls in the second band and, with the fixed amount below, totals 250 and 357.125.
            tempCost = tempCost + new Pricing2(new Money(consumablesItemData.Cost.Currency, 50), new Money(consumablesItemData.Cost.Currency, 71.425));
        }
        else if (discType.HeatTransferArea.Convert(Measurements.AreaType.MeterSqrd) < 30)
        {
            tempCost = tempCost + new Pricing2(new Money(consumablesItemData.Cost.Currency, 100), new Money(consumablesItemData.Cost.Currency, 142.85));
        }
        else if (discType.HeatTransferArea.Convert(Measurements.AreaType.MeterSqrd) < 100)
        {
            tempCost = tempCost + new Pricing2(new Money(consumablesItemData.Cost.Currency, 240), new Money(consumablesItemData.Cost.Currency, 342.84));
        }
        else
        {
            tempCost = tempCost + new Pricing2(new Money(consumablesItemData.Cost.Currency, 480), new Money(consumablesItemData.Cost.Currency, 685.68));
        }

        // This fixed amount is added whatever the area.
        Pricing2 tempManholeHatchDiscs = new Pricing2(new Money(consumablesItemData.Cost.Currency, 150), new Money(consumablesItemData.Cost.Currency, 214.275));
        tempCost = tempCost + tempManholeHatchDiscs;

        return tempCost;
    }
    #endregion

    public static Pricing2 SpiralShellCost(ExchangerModel model, SpiralDesign mdl, Measurements.Density spiralDensity, Measurements.Length SpiralChannelHeight, Pricing2 consumablesItemData)
    {
        // Weight in kg sums a plate term (length in metres times unit count, closure allowance and
        // thickness) and a flange term built from width, shell thickness and channel height,
        // scaled by density over 1000 and a 1.2 margin. Closure entries 0 and 1, one per side, are
        // read, so the model needs both.
        double spiralWeight = 1.2 * 
            (spiralDensity.Convert(Measurements.DensityType.KG_MT3) / 1000) *
            
            (    
                 mdl.SpiralPlateLength.Convert(Measurements.LengthType.Meter) * model.UnitCount 
                 * (2 + ClassifyChannelClosure((HxMiddleLayer.Spiral.ChannelClosure)model.ChannelClosures[0]) + ClassifyChannelClosure((HxMiddleLayer.Spiral.ChannelClosure)model.ChannelClosures[1]))
                 * mdl.PlateThickness.Thickness.Convert(Measurements.LengthType.MilliMeter) * 6 * 1000                    
             
                 + //flange plate weight
                 mdl.SpiralPlateWidth.Convert(Measurements.LengthType.MilliMeter) * model.UnitCount * 2 * 
                (Math.Pow(mdl.ShellThickness.Convert(Measurements.LengthType.MilliMeter), 2)* 1.2 + 1.6 * Math.Pow(SpiralChannelHeight.Convert(Measurements.LengthType.MilliMeter), 2) * 1.5)
            ) / 1000000;
        // The consumables item's price is applied per unit of weight with a 2.2 factor.
        Pricing2 tempCost = spiralWeight * consumablesItemData * 2.2;

        return tempCost;
    }
    #endregion
}
