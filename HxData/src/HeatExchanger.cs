/*
 * Describes a two-sided exchanger and derives its heat-transfer area, row count,
 * temperature-difference correction, pressure drop and weighted averages from it. Most per-side
 * arrays are indexed [side] with side 0 or 1, and the pass and count arrays add a second index for
 * two groups on each side. CalcMethod 0 weights and sizes by tube counts, and any other value uses
 * passes. CreateFrom builds an instance that shares the base exchanger's objects, while Clone
 * copies only the pass and count arrays. The constructor leaves TubePasses' inner arrays null, so
 * they must be assigned before any member that reads them is used.
 */
using System;
using System.Linq;
using System.Text;
using HxData.Model;
using Common;
using Measurements;


internal sealed class HeatExchanger
{
	/// <summary>
	/// Only compared against 0: zero selects count-based formulas, and any other value selects
	/// pass-based ones.
	/// </summary>
	internal HxData.Model.CalcMethods CalcMethod { get; set; }

	internal bool IsLocked { get; set; }

	internal bool IsReversed { get; set; }

	internal bool[] IsPortless { get; set; }

	internal Common.InOut<bool>[] InletOutletFlags { get; set; }

	/// <summary>
	/// Indexed [side][group]; the constructor allocates only the outer array, so both inner arrays
	/// start null.
	/// </summary>
	internal int[][] TubePasses { get; set; }

	/// <summary>
	/// Indexed [side][group], zero-filled by the constructor.
	/// </summary>
	internal int[][] TubeCounts { get; set; }

	internal ShellGeometry Geometry { get; set; }

	internal ChannelModel[][] Segments { get; set; }

	internal bool IsSpiral { get; set; }

	internal int NoOfCoils { get; set; }

	internal Measurements.Length[] LengthStudPitches { get; set; }

	internal Measurements.Length[] WidthStudPitches { get; set; }

	internal Measurements.Length[] StudDiameter { get; set; }

	internal Measurements.Length[] ChannelSpacings { get; set; }

	internal Measurements.Length ShellDiameter { get; set; }

	internal Measurements.Length CoreDiameter { get; set; }

	internal Measurements.Volume ShellVolume { get; set; }

	/// <summary>
	/// Recomputed from the current passes, counts, geometry and multiplier on every read.
	/// </summary>
	internal Measurements.Area HeatTransferArea => ComputeArea(this);

	internal int RowCount => ComputeRowCount(this);

	internal Common.InOut<Measurements.Area>[] AreaPairs { get; set; }

	internal NozzleSet[] Nozzles { get; set; }

	internal int NoOfParallelUnits { get; set; }

	/// <summary>
	/// Defaults to 1 and scales both area formulas.
	/// </summary>
	internal int Multiplier { get; set; }

	internal bool HasLFrames { get; set; }

	internal int ModelVariant { get; set; }

	internal HxData.Model.FamilyCodes FamilyCode { get; set; }

	internal bool IsFixedDesign { get; set; }

	internal bool IsHalfPipe { get; set; }

	internal Measurements.Length CoverPlateThickness { get; set; }

	internal Measurements.Length CornerAngleThickness { get; set; }

	internal int MaxPlateCount { get; set; }

	/// <summary>
	/// Defaults to true, which makes CountTransferUnits subtract one unit.
	/// </summary>
	internal bool UseCorrection { get; set; }

	internal Common.UpDown[] Steps { get; set; }

	/// <summary>
	/// True when either side's counts total more than one; a spiral exchanger always gives false.
	/// </summary>
	internal bool IsDegenerate
	{
		get
		{
			if (IsSpiral)
			{
				return false;
			}
			if (TubeCounts[0][0] + TubeCounts[0][1] > 1)
			{
				return true;
			}
			return TubeCounts[1][0] + TubeCounts[1][1] > 1;
		}
	}

	internal double Oversurface { get; set; }

