/// <summary>
/// The superchanger's cost breakdown in Pricing2 (CostBreakdown2's lines under the summary
/// ConstructionQuote.Breakdown holds): the gasket count beside the plate pack and nozzles.
/// </summary>
internal sealed class CostLine : ExchangerSummary
{
	public int NoOfGaskets { get; set; }

	/// <summary>
	/// The total, and the flooded-weight cost per plate that GetBreakDownInfo takes off it.
	/// </summary>
	public Pricing2 TotalCost { get; set; }
	public Pricing2 FloodedWeightCost { get; set; }
	public int FloodedNoOfPlates { get; set; }

	/// <summary>
	/// A copy with its own nozzle list, so a change to the copy's totals leaves this one as it is.
	/// </summary>
	public CostLine Clone()
	{
		var copy = (CostLine)MemberwiseClone();
		copy.NozzleCosts = new System.Collections.Generic.Dictionary<Common.NozzleFlow, Pricing2>(NozzleCosts);
		return copy;
	}
}
