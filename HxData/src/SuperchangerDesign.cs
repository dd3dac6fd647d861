/*
 * Holds the construction choices for one superchanger design (frame assembly, gaskets, L-frames, A
 * dimensions and the frame, L-frame and shroud prices) and turns them into model names and
 * lengths. A design is built from a SuperchangerAnswer, and CreateConstructionAnswer writes the
 * same fields back into a new answer. The name methods split ModelComb.nominalModel at '-' and
 * join its parts with the frame's pressure class and support type labels, the plate count and a
 * channel description from DescribeOutputChannels. The length methods combine the frame's B, C and
 * guide bar dimensions with nozzle projections.
 */
using HxRemoting.Output.v2;
using Measurements;
using System;
using System.Linq;

public class SuperchangerDesign : CalcState
{
	private FrameAssembly frame;

	private Pricing framePrice;

	private HxData.Model.GasketMatlCode[] gasket;

	private int noOfGaskets;

	private HxData.Model.ModelLFrame lFrame;

	private Pricing lFramePrice;

	private int noOfLFrames;

	private Length aDimMin;

	private Length aDimMax;

	private Length aDim;

	private Length looseDimension;

	private Pricing shroudPrice;

	// Item prices AreaCalculator2 hands on with the design.
	internal CostBreakdown2 CostBreakdown { get; set; }

	/// <summary>
	/// Every name, suffix and length method reads this property, so it must be set first; the
	/// parameterless constructor leaves it unset.
	/// </summary>
	public FrameAssembly Frame
	{
		get
		{
			return this.frame;
		}
		set
		{
			this.frame = value;
		}
	}

	public Pricing FramePrice
	{
		get
		{
			return this.framePrice;
		}
		set
		{
			this.framePrice = value;
		}
	}

	public HxData.Model.GasketMatlCode[] Gasket
	{
		get
		{
			return this.gasket;
		}
		set
		{
			this.gasket = value;
		}
	}

	public int NoOfGaskets
	{
		get
		{
			return this.noOfGaskets;
		}
		set
		{
			this.noOfGaskets = value;
		}
	}

	public HxData.Model.ModelLFrame LFrame
	{
		get
		{
			return this.lFrame;
		}
		set
		{
			this.lFrame = value;
		}
	}

	public Pricing LFramePrice
	{
		get
		{
			return this.lFramePrice;
		}
		set
		{
			this.lFramePrice = value;
		}
	}

	public int NoOfLFrames
	{
		get
		{
			return this.noOfLFrames;
		}
		set
		{
			this.noOfLFrames = value;
		}
	}

	public Length ADimMin
	{
		get
		{
			return this.aDimMin;
		}
		set
		{
			this.aDimMin = value;
		}
	}

	public Length ADimMax
	{
		get
		{
			return this.aDimMax;
		}
		set
		{
			this.aDimMax = value;
		}
	}

	public Length ADim
	{
		get
		{
			return this.aDim;
		}
		set
		{
			this.aDim = value;
		}
	}

	public Length LooseDimension
	{
		get
		{
			return this.looseDimension;
		}
		set
		{
			this.looseDimension = value;
		}
	}

	/// <summary>
	/// CreateConstructionAnswer calls ToComponentPricing on this, on FramePrice and on LFramePrice,
	/// so all three must be set before it runs; the parameterless constructor sets only
	/// LFramePrice.
	/// </summary>
	public Pricing ShroudPrice
	{
		get
		{
			return this.shroudPrice;
		}
		set
		{
			this.shroudPrice = value;
		}
	}

	// The A dimensions and lengths under the names the edit form, the reports and the sketch read.
	public Length MinDimension { get { return ADimMin; } set { ADimMin = value; } }

	public Length MaxDimension { get { return ADimMax; } set { ADimMax = value; } }

	public Length Dimension { get { return ADim; } set { ADim = value; } }

	/// <summary>
	/// Both methods recompute on each call from the current Frame and NozzleList, so they follow
	/// any later change to either.
	/// </summary>
	public Length GetOverallLength() { return CalculateTotalLength(); }

	public Length GetLooseLength() { return CalculateBaseLength(); }

	// Two gasket slots (one a side) and a zero L-frame price, which a design without L-frames keeps.
	public SuperchangerDesign()
	{
		this.Gasket = new HxData.Model.GasketMatlCode[2];
		this.LFramePrice = new Pricing();
	}