	/// <summary>
	/// Each per-side array gets two elements, mostly zeroed measurement objects; TubePasses gets no
	/// inner arrays.
	/// </summary>
	internal HeatExchanger()
	{
		InletOutletFlags = new Common.InOut<bool>[2]
		{
			new Common.InOut<bool>(false, false),
			new Common.InOut<bool>(false, false)
		};
		TubePasses = new int[2][];
		TubeCounts = new int[2][]
		{
			new int[2],
			new int[2]
		};
		Geometry = new ShellGeometry();
		Segments = new ChannelModel[][]
		{
			new ChannelModel[2]
			{
				new ChannelModel(),
				new ChannelModel()
			},
			new ChannelModel[2]
			{
				new ChannelModel(),
				new ChannelModel()
			}
		};
		IsPortless = new bool[2];
		LengthStudPitches = new Measurements.Length[2]
		{
			new Measurements.Length(),
			new Measurements.Length()
		};
		WidthStudPitches = new Measurements.Length[2]
		{
			new Measurements.Length(),
			new Measurements.Length()
		};
		StudDiameter = new Measurements.Length[2]
		{
			new Measurements.Length(),
			new Measurements.Length()
		};
		ChannelSpacings = new Measurements.Length[2]
		{
			new Measurements.Length(),
			new Measurements.Length()
		};
		ShellDiameter = new Measurements.Length();
		CoreDiameter = new Measurements.Length();
		AreaPairs = new InOut<Measurements.Area>[2]
		{
			new InOut<Measurements.Area>(new Measurements.Area(), new Measurements.Area()),
			new InOut<Measurements.Area>(new Measurements.Area(), new Measurements.Area())
		};
		Nozzles = new NozzleSet[2];
		CoverPlateThickness = new Measurements.Length();
		CornerAngleThickness = new Measurements.Length();
		Steps = new Common.UpDown[2];
		Multiplier = 1;
		UseCorrection = true;
	}

	internal FamilyKind GetModel()
	{
		return CopyHelper.GetModelType(FamilyCode, ModelVariant, IsFixedDesign);
	}

	internal double ComputeCorrection()
	{
		return GetCorrectionFactor(this);
	}

	/// <summary>
	/// Starts from factor 1.0 and failed false, which any other arrangement leaves as they are.
	/// Each side's total comes from TubeCounts, not TubePasses; a failure is reported as factor
	/// -2.0 with failed true.
	/// </summary>
	internal void TryComputeLmtd(FlowArrangement arrangement, Common.InOut<Measurements.Temperature>[] temperatures, out double factor, out bool failed)
	{
		factor = 1.0;
		failed = false;
		int[] passCounts = new int[2];
		passCounts[0] = TubeCounts[0].Sum();
		passCounts[1] = TubeCounts[1].Sum();
		if (arrangement == FlowArrangement.SingleShell)
		{
			ComputeShellCorrection(passCounts, temperatures, ref factor, ref failed);
		}
		else if (arrangement == FlowArrangement.MultiPass)
		{
			ComputeCalculatedCorrection(passCounts, temperatures, ref factor, ref failed);
		}
	}

	private static void ComputeCalculatedCorrection(int[] passCounts, Common.InOut<Measurements.Temperature>[] temperatures, ref double factor, ref bool failed)
	{
		// One or fewer on both sides needs no correction, so the caller's 1.0 stands.
		if (passCounts[0] <= 1 && passCounts[1] <= 1)
		{
			return;
		}
		try
		{
			factor = LmtdCalculator.MultipassCorrectionFactor(passCounts[0], passCounts[1], temperatures[0], temperatures[1], true);
			// The calculator's own -2.0 result counts as failure, as does any exception.
			if (factor == -2.0)
			{
				failed = true;
				return;
			}
			failed = false;
		}
		catch
		{
			failed = true;
			factor = -2.0;
		}
	}

