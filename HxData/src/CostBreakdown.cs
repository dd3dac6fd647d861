/*
 * Builds a text cost breakdown of an exchanger that has a plate pack and a shell, adding
 * per-component price lines to what ExchangerSummary produces. ToString writes a "Shell" heading,
 * then the shell lines from GetShellInfo, then the base summary text. GetPlatePackInfo overrides
 * the base plate-pack section and appends plate component lines after it. Both sections take
 * PlateLength, converted to millimetres, as the multiplier for components priced by length.
 */
using System.Text;

internal sealed class CostBreakdown : ExchangerSummary
{
	#region Constructors (1) 

	public CostBreakdown() { }

	#endregion Constructors 

	#region Properties (20) 

	/// <summary>
	/// Both GetPlatePackInfo and GetShellInfo convert this to millimetres on every call, even when
	/// no length-priced component is set.
	/// </summary>
	public Measurements.Length PlateLength { get; set; }
	/// <summary>
	/// Each Pricing2 component is optional: when it is null, its line is left out of the breakdown,
	/// and nothing else is printed in its place.
	/// </summary>
	public Pricing2 PlateGasket { get; set; }
	public Pricing2 PlateBracket { get; set; }
	public Pricing2 PlateScrews { get; set; }
	public Pricing2 PlateClamp { get; set; }
	public Pricing2 PlateSeal { get; set; }
	public Pricing2 PlateSpacer { get; set; }
	public Pricing2 PlatePanel { get; set; }
	public Pricing2 PlateGrommet { get; set; }
	public Pricing2 PlateCover { get; set; }
	public Pricing2 ShellCore { get; set; }
	public Pricing2 ShellLiner { get; set; }
	public Pricing2 ShellGasket { get; set; }
	public Pricing2 ShellBolt { get; set; }
	public Pricing2 ShellSeal { get; set; }
	public Pricing2 ShellClamp { get; set; }
	public Pricing2 ShellFlange { get; set; }
	public Pricing2 ShellNozzle { get; set; }
	public Pricing2 ShellDrain { get; set; }
	public Pricing2 ShellVent { get; set; }

	#endregion Properties 
	
	#region Other methods (3) 

	// Public methods (3) 

	public override string ToString(bool includeCost, HxData.Model.Currency currency)
	{
		// The shell section comes first, then the base summary text, with a blank line after each.
		StringBuilder breakDown = new StringBuilder();

		breakDown.AppendLine("Shell");
		GetShellInfo(breakDown, includeCost, currency);
		breakDown.AppendLine();
		breakDown.AppendLine(base.ToString(includeCost, currency));
		breakDown.AppendLine();
		
		return breakDown.ToString();
	}

