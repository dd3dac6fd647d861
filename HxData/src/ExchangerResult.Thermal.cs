using System.Collections.Generic;

/// <summary>
/// The members of ExchangerResult whose types come with the thermal solver's files.
/// </summary>
public partial class ExchangerResult
{
    internal List<StreamState[]> Cells { get; set; }
    internal ResistanceSet Resistances { get; set; }
}