	/// <summary>
	/// Frame and the two prices are rebuilt as new objects, but Gasket is assigned by reference, so
	/// the design and the answer share one array and an edit to either shows in both.
	/// </summary>
	public SuperchangerDesign(SuperchangerAnswer answer)
		: base(answer)
	{
		this.ADim = answer.ADim;
		this.Frame = new FrameAssembly(answer.Frame);
		this.FramePrice = new Pricing(answer.FramePricePerUnit);
		this.LFramePrice = new Pricing(answer.LFramePricePerUnit);
		this.Gasket = answer.Gasket;
		this.NoOfGaskets = answer.NoOfGaskets;
		this.LFrame = answer.LFrame;
		this.LooseDimension = answer.LooseDimension;
		this.NoOfLFrames = answer.NoOfLFrames;
		this.ADimMin = answer.ADimMin;
		this.ADimMax = answer.ADimMax;
		// A missing shroud price becomes a fresh Pricing, so ShroudPrice is never null after this
		// constructor.
		this.ShroudPrice = ((answer.ShroudPricePerUnit != null) ? new Pricing(answer.ShroudPricePerUnit) : new Pricing());
	}

	static SuperchangerDesign()
	{
		// The runtime runs a static constructor once, before the first instance is made or any
		// static member is used, so this call comes before anything else in the class.
		Bootstrapper.tew();
	}

	public override string GetFullModelName(bool isBranded, bool isCybera)
	{
		string nominalModel = ModelComb.nominalModel;
		// For a nominalModel of "AB-C", array[0] is "AB" and array[1] is "C"; the unbranded and
		// Cybera formats read array[1], so they need at least one '-' in the model.
		string[] array = nominalModel.Split('-');
		string pressureClassCode = this.Frame.PressureClassCode.label;
		string supportTypeCode = this.Frame.SupportTypeCode.label;
		// The support type label is appended to the pressure class label unless it equals text
		// 3536, in which case only the pressure class label is used.
		string text = pressureClassCode + ((supportTypeCode != StringTable.GetText2(3536)) ? supportTypeCode : "");
		if (!isBranded)
		{
			return string.Format(StringTable.GetText2(84559), array[0], text, array[1]);
		}
		// If no Cybera prefix matches, control falls through to the generic format at the end.
		if (isCybera)
		{
			if (array[0].StartsWith(StringTable.GetText2(84571)))
			{
				// Splitting at 'G' and taking the first character of the second piece picks the
				// character right after the first 'G': "XG7" gives "7". The prefix must therefore
				// contain a 'G' with at least one character after it.
				string[] array2 = array[0].Split('G');
				if (!(array[1] == StringTable.GetText2(84574)))
				{
					return string.Format(StringTable.GetText2(84578), StringTable.GetText2(10202) + array2[1].First(), text, array[1]);
				}
				// When the part after '-' equals text 84574, text 84590 takes its place in the
				// name.
				return string.Format(StringTable.GetText2(84578), StringTable.GetText2(10202) + array2[1].First(), text, StringTable.GetText2(84590));
			}
			if (array[0].StartsWith(StringTable.GetText2(84594)))
			{
				string[] array3 = array[0].Split('G');
				return string.Format(StringTable.GetText2(84578), StringTable.GetText2(10202) + array3[1].First(), text, array[1]);
			}
			if (array[0].StartsWith(StringTable.GetText2(84597)))
			{
				return string.Format(StringTable.GetText2(84578), StringTable.GetText2(84600), text, array[1]);
			}
		}
		// Branded non-Cybera names, and Cybera names whose prefix matches none of the three
		// checks, use the whole nominalModel and the frame code.
		return string.Format(StringTable.GetText2(2359), nominalModel, text);
	}

