using System.Collections.Generic;

/// <summary>
/// The members of ExchangerResult whose types come with the thermal solver's files.
/// </summary>
public partial class ExchangerResult
{
    internal List<StreamState[]> Cells { get; set; }
    internal List<StreamState[]> wnz { get { return Cells; } set { Cells = value; } }
    internal ResistanceSet Resistances { get; set; }
    internal ResistanceSet wny { get { return Resistances; } set { Resistances = value; } }
}
