/// <summary>
/// The platecoil request as the report options (ReportOptionsForm) read it: the product text it
/// carries (the certification typed on the platecoil form) and whether it is a catalogue request
/// built from a listed platecoil without a thermal run.
/// </summary>
public partial class CalculationInput
{
    public string ProductKey { get { return Certification; } }

    public bool MeshingEnabled { get { return IsPlatecoilRequest; } }
}