	public override string GetLongModelName(bool isDorrevia, bool isCybera, ModelOutput output, bool isHvacMode, HxData.Model.ProductionLocations userProfileLocation)
	{
		string nominalModel = ModelComb.nominalModel;
		string[] array = nominalModel.Split('-');
		string text = string.Empty;
		string pressureClassCode = this.Frame.PressureClassCode.label;
		string supportTypeCode = this.Frame.SupportTypeCode.label;
		// Plate thickness times ten, rounded to an integer: a thickness of 0.6 gives 6 and 1.0
		// gives 10.
		int num = Convert.ToInt32(PlateThickness.thickness * 10.0);
		string text2 = pressureClassCode + ((supportTypeCode != StringTable.GetText2(3536)) ? supportTypeCode : "");
		if (isDorrevia)
		{
			if (num == 10)
			{
				// In this branch a value of 10 is written as 0; any other value passes through
				// unchanged.
				num = 0;
			}
			text = string.Format(StringTable.GetText2(84603), array[0], DescribeOutputChannels(output), num);
			// The second format wraps the first result, adding the pressure and support code,
			// base.PlateCount and the part after the '-'.
			text = string.Format(StringTable.GetText2(84619), text, text2, base.PlateCount, array[1]);
		}
		else if (isCybera)
		{
			// If none of the three prefixes match, text stays empty, and because the Vanersborg
			// suffix is skipped for Cybera the method then returns an empty string.
			if (array[0].StartsWith(StringTable.GetText2(84571)))
			{
				string[] array2 = array[0].Split('G');
				// Same character-after-'G' rule as in GetFullModelName, followed by text 3506 and
				// the frame code.
				string prefix = StringTable.GetText2(10202) + array2[1].First() + StringTable.GetText2(3506) + text2;
				if (array[1] == StringTable.GetText2(84574))
				{
					text = string.Format(StringTable.GetText2(84635), prefix, StringTable.GetText2(84590) + DescribeOutputChannels(output), base.PlateCount);
				}
				else
				{
					text = string.Format(StringTable.GetText2(84635), prefix, array[1] + DescribeOutputChannels(output), base.PlateCount);
				}
			}
			else if (array[0].StartsWith(StringTable.GetText2(84594)))
			{
				string[] array3 = array[0].Split('G');
				string prefix = StringTable.GetText2(10202) + array3[1].First() + StringTable.GetText2(3506) + text2;
				text = string.Format(StringTable.GetText2(84635), prefix, array[1] + DescribeOutputChannels(output), base.PlateCount);
			}
			else if (array[0].StartsWith(StringTable.GetText2(84597)))
			{
				text = string.Format(StringTable.GetText2(84635), StringTable.GetText2(84647) + text2, array[1] + DescribeOutputChannels(output), base.PlateCount);
			}
		}
		else
		{
			// Format 84578 is used twice: first to build the base name from the nominal model,
			// channel description and thickness value, then again to wrap that result.
			text = string.Format(StringTable.GetText2(84578), nominalModel, DescribeOutputChannels(output), num);
			// HVAC mode leaves out the pressure and support code and base.PlateCount.
			if (!isHvacMode)
			{
				text = string.Format(StringTable.GetText2(84578), text, text2, base.PlateCount);
			}
		}
		// Only Vanersborg users get the extra suffix, and never for Cybera.
		if (userProfileLocation == HxData.Model.ProductionLocations.Vanersborg)
		{
			if (!isCybera)
			{
				// Appends text 3506 and the location description of the output's input to whatever
				// name the branches above produced.
				text = text + StringTable.GetText2(3506) + output.Input.LocationDescription;
			}
		}
		return text;
	}

	public override string GetModelSuffix()
	{
		return this.Frame.SupportTypeCode.label;
	}