	private static void ComputeShellCorrection(int[] passCounts, Common.InOut<Measurements.Temperature>[] temperatures, ref double factor, ref bool failed)
	{
		// Equal totals on both sides leave the factor at 1.0.
		if (passCounts[0] == passCounts[1])
		{
			return;
		}
		int passSide;
		int otherSide;
		// The side with the larger total becomes passSide; with totals 1 and 3, passSide is 1.
		if (passCounts[0] <= passCounts[1])
		{
			passSide = 1;
			otherSide = 0;
		}
		else
		{
			passSide = 0;
			otherSide = 1;
		}
		// Only ratios of temperature differences are used, so converting to Fahrenheit first gives
		// the same result for any input scale.
		double effectiveness = Math.Abs(temperatures[passSide].Inlet.Convert(TemperatureType.Fahrenheit) - temperatures[passSide].Outlet.Convert(TemperatureType.Fahrenheit)) / Math.Abs(temperatures[passSide].Inlet.Convert(TemperatureType.Fahrenheit) - temperatures[otherSide].Inlet.Convert(TemperatureType.Fahrenheit));
		double ratio = Math.Abs(temperatures[otherSide].Outlet.Convert(TemperatureType.Fahrenheit) - temperatures[otherSide].Inlet.Convert(TemperatureType.Fahrenheit)) / Math.Abs(temperatures[passSide].Inlet.Convert(TemperatureType.Fahrenheit) - temperatures[passSide].Outlet.Convert(TemperatureType.Fahrenheit));
		double correction = 0.0;
		// Keeps the second logarithm's denominator positive; at 2 or above, correction stays 0 and
		// is rejected below.
		double limit = effectiveness * (ratio + 1.0 + Math.Sqrt(ratio * ratio + 1.0));
		if (limit < 2.0)
		{
			double capacityRatio = ratio;
			// Moves a ratio of exactly 1 off 1, since there both (capacityRatio - 1.0) and the
			// first logarithm become zero.
			if (Math.Abs(capacityRatio - 1.0) < 0.0001)
			{
				capacityRatio = 1.0001;
			}
			double root = Math.Sqrt(capacityRatio * capacityRatio + 1.0);
			double numerator = root * Math.Log((1.0 - effectiveness) / (1.0 - capacityRatio * effectiveness));
			double denominator = (capacityRatio - 1.0) * Math.Log((2.0 - effectiveness * (capacityRatio + 1.0 - root)) / (2.0 - effectiveness * (capacityRatio + 1.0 + root)));
			// Worked example: effectiveness 0.5 and ratio 1 become 1.0001, giving root about
			// 1.4143, limit about 1.71, and a correction of about 0.80, which is accepted.
			correction = numerator / denominator;
		}
		// Values outside 0.7 to 1.0, including the 0 left by the limit check and NaN, set the -2.0
		// failure.
		if (correction >= 0.7 && correction <= 1.0)
		{
			factor = correction;
			return;
		}
		factor = -2.0;
		failed = true;
	}

	/// <summary>
	/// Same choice as GetWeightedAverage, made on this instance.
	/// </summary>
	internal double GetWeightedValue(int side, double[] values)
	{
		if (IsSpiral)
		{
			return values[0];
		}
		if (CalcMethod != 0)
		{
			return ComputeWeightedMean(values, TubePasses[side]);
		}
		return WeightedMean(values, TubeCounts[side]);
	}

	/// <summary>
	/// Pass and count arrays are copied. Geometry, Segments, AreaPairs and Nozzles are shared with
	/// the source. IsSpiral, NoOfCoils, Oversurface, CoreDiameter, ShellDiameter and the length arrays
	/// keep constructor defaults.
	/// </summary>
	public HeatExchanger Clone()
	{
		// UseCorrection is not copied, so the copy always has the constructor's true.
		HeatExchanger copy = new HeatExchanger
		{
			CoverPlateThickness = CopyHelper.DeepCopy(CoverPlateThickness)
		};
		copy.CornerAngleThickness = CopyHelper.DeepCopy(CornerAngleThickness);
		copy.IsLocked = IsLocked;
		copy.IsReversed = IsReversed;
		copy.IsPortless[0] = IsPortless[0];
		copy.IsPortless[1] = IsPortless[1];
		copy.InletOutletFlags[0] = new InOut<bool>(InletOutletFlags[0].Inlet, InletOutletFlags[0].Outlet);
		copy.InletOutletFlags[1] = new InOut<bool>(InletOutletFlags[1].Inlet, InletOutletFlags[1].Outlet);
		copy.TubePasses = new int[2][]
		{
			new int[2] { TubePasses[0][0], TubePasses[0][1] },
			new int[2] { TubePasses[1][0], TubePasses[1][1] }
		};
		copy.TubeCounts = new int[2][]
		{
			new int[2] { TubeCounts[0][0], TubeCounts[0][1] },
			new int[2] { TubeCounts[1][0], TubeCounts[1][1] }
		};
		copy.Geometry = Geometry;
		copy.Segments = Segments;
		copy.AreaPairs = AreaPairs;
		copy.Nozzles = Nozzles;
		copy.NoOfParallelUnits = NoOfParallelUnits;
		copy.Multiplier = Multiplier;
		copy.HasLFrames = HasLFrames;
		copy.ModelVariant = ModelVariant;
		copy.FamilyCode = FamilyCode;
		copy.IsFixedDesign = IsFixedDesign;
		copy.IsHalfPipe = IsHalfPipe;
		copy.MaxPlateCount = MaxPlateCount;
		copy.CalcMethod = CalcMethod;
		copy.Steps[0] = Steps[0];
		copy.Steps[1] = Steps[1];
		return copy;
	}

