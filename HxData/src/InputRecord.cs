using System;
using System.Collections.Generic;
using Measurements;

/// <summary>
/// One row of the platecoil form's results (ConversionForm): a coil size found for the tank, its
/// sizes in the form's units rounded to two places, as CargoItem is for the other platecoil form.
/// </summary>
internal sealed class InputRecord
{
    public CalculationResult Result { get; private set; }
    public double Length { get; private set; }
    public double Width { get; private set; }
    public Length Thickness { get; private set; }
    public int PlateCount { get; private set; }
    /// <summary>The area of one coil.</summary>
    public double Passes { get; private set; }
    /// <summary>The area of all coils.</summary>
    public double Area { get; private set; }
    /// <summary>The price of all coils.</summary>
    public Money Performance { get; private set; }

    /// <summary>One row per result, in order; sizes use the form's unit system at call time.</summary>
    public static List<InputRecord> FromResults(List<CalculationResult> results)
    {
        List<InputRecord> records = new List<InputRecord>();
        foreach (CalculationResult result in results)
        {
            double totalArea = result.TotalArea.Convert(ConversionForm.CurrentUnitSystem.DefaultArea);
            records.Add(new InputRecord
            {
                Result = result,
                Length = Math.Round(result.CoilLength.Convert(ConversionForm.CurrentUnitSystem.DefaultLength), 2),
                Width = Math.Round(result.CoilWidth.Convert(ConversionForm.CurrentUnitSystem.DefaultLength), 2),
                Thickness = result.GaugeThickness,
                PlateCount = result.PlateCount,
                Passes = result.PlateCount > 0 ? Math.Round(totalArea / result.PlateCount, 2) : 0d,
                Area = Math.Round(totalArea, 2),
                Performance = result.Price
            });
        }
        return records;
    }
}