	/// <summary>
	/// This maps the channel types in use to one text from the string table. Counts come from NoOfChannels
	/// and names from ChannelName of the entries at HotSideIndex and ComplementSideIndex. Which rule applies depends on the nominal
	/// model.
	/// </summary>
	public static string DescribeOutputChannels(ModelOutput output)
	{
		string result = string.Empty;
		string nominalModel = output.Selection.ModelComb.nominalModel;
		// Only entries 0 and 1 of NoOfChannels and ChannelName are read on each side, so each side
		// needs at least two of each.
		int num = output.Performance.Sides[output.Input.HotSideIndex].NoOfChannels[0];
		int num2 = output.Performance.Sides[output.Input.HotSideIndex].NoOfChannels[1];
		string text = output.Performance.Sides[output.Input.HotSideIndex].ChannelName[0];
		string text2 = output.Performance.Sides[output.Input.HotSideIndex].ChannelName[1];
		int num3 = output.Performance.Sides[output.Input.ComplementSideIndex].NoOfChannels[0];
		int num4 = output.Performance.Sides[output.Input.ComplementSideIndex].NoOfChannels[1];
		string text3 = output.Performance.Sides[output.Input.ComplementSideIndex].ChannelName[0];
		string text4 = output.Performance.Sides[output.Input.ComplementSideIndex].ChannelName[1];
		// For these two models, the flags from all four entries (two per side) are ORed together
		// through AddChannelSides.
		if (string.Equals(nominalModel, StringTable.GetText2(84651)) || string.Equals(nominalModel, StringTable.GetText2(84659)))
		{
			ChannelSides sides = ChannelSides.None;
			sides = AddChannelSides(sides, num, text);
			sides = AddChannelSides(sides, num2, text2);
			sides = AddChannelSides(sides, num3, text3);
			sides = AddChannelSides(sides, num4, text4);
			// Both is tested first because a Both value also passes the Primary and Secondary
			// tests. For example, one entry named 10219 and another named 9854 give 1 | 2 = 3,
			// which selects text 12520.
			if ((sides & ChannelSides.Both) == ChannelSides.Both)
			{
				result = StringTable.GetText2(12520);
			}
			else if ((sides & ChannelSides.Primary) == ChannelSides.Primary)
			{
				result = StringTable.GetText2(10219);
			}
			else if ((sides & ChannelSides.Secondary) == ChannelSides.Secondary)
			{
				result = StringTable.GetText2(9854);
			}
			else
			{
				result = StringTable.GetText2(84667);
			}
		}
		else if (string.Equals(nominalModel, StringTable.GetText2(84669)) || string.Equals(nominalModel, StringTable.GetText2(84675)) || string.Equals(nominalModel, StringTable.GetText2(84681)) || string.Equals(nominalModel, StringTable.GetText2(84687)) || string.Equals(nominalModel, StringTable.GetText2(84695)) || string.Equals(nominalModel, StringTable.GetText2(84703)) || string.Equals(nominalModel, StringTable.GetText2(84711)) || string.Equals(nominalModel, StringTable.GetText2(84719)) || string.Equals(nominalModel, StringTable.GetText2(84727)) || string.Equals(nominalModel, StringTable.GetText2(84735)) || string.Equals(nominalModel, StringTable.GetText2(84743)) || string.Equals(nominalModel, StringTable.GetText2(84751)) || string.Equals(nominalModel, StringTable.GetText2(84759)))
		{
			// Only the HotSideIndex entry is checked here. A name counts only when its count is positive,
			// and the first prefix that matches wins, so the order of these checks matters.
			if ((num > 0 && text.StartsWith(StringTable.GetText2(9854))) || (num2 > 0 && text2.StartsWith(StringTable.GetText2(9854))))
			{
				result = StringTable.GetText2(9854);
			}
			else if ((num > 0 && text.StartsWith(StringTable.GetText2(54945))) || (num2 > 0 && text2.StartsWith(StringTable.GetText2(54945))))
			{
				result = StringTable.GetText2(54945);
			}
			else if ((num > 0 && text.StartsWith(StringTable.GetText2(10225))) || (num2 > 0 && text2.StartsWith(StringTable.GetText2(10225))))
			{
				result = StringTable.GetText2(10225);
			}
			else
			{
				result = StringTable.GetText2(84667);
			}
		}
		else if (string.Equals(nominalModel, StringTable.GetText2(84767)) || string.Equals(nominalModel, StringTable.GetText2(84775)) || string.Equals(nominalModel, StringTable.GetText2(84783)) || string.Equals(nominalModel, StringTable.GetText2(84791)) || string.Equals(nominalModel, StringTable.GetText2(84799)))
		{
			// Counts are summed per prefix over indices 0 and 1 directly, so Sides and
			// ChnlConstantNames need at least two entries each.
			int num5 = 0;
			int num6 = 0;
			int num7 = 0;
			for (int i = 0; i <= 1; i++)
			{
				for (int j = 0; j <= 1; j++)
				{
					if (output.Performance.ChnlCombination.ChnlConstantNames[i][j].StartsWith(StringTable.GetText2(10219)))
					{
						num5 += output.Performance.Sides[i].NoOfChannels[j];
					}
					else if (output.Performance.ChnlCombination.ChnlConstantNames[i][j].StartsWith(StringTable.GetText2(36780)))
					{
						num6 += output.Performance.Sides[i].NoOfChannels[j];
					}
					else if (output.Performance.ChnlCombination.ChnlConstantNames[i][j].StartsWith(StringTable.GetText2(9854)))
					{
						num7 += output.Performance.Sides[i].NoOfChannels[j];
					}
				}
			}
			// A text is chosen only when exactly one prefix group has a positive total; mixed
			// totals or all-zero totals leave result as string.Empty.
			if (num5 > 0 && num6 == 0 && num7 == 0)
			{
				result = StringTable.GetText2(10219);
			}
			else if (num5 == 0 && num6 > 0 && num7 == 0)
			{
				result = StringTable.GetText2(36780);
			}
			else if (num5 == 0 && num6 == 0 && num7 > 0)
			{
				result = StringTable.GetText2(9854);
			}
		}
		else
		{
			// Any other model uses prefix matching through AddPassSides instead of the exact names
			// used by AddChannelSides.
			PassSides passes = PassSides.None;
			passes = AddPassSides(passes, num, text);
			passes = AddPassSides(passes, num2, text2);
			passes = AddPassSides(passes, num3, text3);
			passes = AddPassSides(passes, num4, text4);
			// Both bits are set when one entry starts with 10219 and another with 36780, or when
			// any counted entry starts with 9854; either case yields text 9854 rather than one of
			// the single-side texts.
			if ((passes & (PassSides.Primary | PassSides.Secondary)) == (PassSides.Primary | PassSides.Secondary))
			{
				result = StringTable.GetText2(9854);
			}
			else if ((passes & PassSides.Primary) == PassSides.Primary)
			{
				result = StringTable.GetText2(10219);
			}
			else if ((passes & PassSides.Secondary) == PassSides.Secondary)
			{
				result = StringTable.GetText2(36780);
			}
			else
			{
				result = StringTable.GetText2(84667);
			}
		}
		return result;
	}

