/*
 * Holds one heat exchanger calculation result and converts it to and from EngineAnswer, the
 * remoting output type. The default constructor starts each measurement with an empty instance and
 * two blank sides. The two value-taking constructors call Clone on the heat, area, temperature,
 * resistance and coefficient arguments. The EngineAnswer constructor and BuildEngineAnswer mirror
 * each other: they pass values straight across and rebuild only the detail and side collections
 * through AnswerHolder and AnswerSideModel. The properties are plain get/set wrappers over the
 * fields, and TotalUnits is the one derived value.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using HxData.Model;
using HxRemoting.Output.v2;
using Measurements;
using Common;

public partial class ExchangerCase
{
	private Energy batchHeatLoad;

	private ChnlCombination chnlCombination;

	private double ft;

	private HeatUnit heatLoad;

	private Area heatTransferArea;

	private TemperatureInterval lmtd;

	private Temperature maxColdTemperature;

	private Temperature minHotTemperature;

	private int noOfParallelUnits;

	private int noOfSerialUnits;

	private double oversurface;

	private HxResistance foulingResistance;

	private HeatCoefficient uClean;

	private HeatCoefficient uRequired;

	/// <summary>
	/// The concrete type behind this IList depends on the constructor. The default constructor
	/// gives a fixed two-element array, the value-taking ones give a ReadOnlyCollection, and the
	/// EngineAnswer one gives a List. Add or Remove through Sides therefore works only in the last
	/// case; the other two throw NotSupportedException.
	/// </summary>
	private IList<AnswerSideModel> sides;

	private List<AnswerHolder> details;

	private InOut<RightLeft>[] rightLeftDirection;

	private Length spiralPlateWidth;

	private Length spiralPlateLength;

	private Length externalSpiralDiameter;

	private Length coreDiameter;

	private Length side1WidthStudPitch;

	private Length side1LengthStudPitch;

	private Length side2WidthStudPitch;

	private Length side2LengthStudPitch;

	private Length channelSpacing1;

	private Length channelSpacing2;

	private bool[] sideEnabled;

	/// <summary>
	/// Does not assign ChnlCombination, SideEnabled or any of the Length properties, so they keep
	/// their type defaults after this constructor.
	/// </summary>
	public ExchangerCase()
	{
		BatchHeatLoad = new Energy();
		HeatLoad = new HeatUnit();
		HeatTransferArea = new Area();
		LMTD = new TemperatureInterval();
		MaxColdTemperature = new Temperature();
		MinHotTemperature = new Temperature();
		FoulingResistance = new HxResistance();
		UClean = new HeatCoefficient();
		URequired = new HeatCoefficient();
		// Two entries, matching the two RightLeftDirection entries below, so indexes 0 and 1 are
		// the only valid ones until Sides is replaced.
		Sides = new AnswerSideModel[]
		{
			new AnswerSideModel(),
			new AnswerSideModel()
		};
		Details = new List<AnswerHolder>();
		// Both members of each side's pair start as RightLeft.NotSet.
		RightLeftDirection = new InOut<RightLeft>[]
		{
			new InOut<RightLeft>(RightLeft.NotSet, RightLeft.NotSet),
			new InOut<RightLeft>(RightLeft.NotSet, RightLeft.NotSet)
		};
	}

	/// <summary>
	/// Only batchHeatLoad is checked for null before Clone; each other measurement argument is
	/// cloned unchecked. The side array is wrapped rather than copied, so later writes into that
	/// array by the caller show through Sides. rightLeftDirection is kept as the same array
	/// reference. Details always starts empty here, and the Length properties are left unassigned.
	/// </summary>
	public ExchangerCase(Energy batchHeatLoad, ChnlCombination chnlCombination, double ft, HeatUnit heatLoad, Area heatTransferArea, TemperatureInterval lmtd, Temperature maxColdTemp, Temperature minHotTemp, int noOfParallelUnits, int noOfSerialUnits, double overSurface, HxResistance foulingResistance, HeatCoefficient uClean, HeatCoefficient uReq, AnswerSideModel[] side, InOut<RightLeft>[] rightLeftDirection)
	{
		BatchHeatLoad = batchHeatLoad != null ? batchHeatLoad.Clone() : null;
		ChnlCombination = chnlCombination;
		Ft = ft;
		HeatLoad = heatLoad.Clone();
		HeatTransferArea = heatTransferArea.Clone();
		LMTD = lmtd.Clone();
		MaxColdTemperature = maxColdTemp.Clone();
		MinHotTemperature = minHotTemp.Clone();
		NoOfParallelUnits = noOfParallelUnits;
		NoOfSerialUnits = noOfSerialUnits;
		Oversurface = overSurface;
		FoulingResistance = foulingResistance.Clone();
		UClean = uClean.Clone();
		URequired = uReq.Clone();
		Sides = new ReadOnlyCollection<AnswerSideModel>(side);
		Details = new List<AnswerHolder>();
		RightLeftDirection = rightLeftDirection;
	}

	/// <summary>
	/// Follows the same rules as the constructor above, except that ChnlCombination is not
	/// assigned. The Length arguments and sideEnabled are stored as given, without Clone.
	/// </summary>
	public ExchangerCase(Energy batchHeatLoad, double ft, HeatUnit heatLoad, Area heatTransferArea, TemperatureInterval lmtd, Temperature maxColdTemp, Temperature minHotTemp, int noOfParallelUnits, int noOfSerialUnits, double overSurface, HxResistance foulingResistance, HeatCoefficient uClean, HeatCoefficient uReq, AnswerSideModel[] side, InOut<RightLeft>[] rightLeftDirection, Length spiralPlateWidth, Length spiralPlateLength, Length coreDiameter, Length externalSpiralDiameter, Length side1WidthStudPitch, Length side1LengthStudPitch, Length side2WidthStudPitch, Length side2LengthStudPitch, Length channelSpacing1, Length channelSpacing2, bool[] sideEnabled)
	{
		BatchHeatLoad = batchHeatLoad != null ? batchHeatLoad.Clone() : null;
		Ft = ft;
		HeatLoad = heatLoad.Clone();
		HeatTransferArea = heatTransferArea.Clone();
		LMTD = lmtd.Clone();
		MaxColdTemperature = maxColdTemp.Clone();
		MinHotTemperature = minHotTemp.Clone();
		NoOfParallelUnits = noOfParallelUnits;
		NoOfSerialUnits = noOfSerialUnits;
		Oversurface = overSurface;
		FoulingResistance = foulingResistance.Clone();
		UClean = uClean.Clone();
		URequired = uReq.Clone();
		Sides = new ReadOnlyCollection<AnswerSideModel>(side);
		Details = new List<AnswerHolder>();
		RightLeftDirection = rightLeftDirection;
		SpiralPlateWidth = spiralPlateWidth;
		SpiralPlateLength = spiralPlateLength;
		CoreDiameter = coreDiameter;
		ExternalSpiralDiameter = externalSpiralDiameter;
		Side1WidthStudPitch = side1WidthStudPitch;
		Side1LengthStudPitch = side1LengthStudPitch;
		Side2WidthStudPitch = side2WidthStudPitch;
		Side2LengthStudPitch = side2LengthStudPitch;
		ChannelSpacing1 = channelSpacing1;
		ChannelSpacing2 = channelSpacing2;
		SideEnabled = sideEnabled;
	}

	/// <summary>
	/// Takes the answer's values without Clone, unlike the value-taking constructors. Details and
	/// Sides become new lists built by wrapping each entry. A null answer.Details or answer.Side
	/// makes Select throw ArgumentNullException.
	/// </summary>
	public ExchangerCase(EngineAnswer answer)
	{
		BatchHeatLoad = answer.BatchHeatLoad;
		ChnlCombination = answer.ChnlCombination;
		Details = answer.Details.Select(detail => new AnswerHolder(detail)).ToList();
		FoulingResistance = answer.FoulingResistance;
		Ft = answer.Ft;
		HeatLoad = answer.HeatLoad;
		HeatTransferArea = answer.HeatTransferArea;
		LMTD = answer.LMTD;
		MaxColdTemperature = answer.MaxColdTemperature;
		MinHotTemperature = answer.MinHotTemperature;
		NoOfParallelUnits = answer.NoOfParallelUnits;
		NoOfSerialUnits = answer.NoOfSerialUnits;
		Oversurface = answer.Oversurface;
		RightLeftDirection = answer.RightLeftDirection;
		// Sides is a List here, so its length follows answer.Side instead of being fixed at two.
		Sides = answer.Side.Select(side => new AnswerSideModel(side)).ToList();
		UClean = answer.UClean;
		URequired = answer.URequired;
		SpiralPlateWidth = answer.spiralPlateWidth;
		SpiralPlateLength = answer.spiralPlateLength;
		ExternalSpiralDiameter = answer.externalSpiralDiameter;
		CoreDiameter = answer.coreDiameter;
		Side1WidthStudPitch = answer.side1widthStudPitch;
		Side1LengthStudPitch = answer.side1lenthStudPitch;
		Side2WidthStudPitch = answer.side2widthStudPitch;
		Side2LengthStudPitch = answer.side2lenthStudPitch;
		ChannelSpacing1 = answer.channelSpacing1;
		ChannelSpacing2 = answer.channelSpacing2;
	}

	public Energy BatchHeatLoad
	{
		get
		{
			return batchHeatLoad;
		}
		set
		{
			batchHeatLoad = value;
		}
	}

	public ChnlCombination ChnlCombination
	{
		get
		{
			return chnlCombination;
		}
		set
		{
			chnlCombination = value;
		}
	}

	public double Ft
	{
		get
		{
			return ft;
		}
		set
		{
			ft = value;
		}
	}

	public HeatUnit HeatLoad
	{
		get
		{
			return heatLoad;
		}
		set
		{
			heatLoad = value;
		}
	}

	public Area HeatTransferArea
	{
		get
		{
			return heatTransferArea;
		}
		set
		{
			heatTransferArea = value;
		}
	}

	public TemperatureInterval LMTD
	{
		get
		{
			return lmtd;
		}
		set
		{
			lmtd = value;
		}
	}

	public Temperature MaxColdTemperature
	{
		get
		{
			return maxColdTemperature;
		}
		set
		{
			maxColdTemperature = value;
		}
	}

	public Temperature MinHotTemperature
	{
		get
		{
			return minHotTemperature;
		}
		set
		{
			minHotTemperature = value;
		}
	}

	public int NoOfParallelUnits
	{
		get
		{
			return noOfParallelUnits;
		}
		set
		{
			noOfParallelUnits = value;
		}
	}

	public int NoOfSerialUnits
	{
		get
		{
			return noOfSerialUnits;
		}
		set
		{
			noOfSerialUnits = value;
		}
	}

	public double Oversurface
	{
		get
		{
			return oversurface;
		}
		set
		{
			oversurface = value;
		}
	}

	public HxResistance FoulingResistance
	{
		get
		{
			return foulingResistance;
		}
		set
		{
			foulingResistance = value;
		}
	}

	public HeatCoefficient UClean
	{
		get
		{
			return uClean;
		}
		set
		{
			uClean = value;
		}
	}

	public HeatCoefficient URequired
	{
		get
		{
			return uRequired;
		}
		set
		{
			uRequired = value;
		}
	}

	public IList<AnswerSideModel> Sides
	{
		get
		{
			return sides;
		}
		set
		{
			sides = value;
		}
	}

	public List<AnswerHolder> Details
	{
		get
		{
			return details;
		}
		set
		{
			details = value;
		}
	}

	public InOut<RightLeft>[] RightLeftDirection
	{
		get
		{
			return rightLeftDirection;
		}
		set
		{
			rightLeftDirection = value;
		}
	}

	/// <summary>
	/// Multiplies the two counts. For example, 2 parallel units by 3 serial units gives 6. After
	/// the default constructor both counts are 0, so the result is 0.
	/// </summary>
	public int TotalUnits
	{
		get
		{
			return NoOfParallelUnits * NoOfSerialUnits;
		}
	}

	public Length SpiralPlateWidth
	{
		get
		{
			return spiralPlateWidth;
		}
		set
		{
			spiralPlateWidth = value;
		}
	}

	public Length SpiralPlateLength
	{
		get
		{
			return spiralPlateLength;
		}
		set
		{
			spiralPlateLength = value;
		}
	}

	public Length ExternalSpiralDiameter
	{
		get
		{
			return externalSpiralDiameter;
		}
		set
		{
			externalSpiralDiameter = value;
		}
	}

	public Length CoreDiameter
	{
		get
		{
			return coreDiameter;
		}
		set
		{
			coreDiameter = value;
		}
	}

	public Length Side1WidthStudPitch
	{
		get
		{
			return side1WidthStudPitch;
		}
		set
		{
			side1WidthStudPitch = value;
		}
	}

	public Length Side1LengthStudPitch
	{
		get
		{
			return side1LengthStudPitch;
		}
		set
		{
			side1LengthStudPitch = value;
		}
	}

	public Length Side2WidthStudPitch
	{
		get
		{
			return side2WidthStudPitch;
		}
		set
		{
			side2WidthStudPitch = value;
		}
	}

	public Length Side2LengthStudPitch
	{
		get
		{
			return side2LengthStudPitch;
		}
		set
		{
			side2LengthStudPitch = value;
		}
	}

	public Length ChannelSpacing1
	{
		get
		{
			return channelSpacing1;
		}
		set
		{
			channelSpacing1 = value;
		}
	}

	public Length ChannelSpacing2
	{
		get
		{
			return channelSpacing2;
		}
		set
		{
			channelSpacing2 = value;
		}
	}

	public bool[] SideEnabled
	{
		get
		{
			return sideEnabled;
		}
		set
		{
			sideEnabled = value;
		}
	}

	/// <summary>
	/// Reverses the EngineAnswer constructor. Scalar and measurement values pass across unchanged,
	/// while Details and Sides are converted entry by entry through ToEngineAnswerDetail and
	/// ToEngineAnswerSide, keeping their order.
	/// </summary>
	public EngineAnswer BuildEngineAnswer()
	{
		EngineAnswer answer = new EngineAnswer();
		answer.BatchHeatLoad = BatchHeatLoad;
		answer.ChnlCombination = ChnlCombination;
		// An empty Details gives an empty list in the answer, not null.
		answer.Details = Details.Select(detail => detail.ToEngineAnswerDetail()).ToList();
		answer.FoulingResistance = FoulingResistance;
		answer.Ft = Ft;
		answer.HeatLoad = HeatLoad;
		answer.HeatTransferArea = HeatTransferArea;
		answer.LMTD = LMTD;
		answer.MaxColdTemperature = MaxColdTemperature;
		answer.MinHotTemperature = MinHotTemperature;
		answer.NoOfParallelUnits = NoOfParallelUnits;
		answer.NoOfSerialUnits = NoOfSerialUnits;
		answer.Oversurface = Oversurface;
		// The array itself is handed over, so this case and the answer share it, and changing an
		// entry through one is seen by the other.
		answer.RightLeftDirection = RightLeftDirection;
		// The answer's Side array has exactly as many entries as Sides, in the same order.
		answer.Side = Sides.Select(side => side.ToEngineAnswerSide()).ToArray();
		answer.UClean = UClean;
		answer.URequired = URequired;
		answer.spiralPlateWidth = SpiralPlateWidth;
		answer.spiralPlateLength = SpiralPlateLength;
		answer.externalSpiralDiameter = ExternalSpiralDiameter;
		answer.coreDiameter = CoreDiameter;
		answer.side1widthStudPitch = Side1WidthStudPitch;
		answer.side1lenthStudPitch = Side1LengthStudPitch;
		answer.side2widthStudPitch = Side2WidthStudPitch;
		answer.side2lenthStudPitch = Side2LengthStudPitch;
		answer.channelSpacing1 = ChannelSpacing1;
		answer.channelSpacing2 = ChannelSpacing2;
		return answer;
	}
}
