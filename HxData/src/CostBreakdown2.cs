/*
 * Collects the per-component prices of a quote, split into plate-pack items and shell items, and
 * renders them as breakdown text. ToString writes a header, then the shell lines from
 * GetShellInfo, then the base quote text, which is where the overridden GetPlatePackInfo can add
 * the plate lines after the base plate text. A component line is written only when its price is
 * set, so unset items drop out of the text. Some lines also carry a derived amount: the price
 * times Quantity for base and brackets, or times the thickness in millimetres for insulation,
 * sealant, frame and shell insulation.
 */
using System.Text;

internal sealed class CostBreakdown2 : PricedQuote
{
	/// <summary>
	/// Both info methods read this only after converting it to millimetres, and that figure
	/// multiplies the thickness-dependent lines; for example, 0.6 mm turns an insulation price into
	/// that price times 0.6.
	/// </summary>
	private Measurements.Length thickness;

	private Pricing plateBase;

	private Pricing plateInsulation;

	private Pricing plateFixings;

	private Pricing plateSealant;

	private Pricing plateGasket;

	private Pricing plateFrame;

	private Pricing plateBrackets;

	private Pricing plateLabels;

	private Pricing platePackaging;

	private Pricing shellBase;

	private Pricing shellInsulation;

	private Pricing shellFixings;

	private Pricing shellSealant;

	private Pricing shellGasket;

	private Pricing shellFrame;

	private Pricing shellBrackets;

	private Pricing shellLabels;

	private Pricing shellPackaging;

	private Pricing shellAccessories;

	public CostBreakdown2()
	{
	}

	// Superchanger items, set by AreaCalculator2 beside the frame and gasket prices it works out.
	public Pricing ShroudAdderPrice { get; set; }
	public Pricing ShroudLaborPrice { get; set; }
	public Pricing LFrameUnitPrice { get; set; }
	public Pricing FramePrice { get; set; }
	public Pricing[] GasketPrices { get; set; }
	public int NoOfGaskets { get; set; }
	public int NoOfLFrames { get; set; }

	public Measurements.Length Thickness
	{
		get
		{
			return thickness;
		}
		set
		{
			thickness = value;
		}
	}

	public Pricing PlateBase
	{
		get
		{
			return plateBase;
		}
		set
		{
			plateBase = value;
		}
	}

	public Pricing PlateInsulation
	{
		get
		{
			return plateInsulation;
		}
		set
		{
			plateInsulation = value;
		}
	}

	public Pricing PlateFixings
	{
		get
		{
			return plateFixings;
		}
		set
		{
			plateFixings = value;
		}
	}

	public Pricing PlateSealant
	{
		get
		{
			return plateSealant;
		}
		set
		{
			plateSealant = value;
		}
	}

	public Pricing PlateGasket
	{
		get
		{
			return plateGasket;
		}
		set
		{
			plateGasket = value;
		}
	}

	public Pricing PlateFrame
	{
		get
		{
			return plateFrame;
		}
		set
		{
			plateFrame = value;
		}
	}

	public Pricing PlateBrackets
	{
		get
		{
			return plateBrackets;
		}
		set
		{
			plateBrackets = value;
		}
	}

	public Pricing PlateLabels
	{
		get
		{
			return plateLabels;
		}
		set
		{
			plateLabels = value;
		}
	}

	public Pricing PlatePackaging
	{
		get
		{
			return platePackaging;
		}
		set
		{
			platePackaging = value;
		}
	}

	public Pricing ShellBase
	{
		get
		{
			return shellBase;
		}
		set
		{
			shellBase = value;
		}
	}

	public Pricing ShellInsulation
	{
		get
		{
			return shellInsulation;
		}
		set
		{
			shellInsulation = value;
		}
	}

	public Pricing ShellFixings
	{
		get
		{
			return shellFixings;
		}
		set
		{
			shellFixings = value;
		}
	}

	public Pricing ShellSealant
	{
		get
		{
			return shellSealant;
		}
		set
		{
			shellSealant = value;
		}
	}

	public Pricing ShellGasket
	{
		get
		{
			return shellGasket;
		}
		set
		{
			shellGasket = value;
		}
	}

	public Pricing ShellFrame
	{
		get
		{
			return shellFrame;
		}
		set
		{
			shellFrame = value;
		}
	}

	public Pricing ShellBrackets
	{
		get
		{
			return shellBrackets;
		}
		set
		{
			shellBrackets = value;
		}
	}

	public Pricing ShellLabels
	{
		get
		{
			return shellLabels;
		}
		set
		{
			shellLabels = value;
		}
	}

	public Pricing ShellPackaging
	{
		get
		{
			return shellPackaging;
		}
		set
		{
			shellPackaging = value;
		}
	}

	public Pricing ShellAccessories
	{
		get
		{
			return shellAccessories;
		}
		set
		{
			shellAccessories = value;
		}
	}

	/// <summary>
	/// The text is built in this order: the header, the shell lines, a blank line, the base quote
	/// text, then a final blank line. includeCost and currency are passed unchanged to every
	/// Pricing rendering.
	/// </summary>
	public override string ToString(bool includeCost, HxData.Model.Currency currency)
	{
		StringBuilder b = new StringBuilder();
		b.AppendLine(StringTable.GetText2(84046));
		GetShellInfo(b, includeCost, currency);
		b.AppendLine();
		b.AppendLine(base.ToString(includeCost, currency));
		b.AppendLine();
		return b.ToString();
	}