	/// <summary>
	/// Names must match exactly, and an entry with a zero or negative count adds nothing. Four
	/// names and text 36780 set Both, while 10219 sets only Primary and 9854 only Secondary. An
	/// unmatched name leaves the flags unchanged.
	/// </summary>
	private static ChannelSides AddChannelSides(ChannelSides sides, int count, string channel)
	{
		if (count > 0)
		{
			if (channel == StringTable.GetText2(84807))
			{
				sides |= ChannelSides.Both;
			}
			else if (channel == StringTable.GetText2(12520))
			{
				sides |= ChannelSides.Both;
			}
			else if (channel == StringTable.GetText2(84810))
			{
				sides |= ChannelSides.Both;
			}
			else if (channel == StringTable.GetText2(84665))
			{
				sides |= ChannelSides.Both;
			}
			else if (channel == StringTable.GetText2(10219))
			{
				sides |= ChannelSides.Primary;
			}
			else if (channel == StringTable.GetText2(9854))
			{
				sides |= ChannelSides.Secondary;
			}
			else if (channel == StringTable.GetText2(36780))
			{
				sides |= ChannelSides.Both;
			}
		}
		return sides;
	}

	/// <summary>
	/// Matches by prefix, testing 10219, then 36780, then 9854, and stopping at the first match.
	/// Unlike AddChannelSides, 36780 here sets only Secondary and 9854 sets both bits.
	/// </summary>
	private static PassSides AddPassSides(PassSides passes, int count, string channel)
	{
		if (count > 0)
		{
			if (channel.StartsWith(StringTable.GetText2(10219)))
			{
				passes |= PassSides.Primary;
			}
			else if (channel.StartsWith(StringTable.GetText2(36780)))
			{
				passes |= PassSides.Secondary;
			}
			else if (channel.StartsWith(StringTable.GetText2(9854)))
			{
				passes |= PassSides.Primary | PassSides.Secondary;
			}
		}
		return passes;
	}

