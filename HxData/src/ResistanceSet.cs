using System.Collections.Generic;

/// <summary>
/// The per-cell resistance values of a cell-by-cell rating (ExchangerCell): one value per cell,
/// seeded with the convergence tolerances and revised on each pass.
/// </summary>
internal sealed class ResistanceSet
{
    public List<double> Tolerances { get; set; }
}
