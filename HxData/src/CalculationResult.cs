using System.Collections.Generic;
using Common;
using HxData.Model;
using Measurements;

/// <summary>
/// The outcome of one platecoil calculation: the chosen coil, its size, material and price, as
/// the conversion screen lists it and the platecoil report prints it.
/// </summary>
public partial class CalculationResult
{
    public CalculationResult()
    {
        TemperatureUnit = TemperatureType.Fahrenheit;
    }

    /// <summary>
    /// A result whose temperatures are shown in the owner's unit.
    /// </summary>
    public CalculationResult(object owner, FlowDirectionFluid flowDirection, TemperatureType temperatureUnit)
    {
        Owner = owner;
        FlowDirection = flowDirection;
        TemperatureUnit = temperatureUnit;
    }

    public object Owner { get; private set; }
    public FlowDirectionFluid FlowDirection { get; set; }
    public TemperatureType TemperatureUnit { get; set; }
    public string Description { get; set; }
    public MetalMatlCode PlateMatlCode { get; set; }
    public Length GaugeThickness { get; set; }
    public Length CoilThickness { get { return GaugeThickness; } set { GaugeThickness = value; } }
    public Length PlatecoilLength { get; set; }
    public Length PlatecoilWidth { get; set; }
    public Area HeatTransferArea { get; set; }

    public string GetDisplayName()
    {
        return Description;
    }
}

/// <summary>
/// The platecoils a conversion run found, and the failures it met on the way.
/// </summary>
public class CalculationResult2
{
    public CalculationResult2()
    {
        Results = new List<CalculationResult>();
        Failures = new List<System.Exception>();
    }

    public List<CalculationResult> Results { get; private set; }

    public List<System.Exception> Failures { get; private set; }
}