	/// <summary>
	/// At WichitaFalls, the starting length is the largest projection among nozzles at S1 to S4, less 2 in
	/// when positive. For example, 10 in gives 8 in. Elsewhere the starting length is left as
	/// constructed.
	/// </summary>
	public Length CalculateTotalLength()
	{
		Length length = new Length();
		NozzleFilter filter = new NozzleFilter();
		filter.locations = new Common.NozzleLocation[4]
		{
			Common.NozzleLocation.S1,
			Common.NozzleLocation.S2,
			Common.NozzleLocation.S3,
			Common.NozzleLocation.S4
		};
		if (ProductionLocation.Location == HxData.Model.ProductionLocations.WichitaFalls)
		{
			// DefaultIfEmpty supplies a new Length when no nozzle sits at S1 to S4, so Max has a
			// value to return instead of failing on an empty sequence.
			length = this.NozzleList.Where(filter.MatchesLocation).Select((Nozzle2 nozzle) => nozzle.Projection).DefaultIfEmpty(new Length()).Max();
			if (length.Value > 0.0)
			{
				length -= new Length(LengthType.Inch, 2.0);
			}
		}
		// When both B and C are positive, a positive nozzle length is added to B, so B = 30 in and
		// a projection of 10 in (reduced to 8 in) give 38 in; otherwise C is returned as it is. If
		// B or C is not positive, the total is the upper guide bar length plus the stationary
		// frame thickness plus the nozzle length.
		if (this.Frame.CDimension > new Length(LengthType.Meter, 0.0) && this.Frame.BDimension > new Length(LengthType.Meter, 0.0))
		{
			if (length.Value > 0.0)
			{
				return this.Frame.BDimension + length;
			}
			return this.Frame.CDimension;
		}
		return this.Frame.UpperGuideBarLength + this.Frame.StatFrameThickness + length;
	}

	public Length CalculateBaseLength()
	{
		// If B is not positive, the loose length is the upper guide bar length plus 2 in, so a 40
		// in bar gives 42 in; otherwise B is returned.
		if (!(this.Frame.BDimension > new Length(LengthType.Meter, 0.0)))
		{
			return this.Frame.UpperGuideBarLength + new Length(LengthType.Inch, 2.0);
		}
		return this.Frame.BDimension;
	}

	public override ConstructionAnswer CreateConstructionAnswer()
	{
		// Mirrors the answer constructor field by field, so the two must be kept in step; the
		// Gasket array is again shared by reference rather than copied.
		SuperchangerAnswer superchangerAnswer = new SuperchangerAnswer();
		superchangerAnswer.ADim = this.ADim;
		superchangerAnswer.Frame = this.Frame.ToFrame();
		superchangerAnswer.FramePricePerUnit = this.FramePrice.ToComponentPricing();
		superchangerAnswer.LFramePricePerUnit = this.LFramePrice.ToComponentPricing();
		superchangerAnswer.Gasket = this.Gasket;
		superchangerAnswer.NoOfGaskets = this.NoOfGaskets;
		superchangerAnswer.LFrame = this.LFrame;
		superchangerAnswer.LooseDimension = this.LooseDimension;
		superchangerAnswer.NoOfLFrames = this.NoOfLFrames;
		superchangerAnswer.ADimMin = this.ADimMin;
		superchangerAnswer.ADimMax = this.ADimMax;
		superchangerAnswer.ShroudPricePerUnit = this.ShroudPrice.ToComponentPricing();
		// The finished answer goes to the base class method __nd3bff2f46df9d97c71c9e1e2 before it
		// is returned.
		base.__nd3bff2f46df9d97c71c9e1e2(superchangerAnswer);
		return superchangerAnswer;
	}

	/// <summary>
	/// Holds the wanted locations in a field so that MatchesLocation can be passed straight to
	/// Where as the predicate.
	/// </summary>
	private sealed class NozzleFilter
	{
		public Common.NozzleLocation[] locations;

		public bool MatchesLocation(Nozzle2 nozzle)
		{
			return this.locations.Contains(nozzle.Location);
		}
	}

	/// <summary>
	/// Both equals Primary | Secondary, so ORing one Primary entry and one Secondary entry gives
	/// the same value as a single Both entry.
	/// </summary>
	[Flags]
	private enum ChannelSides
	{
		None = 0,
		Primary = 1,
		Secondary = 2,
		Both = 3
	}

	/// <summary>
	/// Has no combined member; a name that starts with 9854 sets Primary | Secondary directly.
	/// </summary>
	[Flags]
	private enum PassSides
	{
		None = 0,
		Primary = 1,
		Secondary = 2
	}
}
