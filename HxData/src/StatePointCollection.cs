/*
 * Tracks, as items are inserted, the state points with the lowest and highest temperature and
 * pressure, so the spans are read without scanning; clearing resets all four to the empty point.
 */
using System.Collections.ObjectModel;

/// <summary>
/// A collection of state points that keeps track of the items with the minimum and maximum
/// temperature and pressure, along with the temperature and pressure ranges of the collection.
/// </summary>
public class StatePointCollection : ObservableCollection<StatePoint>
{
    /// <summary>
    /// False until the first insert after construction or a clear; that item becomes every extreme,
    /// as comparing with the empty point's zeros would keep 0 as the minimum.
    /// </summary>
    private bool initialized;
    private StatePoint last;
    private StatePoint minTemperature;
    private StatePoint maxTemperature;
    private StatePoint minPressure;
    private StatePoint maxPressure;

    protected override void ClearItems()
    {
        MaxPressureItem = StatePoint.Empty;
        MinPressureItem = StatePoint.Empty;
        MaxTemperatureItem = StatePoint.Empty;
        MinTemperatureItem = StatePoint.Empty;
        last = StatePoint.Empty;
        initialized = false;
        base.ClearItems();
    }

    protected override void InsertItem(int index, StatePoint item)
    {
        // Strict comparisons keep the earlier item on ties.
        if (item.Kelvin > MaxTemperatureItem.Kelvin || !initialized) MaxTemperatureItem = item;

        if (item.Kelvin < MinTemperatureItem.Kelvin || !initialized) MinTemperatureItem = item;

        if (item.PascalsAbsolute > MaxPressureItem.PascalsAbsolute || !initialized) MaxPressureItem = item;

        if (item.PascalsAbsolute < MinPressureItem.PascalsAbsolute || !initialized) MinPressureItem = item;

        initialized = true;

        last = item;

        base.InsertItem(index, item);
    }

    public StatePoint MinTemperatureItem
    {
        get { return minTemperature; }
        private set { minTemperature = value; }
    }

    public StatePoint MaxTemperatureItem
    {
        get { return maxTemperature; }
        private set { maxTemperature = value; }
    }

    public StatePoint MinPressureItem
    {
        get { return minPressure; }
        private set { minPressure = value; }
    }

    public StatePoint MaxPressureItem
    {
        get { return maxPressure; }
        private set { maxPressure = value; }
    }

    public double PressureRange
    {
        get
        {
            StatePoint max = MaxPressureItem;
            // Example: after inserting 300 K at 1e5 Pa and then 280 K at 2e5 Pa, the pressure
            // range is 1e5 Pa and the temperature range 20 K; on a new or cleared collection both
            // are 0.
            return max.PascalsAbsolute - MinPressureItem.PascalsAbsolute;
        }
    }

    public double TemperatureRange
    {
        get
        {
            StatePoint max = MaxTemperatureItem;
            return max.Kelvin - MinTemperatureItem.Kelvin;
        }
    }
}
