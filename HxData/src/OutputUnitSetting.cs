/*
 * Wraps an output unit system chosen at construction and gives it display text.
 */
using Microsoft.VisualBasic;

internal sealed class OutputUnitSetting
{
    private IxdeTec.OutputReport.OutputUnitSystem _unitSystem;

    public OutputUnitSetting(IxdeTec.OutputReport.OutputUnitSystem oUnitSystem)
    {
        this.UnitSystem = oUnitSystem;
    }

    public IxdeTec.OutputReport.OutputUnitSystem UnitSystem
    {
        get
        {
            return this._unitSystem;
        }
        private set
        {
            this._unitSystem = value;
        }
    }

    public override string ToString()
    {
        // AsIs takes its text from the string table instead of its enum name; every other value
        // prints its enum name.
        if (UnitSystem == IxdeTec.OutputReport.OutputUnitSystem.AsIs)
        {
            return StringTable.tne(61332);
        }
        return UnitSystem.ToString();
    }
}
