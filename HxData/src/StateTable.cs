/*
 * Holds thermal states grouped under string keys, together with design and maximum pressure and
 * temperature limits. Every member is a read-write property with no checks. StatesByGroup stays
 * null until a caller assigns it.
 */
using System.Collections.Generic;
using Measurements;

/// <summary>
/// Thermal states grouped by name together with the design and maximum limits. 
/// </summary>
public class StateTable
{
    private Dictionary<string, List<ThermalState>> _statesByGroup;
    private Pressure _designPressure;
    private Pressure _maxPressure;
    private Temperature _designTemperature;
    private Temperature _maxTemperature;

    public Dictionary<string, List<ThermalState>> StatesByGroup
    {
        get
        {
            return this._statesByGroup;
        }

        // The caller's dictionary is stored as given, so later changes the caller makes to it show
        // through this property.
        set
        {
            this._statesByGroup = value;
        }
    }

    public Pressure DesignPressure
    {
        get
        {
            return this._designPressure;
        }

        set
        {
            this._designPressure = value;
        }
    }

    public Pressure MaxPressure
    {
        get
        {
            return this._maxPressure;
        }

        set
        {
            this._maxPressure = value;
        }
    }

    public Temperature DesignTemperature
    {
        get
        {
            return this._designTemperature;
        }

        set
        {
            this._designTemperature = value;
        }
    }

    public Temperature MaxTemperature
    {
        get
        {
            return this._maxTemperature;
        }

        set
        {
            this._maxTemperature = value;
        }
    }
}
