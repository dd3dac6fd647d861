/// <summary>
/// The superchanger's cost breakdown in Pricing2 (CostBreakdown2's lines under the summary
/// ConstructionQuote.Breakdown holds): frame, gaskets, L-frames and shroud beside the plate pack
/// and nozzles. The calculators set the lines under their short names (wiu..wja).
/// </summary>
internal sealed class CostLine : ExchangerSummary
{
	public Pricing2 FramePrice { get; set; }
	public int NoOfGaskets { get; set; }
	public Pricing2[] GasketPrices { get; set; }
	public Pricing2 LFrameUnitPrice { get; set; }
	public int NoOfLFrames { get; set; }
	public Pricing2 ShroudAdderPrice { get; set; }
	public Pricing2 ShroudLaborPrice { get; set; }

	/// <summary>
	/// The total, and the flooded-weight cost per plate that GetBreakDownInfo takes off it.
	/// </summary>
	public Pricing2 TotalCost { get; set; }
	public Pricing2 FloodedWeightCost { get; set; }
	public int FloodedNoOfPlates { get; set; }

	public Pricing2 wiu { get { return FramePrice; } set { FramePrice = value; } }
	public int wiv { get { return NoOfGaskets; } set { NoOfGaskets = value; } }
	public Pricing2[] wiw { get { return GasketPrices; } set { GasketPrices = value; } }
	public Pricing2 wix { get { return LFrameUnitPrice; } set { LFrameUnitPrice = value; } }
	public int wiy { get { return NoOfLFrames; } set { NoOfLFrames = value; } }
	public Pricing2 wiz { get { return ShroudAdderPrice; } set { ShroudAdderPrice = value; } }
	public Pricing2 wja { get { return ShroudLaborPrice; } set { ShroudLaborPrice = value; } }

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
