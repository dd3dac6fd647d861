using Measurements;

/// <summary>
/// The construction answer under the names the results window (ExchangerDataForm) reads: its
/// nozzles as the fittings, the dry and flooded weights per unit, the full model name and the
/// total price as the list price.
/// </summary>
public partial class CalcState
{
    public NozzleCollection Fittings { get { return NozzleList; } }

    public Mass ProductMass { get { return WeightPerUnit; } }

    public Mass FeedMass { get { return FloodedWeightPerUnit; } }

    public Pricing ListPrice { get { return TotalPrice; } }

    /// <summary>
    /// The nozzles' price on one side: the weld-in ones (true) or the others (false).
    /// </summary>
    public Pricing2 GetSidePricing(bool weldInOnly)
    {
        return SumNozzlePrices(weldInOnly);
    }

    public string GetLongDescription(bool isDorrevia, bool isCybeRa)
    {
        return GetFullModelName(isDorrevia, isCybeRa);
    }
}
