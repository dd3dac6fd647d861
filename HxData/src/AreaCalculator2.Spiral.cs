using HxData.Model;
using Measurements;

/// <summary>
/// The spiral formulas GetSpiralConstruction calls on its engine answer and request: the
/// SpiralCostCalculator ones, handed the same values in that calculator's types.
/// </summary>
public partial class AreaCalculator2
{
    private static double CalculateCoreInsertThickness(SpiralDesign design, PlateExchangerCalculator result, ExchangerCase answer,
        ExchangerSpecification input)
    {
        return SpiralCostCalculator.CalculateGoverningStress(design, result, AsSpiralAnswer(answer), AsSpiralRequest(input));
    }

    private static Length CalculateCoreWallThickness(SpiralDesign design, PlateExchangerCalculator result, ExchangerCase answer,
        ExchangerSpecification input)
    {
        return SpiralCostCalculator.CalculateReinforcementThickness(design, result, AsSpiralAnswer(answer), AsSpiralRequest(input));
    }

    private static Pricing CalculateSundryMaterialCost(ExchangerCase answer, Pricing platePrice)
    {
        return SpiralCostCalculator.SurfaceCoatingCost(AsSpiralAnswer(answer), platePrice);
    }

    private static Pricing CalculatePipeConnectionCost(ExchangerSpecification input, SpiralDesign design, Density density,
        Length channelHeight, Pricing platePrice)
    {
        return SpiralCostCalculator.SpiralShellCost(AsSpiralRequest(input), design, density, channelHeight, platePrice);
    }

    private static Pricing SpiralPackingAndShippingLabor(ExchangerCase answer)
    {
        return SpiralCostCalculator.PackingCost(answer.HeatTransferArea);
    }

    private static HeatExchangerSpec AsSpiralAnswer(ExchangerCase answer)
    {
        return new HeatExchangerSpec {
            HeatTransferArea = answer.HeatTransferArea, CoreDiameter = answer.CoreDiameter, SpiralPlateWidth = answer.SpiralPlateWidth,
            ChannelSpacing1 = answer.ChannelSpacing1, ChannelSpacing2 = answer.ChannelSpacing2
        };
    }

    // The design pressure and temperature are the higher side's; the corrosion allowance and the
    // undermilled tolerance the coil's, as GetSpiralConstruction reads them.
    private static ExchangerModel AsSpiralRequest(ExchangerSpecification input)
    {
        var channelClosures = new HxMiddleLayer.Spiral.ChannelClosure[input.ChannelClosure.Length];
        for (int i = 0; i < channelClosures.Length; i++)
            channelClosures[i] = (HxMiddleLayer.Spiral.ChannelClosure)input.ChannelClosure[i];
        return new ExchangerModel {
            DesignPressure = input.MaxSidePressure, DesignTemperature = input.MaxSideTemperature,
            CorrosionAllowance = input.CoilCorrosionAllowance, UndermilledTolerance = input.MillingTolerance,
            UnitCount = input.NoOfCoils, ChannelClosures = channelClosures
        };
    }

    // The plate assembly and nozzle flange lookups are shared with the other calculator and read
    // the request under its names: the higher side's temperature, the sides and the standard.
    private static ExchangerModel AsRequest(ExchangerSpecification input)
    {
        return new ExchangerModel {
            MaxSideTemperature = input.MaxSideTemperature, SideInputs = input.Sides, EngineeringStandard = input.EngineeringStandard
        };
    }
}