	public override void GetPlatePackInfo(StringBuilder breakDownInfo, bool includeCost, HxData.Model.Currency currency)
	{
		// The base plate-pack lines come first, and a blank line separates them from the component
		// lines below.
		base.GetPlatePackInfo(breakDownInfo, includeCost, currency);
		breakDownInfo.AppendLine();

		// A plate length of 0.85 m converts to 850, so the bracket, clamp and spacer totals are
		// each component multiplied by 850.
		double length = this.PlateLength.Convert(Measurements.LengthType.MilliMeter);
		// Gasket and panel lines show the component and then its product with PlateCount, because
		// these are counted per plate rather than per unit of length.
		if (this.PlateGasket != null)
		{
			breakDownInfo.AppendLine(string.Format("Plate Gasket: {0} - {1}", this.PlateGasket.ToString(includeCost, currency),
			(this.PlateGasket * (double)this.PlateCount).ToString(includeCost, currency)));
		}
		if (this.PlateBracket != null)
		{
			breakDownInfo.AppendLine(string.Format("Plate Bracket: {0} - {1}", this.PlateBracket.ToString(includeCost, currency),
			(this.PlateBracket * length).ToString(includeCost, currency)));
		}
		if (this.PlateScrews != null)
		{
			// Screws, seal, grommet and cover print only the component itself, with no derived
			// second figure.
			breakDownInfo.AppendLine(string.Format("Plate Screws: {0}", this.PlateScrews.ToString(includeCost, currency)));
		}
		if (this.PlateClamp != null)
		{
			breakDownInfo.AppendLine(string.Format("Plate Clamp: {0} - {1}", this.PlateClamp.ToString(includeCost, currency),
			(this.PlateClamp * length).ToString(includeCost, currency)));
		}
		if (this.PlateSeal != null)
		{
			breakDownInfo.AppendLine(string.Format("Plate Seal: {0}", this.PlateSeal.ToString(includeCost, currency)));
		}
		if (this.PlateSpacer != null)
		{
			breakDownInfo.AppendLine(string.Format("Plate Spacer: {0} - {1}", this.PlateSpacer.ToString(includeCost, currency),
			(this.PlateSpacer * length).ToString(includeCost, currency)));
		}
		if (this.PlatePanel != null)
		{
			breakDownInfo.AppendLine(string.Format("Plate Panel: {0} - {1}", this.PlatePanel.ToString(includeCost, currency),
			(this.PlatePanel * (double)this.PlateCount).ToString(includeCost, currency)));
		}
		if (this.PlateGrommet != null)
		{
			breakDownInfo.AppendLine(string.Format("Plate Grommet: {0}", this.PlateGrommet.ToString(includeCost, currency)));
		}
		if (this.PlateCover != null)
		{
			breakDownInfo.AppendLine(string.Format("Plate Cover: {0}", this.PlateCover.ToString(includeCost, currency)));
		}
	}

	public void GetShellInfo(StringBuilder breakDownInfo, bool includeCost, HxData.Model.Currency currency)
	{
		// Uses the same millimetre conversion of PlateLength as the plate section, so plate and
		// shell length-based figures share one multiplier.
		double length = this.PlateLength.Convert(Measurements.LengthType.MilliMeter);
		if (this.ShellCore != null)
		{
			breakDownInfo.AppendLine(string.Format("Shell Core: {0}", this.ShellCore.ToString(includeCost, currency)));
		}
		// The liner is the only shell component with a second figure, its product with the plate
		// length in millimetres. Every other shell line shows only the component.
		if (this.ShellLiner != null)
		{
			breakDownInfo.AppendLine(string.Format("Shell Liner: {0} - {1}", this.ShellLiner.ToString(includeCost, currency),
			(this.ShellLiner * length).ToString(includeCost, currency)));
		}
		if (this.ShellGasket != null)
		{
			breakDownInfo.AppendLine(string.Format("Shell Gasket: {0}", this.ShellGasket.ToString(includeCost, currency)));
		}
		if (this.ShellBolt != null)
		{
			breakDownInfo.AppendLine(string.Format("Shell Bolt: {0}", this.ShellBolt.ToString(includeCost, currency)));
		}
		if (this.ShellSeal != null)
		{
			breakDownInfo.AppendLine(string.Format("Shell Seal: {0}", this.ShellSeal.ToString(includeCost, currency)));
		}
		if (this.ShellClamp != null)
		{
			breakDownInfo.AppendLine(string.Format("Shell Clamp: {0}", this.ShellClamp.ToString(includeCost, currency)));
		}
		if (this.ShellFlange != null)
		{
			breakDownInfo.AppendLine(string.Format("Shell Flange: {0}", this.ShellFlange.ToString(includeCost, currency)));
		}
		if (this.ShellNozzle != null)
		{
			breakDownInfo.AppendLine(string.Format("Shell Nozzle: {0}", this.ShellNozzle.ToString(includeCost, currency)));
		}
		if (this.ShellDrain != null)
		{
			breakDownInfo.AppendLine(string.Format("Shell Drain: {0}", this.ShellDrain.ToString(includeCost, currency)));
		}
		if (this.ShellVent != null)
		{
			breakDownInfo.AppendLine(string.Format("Shell Vent: {0}", this.ShellVent.ToString(includeCost, currency)));
		}
	}

	#endregion Other methods 
}
