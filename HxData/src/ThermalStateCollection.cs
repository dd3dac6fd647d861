using System.Collections.ObjectModel;
using System.Windows.Forms;
using Measurements;

/// <summary>
/// Collection of thermal states that keeps track of the minimum and maximum temperature and pressure
/// contained within it. 
/// </summary>
public class ThermalStateCollection : ObservableCollection<ThermalState>
{
    /// <summary>
    /// Flag to determine if we should evaluate a new condition for min/max. 
    /// </summary>
    private bool HasAdded;

    /// <summary>
    /// The most recently inserted state. 
    /// </summary>
    private ThermalState _lastInserted;

    /// <summary>
    /// the min temperature contained within the collection. 
    /// </summary>
    private ThermalState _minTemperature;

    /// <summary>
    /// the max temperature contained within the collection. 
    /// </summary>
    private ThermalState _maxTemperature;

    /// <summary>
    /// the min pressure contained within the collection. 
    /// </summary>
    private ThermalState _minPressure;

    /// <summary>
    /// the max pressure contained within the collection. 
    /// </summary>
    private ThermalState _maxPressure;

    ///<see cref="System.Collections.ObjectModel.Collection(T).ClearItems"/>
    protected override void ClearItems()
    {
        /* Take care of when you "flush" the entire object. */
        MaxPressure = ThermalState.Empty;
        MinPressure = ThermalState.Empty;
        MaxTemperature = ThermalState.Empty;
        MinTemperature = ThermalState.Empty;
        _lastInserted = ThermalState.Empty;

        // Clearing HasAdded makes the next insert seed all four extremes. The reset Empty values
        // hold zero and would otherwise win every minimum comparison for positive inputs.
        this.HasAdded = false;

        base.ClearItems();
    }

    ///<see cref="System.Collections.ObjectModel.Collection(T).InsertItem"/>
    protected override void InsertItem(int index, ThermalState item)
    {
        double temperature = item.Kelvin;
        double maxTemp = this.MaxTemperature.Kelvin;

        // Until the first insert, every test passes through !HasAdded, so the first item becomes
        // every extreme. The comparisons are strict, so on ties the earlier item is kept.
        // Inserting 300 K and then 280 K gives min 280, max 300 and a TemperatureRange of 20.
        if (temperature > maxTemp || !HasAdded)
            MaxTemperature = item;

        if (item.Kelvin < MinTemperature.Kelvin || !HasAdded)
            MinTemperature = item;

        if (item.PascalsAbsolute > MaxPressure.PascalsAbsolute || !HasAdded)
            MaxPressure = item;

        if (item.PascalsAbsolute < MinPressure.PascalsAbsolute || !HasAdded)
            MinPressure = item;

        // Extremes are updated here, recomputed in RemoveItem and SetItem, and reset in ClearItems.
        // They are set before base.InsertItem raises CollectionChanged, so handlers already see the
        // new values.
        HasAdded = true;
        _lastInserted = item;

        /* There may be a derived class that does something with the inserted element (i.e. ObservableCollection). */
        base.InsertItem(index, item);
    }

    ///<see cref="System.Collections.ObjectModel.Collection(T).RemoveItem"/>
    protected override void RemoveItem(int index)
    {
        RecomputeExtremes(index, ThermalState.Empty, false);
        base.RemoveItem(index);
    }

    ///<see cref="System.Collections.ObjectModel.Collection(T).SetItem"/>
    protected override void SetItem(int index, ThermalState item)
    {
        RecomputeExtremes(index, item, true);
        base.SetItem(index, item);
    }

    /// <summary>
    /// Recomputes the extremes as if the item at index were removed or replaced.
    /// </summary>
    private void RecomputeExtremes(int index, ThermalState replacement, bool hasReplacement)
    {
        HasAdded = false;
        MaxPressure = ThermalState.Empty;
        MinPressure = ThermalState.Empty;
        MaxTemperature = ThermalState.Empty;
        MinTemperature = ThermalState.Empty;

        for (int i = 0; i < this.Count; i++)
        {
            if (i == index && !hasReplacement)
                continue;

            ThermalState s = i == index ? replacement : this[i];

            if (s.Kelvin > MaxTemperature.Kelvin || !HasAdded)
                MaxTemperature = s;

            if (s.Kelvin < MinTemperature.Kelvin || !HasAdded)
                MinTemperature = s;

            if (s.PascalsAbsolute > MaxPressure.PascalsAbsolute || !HasAdded)
                MaxPressure = s;

            if (s.PascalsAbsolute < MinPressure.PascalsAbsolute || !HasAdded)
                MinPressure = s;

            HasAdded = true;
        }
    }

    /// <summary>
    /// The minimum temperature within the collection.
    /// </summary>
    public ThermalState MinTemperature
    {
        get
        {
            return this._minTemperature;
        }

        private set
        {
            this._minTemperature = value;
        }
    }

    /// <summary>
    /// the maximum temperature within the collection.
    /// </summary>
    public ThermalState MaxTemperature
    {
        get
        {
            return this._maxTemperature;
        }

        private set
        {
            this._maxTemperature = value;
        }
    }

    /// <summary>
    /// Minimum pressure within the collection.
    /// </summary>
    public ThermalState MinPressure
    {
        get
        {
            return this._minPressure;
        }

        private set
        {
            this._minPressure = value;
        }
    }

    /// <summary>
    /// Maximum pressure within the collection. 
    /// </summary>
    public ThermalState MaxPressure
    {
        get
        {
            return this._maxPressure;
        }

        private set
        {
            this._maxPressure = value;
        }
    }

    /// <summary>
    /// Difference between the maximum and minimum temperature. 
    /// </summary>
    public double TemperatureRange
    {
        get
        {
            // On an empty collection both ends are Empty, so the range is 0.
            return this.MaxTemperature.Kelvin - this.MinTemperature.Kelvin;
        }
    }

    /// <summary>
    /// Difference between the maximum and minimum pressure. 
    /// </summary>
    public double PressureRange
    {
        get
        {
            return this.MaxPressure.PascalsAbsolute - this.MinPressure.PascalsAbsolute;
        }
    }
}