	/// <summary>
	/// Gives 1.0 for pure-counterflow models, spirals and fewer than 4 passes, and otherwise 1 -
	/// 0.9/passes. With CalcMethod 0 and first-group passes 3 and 2, passes is min(3,2)*2 = 4 and
	/// the factor is 0.775. Any other method sums all four pass entries.
	/// </summary>
	internal static double GetCorrectionFactor(HeatExchanger exchanger)
	{
		if (exchanger.GetModel() == FamilyKind.PureCounterflow)
		{
			return 1.0;
		}
		if (exchanger.IsSpiral)
		{
			return 1.0;
		}
		double passes;
		if (exchanger.CalcMethod != 0)
		{
			passes = exchanger.TubePasses[0][1] + exchanger.TubePasses[0][0] + exchanger.TubePasses[1][1] + exchanger.TubePasses[1][0];
		}
		else
		{
			passes = Math.Min(exchanger.TubePasses[0][0], exchanger.TubePasses[1][0]) * 2;
		}
		if (passes < 4.0)
		{
			return 1.0;
		}
		return 1.0 - 0.9 / passes;
	}

	internal static Measurements.Pressure GetPressureDrop(HeatExchanger exchanger, int side, Measurements.Pressure[] drops)
	{
		if (exchanger.CalcMethod == 0)
		{
			// Each group's drop is scaled by its count and the two are added.
			return drops[0] * exchanger.TubeCounts[side][0] + drops[1] * exchanger.TubeCounts[side][1];
		}
		double[] values = new double[2];
		values[0] = drops[0].Convert(PressureType.KilopascalsAbsolute);
		values[1] = drops[1].Convert(PressureType.KilopascalsAbsolute);
		// Example: drops 10 and 20 kPa with passes {1,3} give (10+60)/4 = 17.5, and first-group
		// count 2 makes 35 kPa. The second group's count is not used.
		double average = ComputeWeightedMean(values, exchanger.TubePasses[side]);
		return new Measurements.Pressure(PressureType.KilopascalsAbsolute, average * exchanger.TubeCounts[side][0]);
	}

	/// <summary>
	/// A spiral exchanger returns values[0] unweighted. CalcMethod 0 weights by counts, other
	/// methods by passes.
	/// </summary>
	internal static double GetWeightedAverage(HeatExchanger exchanger, int side, params double[] values)
	{
		if (exchanger.IsSpiral)
		{
			return values[0];
		}
		if (exchanger.CalcMethod != 0)
		{
			return ComputeWeightedMean(values, exchanger.TubePasses[side]);
		}
		return WeightedMean(values, exchanger.TubeCounts[side]);
	}

	internal static double WeightedMean(double[] values, int[] weights)
	{
		// Example: values {2,4} and weights {1,3} give (2+12)/4 = 3.5. Weights that sum to zero
		// divide in double arithmetic and give NaN or infinity, not an exception.
		return (values[0] * weights[0] + values[1] * weights[1]) / (weights[0] + weights[1]);
	}

	internal static double ComputeWeightedMean(double[] values, int[] weights)
	{
		// The same formula as WeightedMean, reached on the pass-based paths.
		return (values[0] * weights[0] + values[1] * weights[1]) / (weights[0] + weights[1]);
	}

