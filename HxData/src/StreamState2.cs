/*
 * Holds one stream state: a temperature, a vapour fraction and auxiliary data.
 */
using Measurements;

public class StreamState2
{
    public StreamState2() { }
    /// <summary>
    /// Leaves Auxiliary null; the internal setters let only this assembly change values.
    /// </summary>
    public StreamState2(Temperature temperature, VaporFraction vaporFraction) { StreamTemperature = temperature; StreamVaporFraction = vaporFraction; }
    #region Properties

    public Temperature StreamTemperature { get; internal set; }
    public VaporFraction StreamVaporFraction { get; internal set; }
    public AuxiliaryData Auxiliary { get; internal set; }

    #endregion
}
