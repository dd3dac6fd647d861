using System.Collections.Generic;

/// <summary>
/// Contains the groups of state points and the pressure and temperature limits.
/// </summary>
public class ConditionLimits
{
    /// <summary>
    /// State point lists keyed by string; null until assigned, since nothing here creates the
    /// dictionary.
    /// </summary>
    private Dictionary<string, List<StatePoint>> groups;
    /// <summary>
    /// Limits are stored as given, with no check that each minimum stays below its maximum.
    /// </summary>
    private Measurements.Pressure minPressure;
    private Measurements.Pressure maxPressure;
    private Measurements.Temperature minTemperature;
    private Measurements.Temperature maxTemperature;

    /// <summary>
    /// Gets/sets the groups of state points.
    /// </summary>
    public Dictionary<string, List<StatePoint>> Groups
    {
        // Returns the assigned dictionary itself, so changes made by callers show up here.
        get { return this.groups; }
        set { this.groups = value; }
    }

    /// <summary>
    /// Gets/sets the minimum pressure.
    /// </summary>
    public Measurements.Pressure MinPressure
    {
        get { return this.minPressure; }
        set { this.minPressure = value; }
    }

    /// <summary>
    /// Gets/sets the maximum pressure.
    /// </summary>
    public Measurements.Pressure MaxPressure
    {
        get { return this.maxPressure; }
        set { this.maxPressure = value; }
    }

    /// <summary>
    /// Gets/sets the minimum temperature.
    /// </summary>
    public Measurements.Temperature MinTemperature
    {
        get { return this.minTemperature; }
        set { this.minTemperature = value; }
    }

    /// <summary>
    /// Gets/sets the maximum temperature.
    /// </summary>
    public Measurements.Temperature MaxTemperature
    {
        get { return this.maxTemperature; }
        set { this.maxTemperature = value; }
    }
}