	/// <summary>
	/// The base's objects and arrays, and the passed-in arrays, are stored by reference, so later
	/// changes to them show through here. Some targets take differently named sources, such as
	/// IsLocked from IsRemovableCore and IsReversed from IsSpringLoaded. ShellDiameter,
	/// ShellVolume, UseCorrection and Steps keep constructor defaults.
	/// </summary>
	internal static HeatExchanger CreateFrom(BaseExchanger baseExchanger, int noOfParallelUnits, Common.InOut<bool>[] flags, int[][] tubeCounts, int[][] tubePasses, int multiplier = 1)
	{
		return new HeatExchanger
		{
			CornerAngleThickness = baseExchanger.CornerAngleThickness,
			TubePasses = tubePasses,
			Geometry = baseExchanger.Geometry,
			InletOutletFlags = flags,
			CoreDiameter = baseExchanger.CoreDiameter,
			IsHalfPipe = baseExchanger.IsHalfPipe,
			FamilyCode = baseExchanger.FamilyCode,
			WidthStudPitches = baseExchanger.WidthStudPitches,
			ModelVariant = baseExchanger.Model,
			Nozzles = baseExchanger.PerformanceFactors,
			TubeCounts = tubeCounts,
			NoOfParallelUnits = noOfParallelUnits,
			Multiplier = multiplier,
			Segments = baseExchanger.ChannelModels,
			Oversurface = baseExchanger.Oversurface,
			AreaPairs = baseExchanger.NozzleAreas,
			CalcMethod = baseExchanger.CalcMethod,
			IsFixedDesign = baseExchanger.IsFixedDesign,
			ChannelSpacings = baseExchanger.ChannelSpacings,
			IsLocked = baseExchanger.IsRemovableCore,
			MaxPlateCount = baseExchanger.MaxPlateCount,
			NoOfCoils = baseExchanger.NoOfCoils,
			IsPortless = baseExchanger.IsPortless,
			StudDiameter = baseExchanger.StudDiameter,
			IsReversed = baseExchanger.IsSpringLoaded,
			HasLFrames = baseExchanger.HasLFrames,
			LengthStudPitches = baseExchanger.LengthStudPitches,
			CoverPlateThickness = baseExchanger.CoverPlateThickness,
			IsSpiral = baseExchanger.IsSpiral
		};
	}

	/// <summary>
	/// Spiral designs size by NoOfCoils, not by pass and count totals. Multiplier scales both
	/// paths.
	/// </summary>
	internal static Measurements.Area ComputeArea(HeatExchanger exchanger)
	{
		if (!exchanger.IsSpiral)
		{
			int units = CountTransferUnits(exchanger);
			// Non-spiral area is transfer units times the geometry's cross-section times the
			// multiplier.
			return units * exchanger.Geometry.CrossSection * exchanger.Multiplier;
		}
		return exchanger.Geometry.Width * exchanger.Geometry.Spacing * exchanger.NoOfCoils * exchanger.Multiplier;
	}

	/// <summary>
	/// With CalcMethod 0, each side sums passes times counts per group. Side 0 with passes {2,1}
	/// and counts {3,1} gives 7, and side 1 with passes {1,1} and counts {4,0} gives 4. That totals
	/// 11, or 10 with UseCorrection. Other methods multiply a side's pass total by its first-group
	/// count only.
	/// </summary>
	private static int CountTransferUnits(HeatExchanger exchanger)
	{
		int first;
		int second;
		if (exchanger.CalcMethod == 0)
		{
			first = exchanger.TubePasses[0][0] * exchanger.TubeCounts[0][0] + exchanger.TubePasses[0][1] * exchanger.TubeCounts[0][1];
			second = exchanger.TubePasses[1][0] * exchanger.TubeCounts[1][0] + exchanger.TubePasses[1][1] * exchanger.TubeCounts[1][1];
		}
		else
		{
			first = (exchanger.TubePasses[0][0] + exchanger.TubePasses[0][1]) * exchanger.TubeCounts[0][0];
			second = (exchanger.TubePasses[1][0] + exchanger.TubePasses[1][1]) * exchanger.TubeCounts[1][0];
		}
		if (exchanger.UseCorrection)
		{
			return first + second - 1;
		}
		return first + second;
	}

	/// <summary>
	/// Rows are transfer units plus 2. Seam edges are added only for models with L-frames.
	/// </summary>
	private static int ComputeRowCount(HeatExchanger exchanger)
	{
		// Computed from each side's summed counts before the L-frame check, even when it is not
		// added.
		int seams = LayoutSplitter.CountSeamEdges(exchanger.TubeCounts[0].Sum(), exchanger.TubeCounts[1].Sum());
		// With 10 transfer units this is 12 rows, and L-frame models add the seam edges on top.
		int rows = CountTransferUnits(exchanger) + 2;
		if (exchanger.HasLFrames)
		{
			return rows + seams;
		}
		return rows;
	}
}
