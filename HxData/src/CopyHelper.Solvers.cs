using System;
using System.Collections.Generic;
using Common;
using HxData.Model;
using Measurements;

/// <summary>
/// The ratios and layouts the thermal solvers share.
/// </summary>
internal static partial class CopyHelper
{
    /// <summary>
    /// The margin in percent by which the available coefficient exceeds the required one: required
    /// 1000 and available 1100 W/m²K give 10. Calculation.MeetsOversurface compares it with the oversurface.
    /// </summary>
    public static double HXRatio(HeatCoefficient required, HeatCoefficient available)
    {
        return (available.Convert(HeatCoefficientType.WATTS_M2K) / required.Convert(HeatCoefficientType.WATTS_M2K) - 1d) * 100d;
    }

    /// <summary>
    /// One side's temperature change over the mean temperature difference: 40 K over an LMTD of
    /// 20 K gives 2.
    /// </summary>
    public static double GetNozzleRatio(TemperatureInterval lmtd, Temperature inlet, Temperature outlet)
    {
        return Math.Abs(inlet.Convert(TemperatureType.Kelvin) - outlet.Convert(TemperatureType.Kelvin)) / Math.Abs(lmtd.Convert(TemperatureIntervalType.Kelvin));
    }

    /// <summary>
    /// The family kind of a unit, as BaseExchanger.GetFamilyKind gives it; bypass marks an HPW unit
    /// with an oversize bypass.
    /// </summary>
    public static FamilyKind GetModelType(FamilyCodes familyCode, int modelVariant, bool bypass)
    {
        switch (familyCode)
        {
            case FamilyCodes.SPW:
                return FamilyKind.SPW_Normal;
            case FamilyCodes.HPW:
                return bypass ? FamilyKind.HPW_OversizeBypass : FamilyKind.HPW_Normal;
            case FamilyCodes.SuperMax:
                return FamilyKind.SuperMax;
            case FamilyCodes.Maxchanger:
                return FamilyKind.Maxchanger;
            default:
                return FamilyKind.PureCounterflow;
        }
    }

    /// <summary>
    /// The flow direction of each pass of each side: a side's passes alternate, the first one Up, or
    /// Down for a swapped side. Factors 2 and 3 give {Up, Down} and {Up, Down, Up}.
    /// </summary>
    public static List<UpDown>[] GetPipesUpDown(bool[] sideSwapped, FlowDirectionFluid direction, int[] passCounts)
    {
        List<UpDown>[] result = new List<UpDown>[2];
        for (int side = 0; side < 2; side++)
        {
            result[side] = new List<UpDown>();
            UpDown first = sideSwapped[side] ? UpDown.Down : UpDown.Up;
            UpDown second = first == UpDown.Up ? UpDown.Down : UpDown.Up;
            for (int pass = 0; pass < passCounts[side]; pass++)
            {
                result[side].Add(pass % 2 == 0 ? first : second);
            }
        }
        return result;
    }

    /// <summary>
    /// Whether each side's inlet and outlet stand at the left end of the sections: side 0 enters on
    /// the left, side 1 too when co-current and on the right when counter-current; an odd pass
    /// count puts the outlet at the other end.
    /// </summary>
    public static InOut<bool>[] GetSectionSolvesLeft(bool[] sideSwapped, FlowDirectionFluid direction, int[] passCounts)
    {
        InOut<bool>[] result = new InOut<bool>[2];
        for (int side = 0; side < 2; side++)
        {
            bool inletLeft = side == 0 || direction != FlowDirectionFluid.CounterCurrent;
            bool outletLeft = passCounts[side] % 2 == 0 ? inletLeft : !inletLeft;
            result[side] = new InOut<bool>(inletLeft, outletLeft);
        }
        return result;
    }
}
