/*
 * Estimates an exchanger's maximum weight and returns its stack height through an out parameter.
 * The height is built from the plates, the pads between them, two cover plates and one interval
 * per extra pass on each side. The base-plate weight then follows from that height. Plate, pad,
 * cover, base-plate and nozzle weights are summed, and the total is raised by 5 percent.
 */
using System.Linq;

public partial class AreaCalculator2 : CalculatorBase<ExchangerSpecification, CalculationResult3> {
    private static Measurements.Mass GetMaxChangerWeight(ExtendedConstructionAnswer mxAnswer,
        HxData.Model.MxCoverPlate mxCoverPlate, HxData.Model.MxCornerAngle mxCornerAngle,
        HxData.Model.ModelPlate modelPlate, ExchangerSpecification input, int[][] noOfPasses,
        HxData.Model.ModelControl modelControl, ExchangerCase engineAnswer, out Measurements.Length maxChangerHeight) {
        Measurements.Length width = new Measurements.Length(Measurements.LengthType.Inch,
            modelControl.PlateLength.Convert(Measurements.LengthType.Inch));
        Measurements.Length height = new Measurements.Length(Measurements.LengthType.Inch, 4.0);
        int e = input.HotSideIndex;
        int f = input.ComplementSideIndex;
        Measurements.Length topPlateThickness;
        Measurements.Length cornerAngleThickness;
        double basePlateWeightPerInch = 0.0;
        double coverPlateWeightPerInch = 0.0;
        Measurements.Length spacerPadInterval = new Measurements.Length(Measurements.LengthType.Inch, 1.75);
        Measurements.Length spacerPadWidth = new Measurements.Length(Measurements.LengthType.Inch, 1.563);
        double insulationWeightPerInch = 5.906;
        Measurements.Length padInterval = new Measurements.Length(Measurements.LengthType.Inch, 0.1406);
        // GetNozzleWeight is assigned only when no selector is set, so one set beforehand is kept,
        // and the assignment stays in place for later calls.
        if (WeightSelector == null)
            WeightSelector = GetNozzleWeight;
        Measurements.Mass nozzlesWeight =
            Measurements.Measurement.Sum<Nozzle2, Measurements.Mass>(mxAnswer.NozzleList, WeightSelector);

        Measurements.Mass pad2AreaWeight;
        Measurements.Length pad1Thickness;

        // Only the first channel constant name is checked here; any name other than this one takes
        // the thicker, heavier pad values.
        if (engineAnswer.ChnlCombination.ChnlConstantNames[0][0].Equals(StringTable.GetText2(87397))) {
            pad1Thickness = new Measurements.Length(Measurements.LengthType.Inch, 0.05);
            pad2AreaWeight = new Measurements.Mass(Measurements.MassType.Pounds, 0.04068);
        } else {
            pad1Thickness = new Measurements.Length(Measurements.LengthType.Inch, 0.063);
            pad2AreaWeight = new Measurements.Mass(Measurements.MassType.Pounds, 0.0508);
        }

        // The rows at both the hot side index and the complement side index must exist; each row
        // is summed over all of its passes.
        int side1TotalPasses = noOfPasses[e].Sum();
        int side2TotalPasses = noOfPasses[f].Sum();

        cornerAngleThickness = mxCornerAngle.Thickness;
        // The thickness is compared exactly as a double, so a value outside these three leaves the
        // rate at 0 and the base-plate weight becomes zero.
        if (cornerAngleThickness.Convert(Measurements.LengthType.Inch) == 0.135)
            basePlateWeightPerInch = 5.906;
        else if (cornerAngleThickness.Convert(Measurements.LengthType.Inch) == 0.1875)
            basePlateWeightPerInch = 7.985;
        else if (cornerAngleThickness.Convert(Measurements.LengthType.Inch) == 0.25)
            basePlateWeightPerInch = 10.646;

        topPlateThickness = mxCoverPlate.Thickness;
        // As with the corner angle, an unlisted cover thickness leaves the rate at 0, so the cover
        // weight drops out.
        if (topPlateThickness.Convert(Measurements.LengthType.Inch) == 0.25)
            coverPlateWeightPerInch = 10.65;
        else if (topPlateThickness.Convert(Measurements.LengthType.Inch) == 0.375)
            coverPlateWeightPerInch = 15.97;
        else if (topPlateThickness.Convert(Measurements.LengthType.Inch) == 0.5)
            coverPlateWeightPerInch = 21.29;
        else if (topPlateThickness.Convert(Measurements.LengthType.Inch) == 0.625)
            coverPlateWeightPerInch = 26.63;
        else if (topPlateThickness.Convert(Measurements.LengthType.Inch) == 0.75)
            coverPlateWeightPerInch = 31.94;

        var pad2AreaWeightChangerHtStack = (mxAnswer.NoOfPlates - 1) * pad2AreaWeight;
        // Example: 10 plates of 0.03 in, the 0.063 in pad, 0.25 in covers and passes summing to 2
        // and 3 give 0.3 + 0.567 + 0.5 + 3 × 0.1406 = 1.7888 in.
        maxChangerHeight = mxAnswer.NoOfPlates * mxAnswer.PlateThickness.Thickness +
                           (mxAnswer.NoOfPlates - 1) * pad1Thickness + 2.0 * topPlateThickness +
                           (side1TotalPasses - 1 + (side2TotalPasses - 1)) * padInterval;

        // The two cover plates are taken out of the height, so the earlier example gives (1.7888 −
        // 0.5) / 12 ≈ 0.107 ft.
        var basePlateWgtLength = maxChangerHeight.Convert(Measurements.LengthType.Foot) -
                                 2.0 * topPlateThickness.Convert(Measurements.LengthType.Foot);
        Measurements.Mass basePlateWeight = new Measurements.Mass(Measurements.MassType.Pounds,
            basePlateWgtLength
            *
            (spacerPadInterval.Convert(Measurements.LengthType.Foot) +
             spacerPadWidth.Convert(Measurements.LengthType.Foot)) * 4 *
            basePlateWeightPerInch);
        // This weight depends only on the count of pass intervals, not on any thickness.
        Measurements.Mass pad1Weight = new Measurements.Mass(Measurements.MassType.Pounds,
            (side1TotalPasses - 1 + (side2TotalPasses - 1)) * insulationWeightPerInch);
        // The plate length in feet is multiplied by a fixed 4 in height and counted for two sides.
        Measurements.Mass basePadWeight = new Measurements.Mass(Measurements.MassType.Pounds,
            (width.Convert(Measurements.LengthType.Foot) * height.Convert(Measurements.LengthType.Foot) * 2 *
             coverPlateWeightPerInch));
        Measurements.Mass maxChangerWeight = modelPlate.GetWeight(modelControl) * mxAnswer.NoOfPlates;

        maxChangerWeight += pad2AreaWeightChangerHtStack;
        maxChangerWeight += basePadWeight;
        maxChangerWeight += basePlateWeight;
        maxChangerWeight += pad1Weight;
        maxChangerWeight += nozzlesWeight;
        // The 5 percent margin is applied to the summed total, so the nozzle weight is scaled
        // along with the rest.
        maxChangerWeight.Value *= 1.05;
        return maxChangerWeight;
    }
}