	/// <summary>
	/// The base plate text comes first, and a blank line separates it from the component lines
	/// below. A null price leaves that component out rather than printing it as zero.
	/// </summary>
	public override void GetPlatePackInfo(StringBuilder breakDownInfo, bool includeCost, HxData.Model.Currency currency)
	{
		base.GetPlatePackInfo(breakDownInfo, includeCost, currency);
		breakDownInfo.AppendLine();
		// Converted once up front so every thickness-scaled line uses the same millimetre value.
		double num = thickness.Convert(Measurements.LengthType.MilliMeter);
		if (plateBase != null)
		{
			// This line takes two arguments: the unit price, and that price times Quantity through
			// Pricing's multiply operator. For example, a quantity of 3 gives the unit price times
			// 3.0.
			breakDownInfo.AppendLine(string.Format(StringTable.GetText2(84052), plateBase.ToString(includeCost, currency), (plateBase * (double)Quantity).ToString(includeCost, currency)));
		}
		if (plateInsulation != null)
		{
			// This amount is scaled by the millimetre thickness rather than by Quantity, so it
			// follows the plate thickness, not the number of units.
			breakDownInfo.AppendLine(string.Format(StringTable.GetText2(84079), plateInsulation.ToString(includeCost, currency), (plateInsulation * num).ToString(includeCost, currency)));
		}
		if (plateFixings != null)
		{
			// Fixings, gasket, labels and packaging each print the single price only, with no
			// derived amount.
			breakDownInfo.AppendLine(string.Format(StringTable.GetText2(84103), plateFixings.ToString(includeCost, currency)));
		}
		if (plateSealant != null)
		{
			breakDownInfo.AppendLine(string.Format(StringTable.GetText2(84127), plateSealant.ToString(includeCost, currency), (plateSealant * num).ToString(includeCost, currency)));
		}
		if (plateGasket != null)
		{
			breakDownInfo.AppendLine(string.Format(StringTable.GetText2(84156), plateGasket.ToString(includeCost, currency)));
		}
		if (plateFrame != null)
		{
			breakDownInfo.AppendLine(string.Format(StringTable.GetText2(84185), plateFrame.ToString(includeCost, currency), (plateFrame * num).ToString(includeCost, currency)));
		}
		if (plateBrackets != null)
		{
			// Brackets use the same Quantity scaling as the base price.
			breakDownInfo.AppendLine(string.Format(StringTable.GetText2(84205), plateBrackets.ToString(includeCost, currency), (plateBrackets * (double)Quantity).ToString(includeCost, currency)));
		}
		if (plateLabels != null)
		{
			breakDownInfo.AppendLine(string.Format(StringTable.GetText2(84229), plateLabels.ToString(includeCost, currency)));
		}
		if (platePackaging != null)
		{
			breakDownInfo.AppendLine(string.Format(StringTable.GetText2(84253), platePackaging.ToString(includeCost, currency)));
		}
	}

	/// <summary>
	/// Writes the shell lines in a fixed order, each only when its price is set. Only the
	/// insulation line carries a derived amount, its price times the thickness in millimetres.
	/// ToString calls this before the base text, and it adds no blank line of its own.
	/// </summary>
	public void GetShellInfo(StringBuilder breakDownInfo, bool includeCost, HxData.Model.Currency currency)
	{
		// Computed even when shellInsulation is null, though the insulation line is the only one
		// that uses it.
		double num = thickness.Convert(Measurements.LengthType.MilliMeter);
		if (shellBase != null)
		{
			breakDownInfo.AppendLine(string.Format(StringTable.GetText2(84279), shellBase.ToString(includeCost, currency)));
		}
		if (shellInsulation != null)
		{
			breakDownInfo.AppendLine(string.Format(StringTable.GetText2(84310), shellInsulation.ToString(includeCost, currency), (shellInsulation * num).ToString(includeCost, currency)));
		}
		if (shellFixings != null)
		{
			breakDownInfo.AppendLine(string.Format(StringTable.GetText2(84335), shellFixings.ToString(includeCost, currency)));
		}
		if (shellSealant != null)
		{
			// Unlike the plate sealant line, this prints the price alone with no thickness-scaled
			// amount.
			breakDownInfo.AppendLine(string.Format(StringTable.GetText2(84363), shellSealant.ToString(includeCost, currency)));
		}
		if (shellGasket != null)
		{
			breakDownInfo.AppendLine(string.Format(StringTable.GetText2(84391), shellGasket.ToString(includeCost, currency)));
		}
		if (shellFrame != null)
		{
			breakDownInfo.AppendLine(string.Format(StringTable.GetText2(84418), shellFrame.ToString(includeCost, currency)));
		}
		if (shellBrackets != null)
		{
			breakDownInfo.AppendLine(string.Format(StringTable.GetText2(84447), shellBrackets.ToString(includeCost, currency)));
		}
		if (shellLabels != null)
		{
			breakDownInfo.AppendLine(string.Format(StringTable.GetText2(84478), shellLabels.ToString(includeCost, currency)));
		}
		if (shellPackaging != null)
		{
			breakDownInfo.AppendLine(string.Format(StringTable.GetText2(84506), shellPackaging.ToString(includeCost, currency)));
		}
		if (shellAccessories != null)
		{
			breakDownInfo.AppendLine(string.Format(StringTable.GetText2(84529), shellAccessories.ToString(includeCost, currency)));
		}
	}
}
