/// <summary>
/// A nozzle position on the exchanger data sheet (NozzleLabel): the flange fitted there, the
/// report parts it appears in and its position number (1 to 8).
/// </summary>
public interface EditableControl
{
    FlangeSpec Nozzle { get; set; }

    ReportFlags Parts { get; set; }

    int Selection { get; set; }
}
