/*
 * Wraps an OutputUnitSystem value fixed at construction and supplies display text for it through
 * ToString.
 */
using OutputReport = IxdeTec.OutputReport;

internal sealed class UnitSystemHolder
{
    OutputReport.OutputUnitSystem MyUnitSystem;

    public UnitSystemHolder(OutputReport.OutputUnitSystem s)
    {

        this.MyUnitSystem = s;
    }

    public OutputReport.OutputUnitSystem UnitSystem
    {
        get
        {
            return MyUnitSystem;
        }
        private set
        {
            MyUnitSystem = value;
        }
    }

    public override string ToString()
    {
        // AsIs gets a descriptive label; every other value shows its enum name.
        if (UnitSystem == OutputReport.OutputUnitSystem.AsIs)
            return "As-Is (Export Inputs)";
        else
            return UnitSystem.ToString();
    }

}
