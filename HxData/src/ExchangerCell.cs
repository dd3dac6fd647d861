/*
 * Sizes a two-stream heat exchanger by dividing it into cells between consecutive segment
 * boundaries, then iterating film coefficients until the average overall coefficient settles.
 * BuildExchanger turns each pair of boundaries into per-side StreamState objects through
 * SplitSegments. It then repeatedly asks ComputeSideCoefficients for point coefficients and
 * rebuilds each cell with CreateCell, which corrects those coefficients for wall temperature
 * through ComputeSideFactors and derives area from duty, overall coefficient and log-mean
 * temperature difference. SolveSegment is a separate jacket and natural-convection path that
 * applies a bulk-to-wall viscosity correction in nested loops. Index 0 is named hot and index 1
 * cold, and all paths share LogMeanTemperatureDifference and the relative-change tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Fluids;

using HxData.Model;

using Measurements;
using EVVOTIX.HXS.Calculation.SimpleTwoPhaseSizing;

/// <summary>
/// One solved slice of the exchanger, with each array indexed by side (0 hot, 1 cold). Instances
/// are only filled by CreateCell, and BuildExchanger copies their values into the result.
/// </summary>
internal sealed class ExchangerCell
{
	private HeatCoefficient meanCoefficient;
	private HeatCoefficient[] sideCoefficients;
	private Temperature[] temperatures;
	private Viscosity[] viscosities;
	private double[] factors;
	private TemperatureInterval interval;
	private Area area;
	private double[] exponents;
	private Velocity[] velocities;

	/// <summary>
	/// Preallocates the two-slot side arrays so CreateCell can assign SideCoefficients[0] and [1]
	/// directly; Viscosities and Velocities stay null until a caller sets them.
	/// </summary>
	public ExchangerCell()
	{
		MeanCoefficient = new HeatCoefficient();
		SideCoefficients = new HeatCoefficient[2];
		Temperatures = new Temperature[2];
		Factors = new double[2];
		Exponents = new double[2];
	}

	public HeatCoefficient MeanCoefficient
	{
		get { return meanCoefficient; }
		private set { meanCoefficient = value; }
	}
	public HeatCoefficient[] SideCoefficients
	{
		get { return sideCoefficients; }
		private set { sideCoefficients = value; }
	}
	public Temperature[] Temperatures
	{
		get { return temperatures; }
		private set { temperatures = value; }
	}
	public Viscosity[] Viscosities
	{
		get { return viscosities; }
		private set { viscosities = value; }
	}
	public double[] Factors
	{
		get { return factors; }
		private set { factors = value; }
	}
	public TemperatureInterval Interval
	{
		get { return interval; }
		private set { interval = value; }
	}
	public Area Area
	{
		get { return area; }
		set { area = value; }
	}
	public double[] Exponents
	{
		get { return exponents; }
		set { exponents = value; }
	}
	public Velocity[] Velocities
	{
		get { return velocities; }
		set { velocities = value; }
	}

	#region Static

	/// <summary>
	/// Threshold shared by IsRelativeChange and IsCoefficientChanged: a ratio must differ from 1 by
	/// at least 0.0001 to count as a change.
	/// </summary>
	private const double RelativeTolerance = 0.0001f;
	/// <summary>
	/// Temperature band used in ComputeSideFactors to decide whether a fixed side's inlet and
	/// outlet are effectively equal.
	/// </summary>
	private static double temperatureTolerance = 0.50d;

	/// <summary>
	/// Builds segments.Count - 1 cells, seeds their coefficients, then runs whole-exchanger passes
	/// until the cells' mean coefficient changes by less than RelativeTolerance between passes. It
	/// throws InvalidDesignException on cancellation and ConvergenceException2 once a 31st pass
	/// completes without settling.
	/// </summary>
	internal static ExchangerResult BuildExchanger( HeatExchanger exchanger,
		HeatExchangerModel model,
		HeatUnit duty,
		bool[] fixedSides,
		IList<ExchangerSegment2> segments,
		Func<bool> isCancelled )
	{
		if ( isCancelled() )
		{
			throw new InvalidDesignException();
		}

		List<StreamState[]> states = new List<StreamState[]>();
		List<double> tolerances = new List<double>();
		List<HeatCoefficient[][]> coefficients = new List<HeatCoefficient[][]>();

		// Constant series resistance in m²K/W: the geometry's wall total plus each side's model
		// resistance. CreateCell uses it as the fixed term in 1/U = 1/h_hot + 1/h_cold + R.
		double resistance = exchanger.Geometry.TotalResistance.Convert( HxResistanceType.M2K_WATTS ) + model.Resistances[0].Convert( HxResistanceType.M2K_WATTS ) + model.Resistances[1].Convert( HxResistanceType.M2K_WATTS );

		// One cell between each pair of neighbouring segment boundaries, so 5 boundaries give 4
		// cells.
		ExchangerCell[] cells = new ExchangerCell[segments.Count - 1];

		for ( int index = 0; index < cells.Length; index++ )
		{
			cells[index] = new ExchangerCell();

			Common.InOut<ExchangerSegment2> pair;

			// In counter-current flow the two streams cross a cell in opposite directions. Side 0
			// enters at boundary index and leaves at index + 1, while side 1 enters at index + 1
			// and leaves at index. The inlet and outlet segments are rebuilt so each side gets its
			// own true inlet and outlet.
			if ( model.FlowDirection == Common.FlowDirectionFluid.CounterCurrent )
			{
				Temperature[] inletTemperatures = new Temperature[2];
				inletTemperatures[0] = segments[index].Temperatures[0];
				inletTemperatures[1] = segments[index + 1].Temperatures[1];
				ExchangerSegment2 inlet = new ExchangerSegment2( inletTemperatures,
					new VaporFraction[] { segments[index].VaporFractions[0], segments[index + 1].VaporFractions[1] }
				);

				Temperature[] segmentOutlets = new Temperature[2];
				segmentOutlets[0] = segments[index + 1].Temperatures[0];
				segmentOutlets[1] = segments[index].Temperatures[1];
				ExchangerSegment2 outlet = new ExchangerSegment2( segmentOutlets,
					new VaporFraction[] { segments[index + 1].VaporFractions[0], segments[index].VaporFractions[1] }
				);

				pair = new Common.InOut<ExchangerSegment2>( inlet, outlet );
			}
			else
			{
				// In co-current flow both sides run from boundary index to index + 1, so the
				// segments are used as they are.
				pair = new Common.InOut<ExchangerSegment2>( segments[index], segments[index + 1] );
			}

			states.Add( SplitSegments( exchanger, model, pair ) );

			// Provisional mean stream temperatures; CreateCell in the first pass replaces each
			// cell and its Temperatures with wall temperatures.
			cells[index].Temperatures = new Temperature[] { states[index][0].Temperature, states[index][1].Temperature };

			// Initial tolerance is 0.0001 divided by the hot-to-cold gap at the cell's first
			// boundary, in Celsius; a 50-degree gap gives 2e-6. It is overwritten for each cell
			// after its first CreateCell.
			tolerances.Add( 0.0001d / Math.Abs( ( segments[index].Temperatures[0] - segments[index].Temperatures[1] ).Convert( TemperatureIntervalType.Celsius ) ) );

			// Coefficients are kept per side and per point ([side][point]), both in W/m²K;
			// non-fixed sides start at zero.
			HeatCoefficient[][] sideCoefficients = new HeatCoefficient[2][];
			sideCoefficients[0] = new HeatCoefficient[]
			{
				new HeatCoefficient( HeatCoefficientType.WATTS_M2K, 0.0d ),
				new HeatCoefficient( HeatCoefficientType.WATTS_M2K, 0.0d )
			};
			sideCoefficients[1] = new HeatCoefficient[]
			{
				new HeatCoefficient( HeatCoefficientType.WATTS_M2K, 0.0d ),
				new HeatCoefficient( HeatCoefficientType.WATTS_M2K, 0.0d )
			};

			for ( int side = 0; side < 2; side++ )
			{
				// A fixed side is seeded with a constant starting value: 5000 W/m²K when the side
				// is swapped, 20000 W/m²K otherwise.
				if ( fixedSides[side] )
				{
					if ( model.SideSwapped[side] )
					{
						sideCoefficients[side][0] = new HeatCoefficient( HeatCoefficientType.WATTS_M2K, 5000d );
						sideCoefficients[side][1] = new HeatCoefficient( HeatCoefficientType.WATTS_M2K, 5000d );
					}
					else
					{
						sideCoefficients[side][0] = new HeatCoefficient( HeatCoefficientType.WATTS_M2K, 20000d );
						sideCoefficients[side][1] = new HeatCoefficient( HeatCoefficientType.WATTS_M2K, 20000d );
					}
				}
			}

			coefficients.Add( sideCoefficients );
		}

		ResistanceSet resistanceSet = new ResistanceSet();
		resistanceSet.Tolerances = tolerances;

		// One iteration-count array per side. Both start null, are passed by ref to the
		// coefficient calculator, and are returned as PassOrders.
		int[][] iterations = new int[2][];
		// Duty is split evenly, so each cell is sized for the same share; for example 120 kW over
		// 4 cells gives 30 kW each.
		HeatUnit cellDuty = duty / cells.Length;

		int pass = 0;
		double previousMean;
		do
		{
			// The average taken before the pass is compared in the loop condition with the average
			// after it.
			previousMean = cells.Average( cell => cell.MeanCoefficient.Value );

			for ( int index = 0; index < cells.Length; index++ )
			{
				StreamState[] current = states[index];
				// The first cell has no upstream neighbour, so its own state stands in as the
				// previous state.
				StreamState[] previous = index > 0 ? states[index - 1] : current;
				bool changed = false;
				// The cell's LMTD is taken from its own inlet and outlet stream temperatures,
				// paired according to the flow direction.
				TemperatureInterval lmtd = LogMeanTemperatureDifference( model.FlowDirection, current[0].InletTemperature.Inlet, current[0].InletTemperature.Outlet, current[1].InletTemperature.Inlet, current[1].InletTemperature.Outlet );

				for ( int side = 0; side < 2; side++ )
				{
					HeatCoefficient[] sideCoefficients = coefficients[index][side];
					HeatCoefficient[] upstream;
					if ( index > 0 )
					{
						// The upstream coefficients are copied into a fresh array. The calculator
						// may replace them through ref, and the code below detects this by
						// comparing them with the stored previous-cell values.
						upstream = new HeatCoefficient[] { coefficients[index - 1][side][0], coefficients[index - 1][side][1] };
					}
					else
					{
						upstream = new HeatCoefficient[] { sideCoefficients[0], sideCoefficients[1] };
					}

					// The calculator receives the current point coefficients and returns new ones,
					// which replace this cell's side entry before CreateCell runs.
					coefficients[index][side] = ComputeSideCoefficients(
						exchanger,
						model,
						side,
						index,
						fixedSides[side],
						current[side],
						previous[side],
						exchanger.Geometry.FlowRate,
						lmtd,
						resistanceSet.Tolerances[index],
						sideCoefficients,
						ref upstream,
						ref iterations[side] );

					// Only for fixed, non-swapped sides are revised upstream values written back
					// to the previous cell. Any difference marks that cell for rebuilding, so its
					// coefficients stay consistent with what this cell assumed.
					if ( index > 0 && fixedSides[side] && !model.SideSwapped[side] )
					{
						for ( int point = 0; point < 2; point++ )
						{
							if ( coefficients[index - 1][side][point] != upstream[point] )
							{
								coefficients[index - 1][side][point] = upstream[point];
								changed = true;
							}
						}
					}
				}

				// changed can only be true when index > 0, so cells[index - 1] is always a valid
				// cell here.
				if ( changed )
				{
					cells[index - 1] = CreateCell( exchanger, model, resistance, cellDuty, previous, fixedSides, coefficients[index - 1], isCancelled );
				}
				cells[index] = CreateCell( exchanger, model, resistance, cellDuty, current, fixedSides, coefficients[index], isCancelled );

				// Replaces the tolerance with the cell's total resistance (1/h_hot + 1/h_cold +
				// geometry resistance, in m²K/W) divided by the gap between the two mean stream
				// temperatures in kelvin. The next pass's calculator call for this cell then
				// receives this value.
				resistanceSet.Tolerances[index] = ( 1d / cells[index].SideCoefficients[0].Convert( HeatCoefficientType.WATTS_M2K ) + 1d / cells[index].SideCoefficients[1].Convert( HeatCoefficientType.WATTS_M2K ) + exchanger.Geometry.TotalResistance.Convert( HxResistanceType.M2K_WATTS ) ) / Math.Abs( current[0].Temperature.Convert( TemperatureType.Kelvin ) - current[1].Temperature.Convert( TemperatureType.Kelvin ) );
			}

			// The limit is checked after the increment, so the 31st pass throws before convergence
			// is tested.
			pass++;
			if ( pass > 30 )
			{
				throw new ConvergenceException2();
			}
		}
		while ( IsRelativeChange( previousMean, cells.Average( cell => cell.MeanCoefficient.Value ) ) );

		ExchangerResult result = new ExchangerResult();

		Temperature[] outletTemperatures = new Temperature[2];
		// A non-swapped side reports the highest wall temperature over all cells as its outlet,
		// and a swapped side the lowest.
		outletTemperatures[0] = !model.SideSwapped[0]
			? cells.Max<ExchangerCell, Temperature>( cell => cell.Temperatures[0] )
			: cells.Min<ExchangerCell, Temperature>( cell => cell.Temperatures[0] );
		outletTemperatures[1] = !model.SideSwapped[1]
			? cells.Max<ExchangerCell, Temperature>( cell => cell.Temperatures[1] )
			: cells.Min<ExchangerCell, Temperature>( cell => cell.Temperatures[1] );

		result.OutletTemperatures = outletTemperatures;
		result.Resistances = resistanceSet;
		// The per-cell stream states go into the result unchanged, in cell order, matching the
		// per-cell lists filled below.
		result.Cells = states;
		result.PassOrders = iterations;
		result.Duty = duty;

		// Each per-cell list is appended in the same order, so entry i of every list describes
		// cell i.
		foreach ( ExchangerCell cell in cells )
		{
			result.SegmentAreas.Add( cell.Area );
			result.CellVelocities.Add( cell.Velocities );
			result.SideCoefficients.Add( cell.SideCoefficients );
			result.Intervals.Add( cell.Interval );
			result.Exponents.Add( cell.Exponents );
			result.MeanCoefficients.Add( cell.MeanCoefficient );
			result.Factors.Add( cell.Factors );
			result.CellTemperatures.Add( cell.Temperatures );
			result.CellViscosities.Add( cell.Viscosities );
		}

		return result;
	}

	/// <summary>
	/// Computes hot (jacket) and cold coefficients for one segment and corrects them for
	/// wall-to-bulk viscosity. The inner loop repeats the correction until the overall coefficient
	/// moves by less than 20% of itself, and the outer loop recomputes the base coefficients until
	/// the same 20% test holds. Each loop throws after more than 1000 passes.
	/// </summary>
	internal static HeatCoefficientData SolveSegment( RunSettings settings, int segment )
	{
		HeatExchangerModel model = settings.Stage;

		// When IsInsulated is set, fouling, output and stage resistances are all zeroed. Otherwise a fixed
		// fouling of 0.008 h·ft²·°F/Btu is added.
		HxResistance fouling = settings.Stage.IsInsulated ? new HxResistance( HxResistanceType.H_FTF_BTU, 0.0d ) : new HxResistance( HxResistanceType.H_FTF_BTU, 0.008d );
		HxResistance outputResistance = settings.Stage.IsInsulated ? new HxResistance( HxResistanceType.H_FTF_BTU, 0.0d ) : settings.Output.Resistance;
		HxResistance stageResistance = settings.Stage.IsInsulated ? new HxResistance( HxResistanceType.H_FTF_BTU, 0.0d ) : settings.Stage.FoulingResistance;
		// Series resistance in h·ft²·°F/Btu. It adds the optional terms above, the measurement
		// resistance and both model side resistances, and is passed to every CombineCoefficients
		// call.
		HxResistance total = fouling + outputResistance + stageResistance + settings.Measurement.Resistance + model.Resistances[0] + model.Resistances[1];

		int hot = 0;
		int cold = 1;

		Viscosity[] bulkViscosities = new Viscosity[2];
		// Bulk viscosities are evaluated once at each side's average temperature and stay fixed,
		// while the wall viscosities are recomputed in every inner pass.
		for ( int side = 0; side < 2; side++ )
		{
			bulkViscosities[side] = model.Fluids[side].GetViscosity( settings.Stage.AverageTemperatures[side], model.Fluids[side].GetVaporQuality( settings.Stage.AverageTemperatures[side] ) ).Tertiary;
		}

		Temperature hotBulk = settings.Stage.AverageTemperatures[hot];
		Temperature coldBulk = settings.Stage.AverageTemperatures[cold];

		HeatCoefficient overall = new HeatCoefficient( HeatCoefficientType.BTU_H_FTF, 0.0d );
		HeatCoefficient hotCoefficient;
		HeatCoefficient coldCoefficient;
		HeatCoefficient outerPrevious;
		double hotValue;
		double coldValue;
		Temperature hotWall;
		Temperature coldWall;
		Viscosity[] wallViscosities;

		int outerCount = 0;
		do
		{
			if ( outerCount > 1000 )
			{
				throw new ApplicationException( StringTable.GetText2( 91115 ) );
			}
			outerCount++;

			// The hot side always uses the jacket correlation with arrangement 1; hotValue
			// receives its ratio, which sets the viscosity exponent below.
			hotCoefficient = HeatCoefficientCalculator.CalculateJacketCoefficient( settings, segment, (FlowArrangement2) 1, out hotValue );
			// With baffles, the cold coefficient is the larger of the jacket (arrangement 0) and
			// natural-convection results. Both calls write coldValue, so the natural-convection
			// value is the one kept.
			if ( settings.Stage.IsBaffled )
			{
				HeatCoefficient first = HeatCoefficientCalculator.CalculateJacketCoefficient( settings, segment, (FlowArrangement2) 0, out coldValue );
				HeatCoefficient second = HeatCoefficientCalculator.CalculateNaturalConvectionCoefficient( settings.Stage, settings.Stage.ApproachTemperature, out coldValue, (ReferenceMode) 3 );
				coldCoefficient = new HeatCoefficient( HeatCoefficientType.BTU_H_FTF, Math.Max( first.Convert( HeatCoefficientType.BTU_H_FTF ), second.Convert( HeatCoefficientType.BTU_H_FTF ) ) );
			}
			else
			{
				coldCoefficient = HeatCoefficientCalculator.CalculateNaturalConvectionCoefficient( settings.Stage, settings.Stage.ApproachTemperature, out coldValue, (ReferenceMode) 3 );
			}

			// outerPrevious starts as the zero-valued overall from the first assignment above, so
			// the first outer pass compares the new coefficient with zero.
			outerPrevious = overall;
			overall = CombineCoefficients( new HeatCoefficient[] { hotCoefficient, coldCoefficient }, total );

			int innerCount = 0;
			HeatCoefficient innerPrevious;
			do
			{
				if ( innerCount > 1000 )
				{
					throw new ApplicationException( StringTable.GetText2( 91184 ) );
				}
				innerCount++;

				// Each wall temperature moves from its bulk temperature toward the other side in
				// proportion to overall / side coefficient. For example hot 200°F, cold 100°F and
				// overall/hot = 0.4 give a hot wall of 200 + (100 - 200) × 0.4 = 160°F.
				double difference = settings.Stage.AverageTemperatures[cold].Convert( TemperatureType.Fahrenheit ) - settings.Stage.AverageTemperatures[hot].Convert( TemperatureType.Fahrenheit );
				hotWall = new Temperature( TemperatureType.Fahrenheit, settings.Stage.AverageTemperatures[hot].Convert( TemperatureType.Fahrenheit ) + difference * overall.Convert( HeatCoefficientType.BTU_H_FTF ) / hotCoefficient.Convert( HeatCoefficientType.BTU_H_FTF ) );
				difference = settings.Stage.AverageTemperatures[hot].Convert( TemperatureType.Fahrenheit ) - settings.Stage.AverageTemperatures[cold].Convert( TemperatureType.Fahrenheit );
				coldWall = new Temperature( TemperatureType.Fahrenheit, settings.Stage.AverageTemperatures[cold].Convert( TemperatureType.Fahrenheit ) + difference * overall.Convert( HeatCoefficientType.BTU_H_FTF ) / coldCoefficient.Convert( HeatCoefficientType.BTU_H_FTF ) );

				wallViscosities = new Viscosity[2];
				wallViscosities[hot] = model.Fluids[hot].GetViscosity( hotWall, model.Fluids[hot].GetVaporQuality( hotWall ) ).Tertiary;
				wallViscosities[cold] = model.Fluids[cold].GetViscosity( coldWall, model.Fluids[cold].GetVaporQuality( coldWall ) ).Tertiary;

				// Exponent is 0.3 / (ratio + 6)^0.125. A zero hot ratio gives exponent 0, which
				// skips the correction; a zero cold ratio uses 1e-06, so its correction is still
				// computed and comes out close to 1.
				double hotExponent = hotValue == 0d ? 0d : 0.3d / Math.Pow( hotValue + 6d, 0.125d );
				double coldExponent = coldValue == 0d ? 1e-06d : 0.3d / Math.Pow( coldValue + 6d, 0.125d );

				double hotCorrection = hotExponent == 0d ? 1d : Math.Pow( bulkViscosities[hot].Convert( ViscosityType.CPS ) / wallViscosities[hot].Convert( ViscosityType.CPS ), hotExponent );
				// The correction multiplies the coefficient carried from the previous inner pass,
				// so corrections compound across passes instead of restarting from the base value.
				hotCoefficient = hotCoefficient * hotCorrection;
				double coldCorrection = coldExponent == 0d ? 1d : Math.Pow( bulkViscosities[cold].Convert( ViscosityType.CPS ) / wallViscosities[cold].Convert( ViscosityType.CPS ), coldExponent );
				coldCoefficient = coldCoefficient * coldCorrection;

				innerPrevious = overall;
				overall = CombineCoefficients( new HeatCoefficient[] { hotCoefficient, coldCoefficient }, total );
			}
			while ( Math.Abs( innerPrevious.Convert( HeatCoefficientType.BTU_H_FTF ) - overall.Convert( HeatCoefficientType.BTU_H_FTF ) ) >= Math.Abs( overall.Convert( HeatCoefficientType.BTU_H_FTF ) ) * 0.2d );
		}
		while ( Math.Abs( outerPrevious.Convert( HeatCoefficientType.BTU_H_FTF ) - overall.Convert( HeatCoefficientType.BTU_H_FTF ) ) >= Math.Abs( overall.Convert( HeatCoefficientType.BTU_H_FTF ) ) * 0.2d );

		HeatCoefficientData data = new HeatCoefficientData();

		// Reported temperatures are the final wall temperatures, with the bulk temperatures kept
		// separately as ReferenceTemperatures.
		data.Temperatures = new Temperature[] { hotWall, coldWall };
		data.HeatCoefficients = new HeatCoefficient[] { hotCoefficient, coldCoefficient };
		data.Ratios = new double[] { hotValue, coldValue };
		data.InnerCoefficient = overall;
		data.Viscosities = wallViscosities;
		data.ReferenceTemperatures = new Temperature[] { hotBulk, coldBulk };

		return data;
	}

	/// <summary>
	/// Series combination in Btu/h·ft²·°F: U = 1 / (1/h1 + 1/h2 + R). For example h1 = 100, h2 =
	/// 200 and R = 0.002 give 1 / 0.017 ≈ 58.8. The method reads only the first two array entries.
	/// </summary>
	internal static HeatCoefficient CombineCoefficients( HeatCoefficient[] coefficients, HxResistance resistance )
	{
		return new HeatCoefficient( HeatCoefficientType.BTU_H_FTF, 1d / ( 1d / coefficients[0].Convert( HeatCoefficientType.BTU_H_FTF ) + 1d / coefficients[1].Convert( HeatCoefficientType.BTU_H_FTF ) + resistance.Convert( HxResistanceType.H_FTF_BTU ) ) );
	}

	/// <summary>
	/// Builds one cell. Each side's two point coefficients are averaged by exchanger weighting, and
	/// the wall temperatures are iterated: every pass corrects both sides through
	/// ComputeSideFactors and recombines them into an overall coefficient until its relative change
	/// drops below RelativeTolerance. Area then follows from duty / (U × LMTD).
	/// </summary>
	private static ExchangerCell CreateCell( HeatExchanger exchanger,
		HeatExchangerModel model,
		double resistance,
		HeatUnit duty,
		StreamState[] states,
		bool[] fixedSides,
		HeatCoefficient[][] coefficients,
		Func<bool> isCancelled )
	{
		// The raw point values stay fixed for the whole iteration; each pass applies a fresh
		// correction to these originals instead of to the previous result.
		double[] hotCoefficients = new double[2];
		hotCoefficients[0] = coefficients[0][0].Convert( HeatCoefficientType.WATTS_M2K );
		hotCoefficients[1] = coefficients[0][1].Convert( HeatCoefficientType.WATTS_M2K );
		double[] coldCoefficients = new double[2];
		coldCoefficients[0] = coefficients[1][0].Convert( HeatCoefficientType.WATTS_M2K );
		coldCoefficients[1] = coefficients[1][1].Convert( HeatCoefficientType.WATTS_M2K );

		double hotCoefficient = HeatExchanger.GetWeightedAverage( exchanger, 0, hotCoefficients );
		double coldCoefficient = HeatExchanger.GetWeightedAverage( exchanger, 1, coldCoefficients );
		double overall = 1d / ( 1d / hotCoefficient + 1d / coldCoefficient + resistance );

		double hotTemperature = states[0].Temperature.Convert( TemperatureType.Kelvin );
		double coldTemperature = states[1].Temperature.Convert( TemperatureType.Kelvin );
		StreamState hotState = states[0];
		StreamState coldState = states[1];
		bool hotPortless = exchanger.IsPortless[0];
		bool coldPortless = exchanger.IsPortless[1];
		// The nozzle ratio is based on the hot side's temperature range when that side is
		// portless, and on the cold side's otherwise.
		int referenceSide = hotPortless ? 0 : 1;
		Fluids.Fluid hotFluid = model.Fluids[0];
		Fluids.Fluid coldFluid = model.Fluids[1];
		bool hotFixed = fixedSides[0];
		bool coldFixed = fixedSides[1];

		int iteration = 0;
		double previousOverall;
		double[] hotFactors;
		double[] coldFactors;
		Temperature hotWall;
		Temperature coldWall;
		do
		{
			double hotWallValue = hotTemperature + ( coldTemperature - hotTemperature ) * overall / hotCoefficient;
			double coldWallValue = coldTemperature + ( hotTemperature - coldTemperature ) * overall / coldCoefficient;

			// For the first 100 passes the wall temperatures are clamped between the two mean
			// stream temperatures. After that they are held within each stream's own
			// inlet-to-outlet range, and a pass beyond 200 throws TemperatureRangeException.
			if ( iteration < 100 )
			{
				hotWall = new Temperature( TemperatureType.Kelvin, FloatComparer.Clamp( hotTemperature, coldTemperature, hotWallValue ) );
				coldWall = new Temperature( TemperatureType.Kelvin, FloatComparer.Clamp( hotTemperature, coldTemperature, coldWallValue ) );
			}
			else
			{
				hotWall = new Temperature( TemperatureType.Kelvin, FloatComparer.Clamp( hotState.InletTemperature.Inlet.Convert( TemperatureType.Kelvin ), hotState.InletTemperature.Outlet.Convert( TemperatureType.Kelvin ), hotWallValue ) );
				coldWall = new Temperature( TemperatureType.Kelvin, FloatComparer.Clamp( coldState.InletTemperature.Inlet.Convert( TemperatureType.Kelvin ), coldState.InletTemperature.Outlet.Convert( TemperatureType.Kelvin ), coldWallValue ) );
				if ( iteration > 200 )
				{
					throw new TemperatureRangeException();
				}
			}

			// This LMTD uses the model's overall terminal temperatures, not the cell's, because it
			// only feeds the nozzle-ratio correction.
			TemperatureInterval lmtd = LogMeanTemperatureDifference( model.FlowDirection, model.TemperatureStates[0].Inlet, model.TemperatureStates[0].Outlet, model.TemperatureStates[1].Inlet, model.TemperatureStates[1].Outlet );

			double ratio = CopyHelper.GetNozzleRatio( lmtd, model.TemperatureStates[referenceSide].Inlet, model.TemperatureStates[referenceSide].Outlet );
			// The correction falls with the ratio but never below 0.635. A ratio of 1 gives 1 -
			// 0.3 × ln 2 ≈ 0.792, and the floor applies once the ratio exceeds about 2.38.
			double correction = Math.Max( 0.635d, 1d - 0.3d * Math.Log( ratio + 1d ) );
			double reversedCorrection = 1d * correction;

			// Each call returns the side's wall-corrected, weighted coefficient, which replaces
			// the averaged value used for the next wall-temperature estimate.
			ComputeSideFactors( 0, exchanger, hotFluid, hotState, hotFixed, hotPortless, hotWall, hotCoefficients, hotTemperature, correction, reversedCorrection, out hotFactors, out hotCoefficient );
			ComputeSideFactors( 1, exchanger, coldFluid, coldState, coldFixed, coldPortless, coldWall, coldCoefficients, coldTemperature, correction, reversedCorrection, out coldFactors, out coldCoefficient );

			previousOverall = overall;
			overall = 1d / ( 1d / hotCoefficient + 1d / coldCoefficient + resistance );

			// Cancellation is checked once per wall-temperature pass, so a long iteration can be
			// stopped between passes.
			if ( isCancelled() )
			{
				throw new InvalidDesignException();
			}

			iteration++;
		}
		while ( IsRelativeChange( previousOverall, overall ) );

		ExchangerCell cell = new ExchangerCell();

		cell.SideCoefficients[0] = new HeatCoefficient( HeatCoefficientType.WATTS_M2K, hotCoefficient );
		cell.SideCoefficients[1] = new HeatCoefficient( HeatCoefficientType.WATTS_M2K, coldCoefficient );
		// The stored mean coefficient includes the exchanger's correction, so the area below is
		// sized with the corrected value and not the raw overall.
		cell.MeanCoefficient = new HeatCoefficient( HeatCoefficientType.WATTS_M2K, overall * exchanger.ComputeCorrection() );
		cell.Factors = new double[] { exchanger.GetWeightedValue( 0, hotFactors ), exchanger.GetWeightedValue( 1, coldFactors ) };
		cell.Temperatures = new Temperature[] { hotWall, coldWall };
		cell.Viscosities = new Viscosity[]
		{
			model.Fluids[0].GetViscosity( cell.Temperatures[0], model.Fluids[0].GetVaporQuality( cell.Temperatures[0] ) ).Tertiary,
			model.Fluids[1].GetViscosity( cell.Temperatures[1], model.Fluids[1].GetVaporQuality( cell.Temperatures[1] ) ).Tertiary
		};
		cell.Interval = LogMeanTemperatureDifference( model.FlowDirection, states[0].InletTemperature.Inlet, states[0].InletTemperature.Outlet, states[1].InletTemperature.Inlet, states[1].InletTemperature.Outlet );
		// K and °C intervals are equal, so mixing W/m²K and W/m²°C keeps the magnitude. For
		// example 10000 W / (500 × 20) = 1 m².
		cell.Area = new Area( AreaType.MeterSqrd, duty.Convert( HeatUnitType.Watts ) / ( cell.MeanCoefficient.Convert( HeatCoefficientType.WATTS_M2C ) * cell.Interval.Convert( TemperatureIntervalType.Celsius ) ) );
		// Exponents holds the exchanger-weighted tertiary channel velocities of each side.
		cell.Exponents = new double[] { exchanger.GetWeightedValue( 0, states[0].PhaseList.Tertiary.Velocities ), exchanger.GetWeightedValue( 1, states[1].PhaseList.Tertiary.Velocities ) };
		cell.Velocities = new Velocity[]
		{
			PressureDropCalculator.ComputeMixtureVelocity( exchanger, model, states[0].Densities.Tertiary, 0 ),
			PressureDropCalculator.ComputeMixtureVelocity( exchanger, model, states[1].Densities.Tertiary, 1 )
		};

		return cell;
	}

	/// <summary>
	/// The multiplier applies only on a portless side of a locked or reversed exchanger. It is
	/// skipped when a fixed side's inlet and outlet agree within temperatureTolerance. The reversed
	/// case is also skipped for SPW variant 42.
	/// </summary>
	private static void ComputeSideFactors( int side,
		HeatExchanger exchanger,
		Fluids.Fluid fluid,
		StreamState state,
		bool isFixed,
		bool isPortless,
		Temperature wallTemperature,
		double[] coefficients,
		double bulkTemperature,
		double correction,
		double reversedCorrection,
		out double[] factors,
		out double coefficient )
	{
		// The multiplier stays 1 unless one of the portless cases below applies. When both apply,
		// the reversed value is the one kept because it is assigned last.
		double multiplier = 1d;
		factors = new double[2];

		if ( exchanger.IsLocked && isPortless )
		{
			if ( !isFixed || !state.InletTemperature.Inlet.EqualsWithTolerance( state.InletTemperature.Outlet, temperatureTolerance ) )
			{
				multiplier = correction;
			}
		}

		if ( exchanger.IsReversed && isPortless )
		{
			if ( exchanger.FamilyCode != FamilyCodes.SPW || exchanger.ModelVariant != 42 )
			{
				if ( !isFixed || !state.InletTemperature.Inlet.EqualsWithTolerance( state.InletTemperature.Outlet, temperatureTolerance ) )
				{
					multiplier = reversedCorrection;
				}
			}
		}

		// A vapor fraction not below 1 that is either fixed (not open) or belongs to a gas uses
		// the temperature-ratio correction. For example a 400 K bulk and 350 K wall give
		// (400/350)^0.47 ≈ 1.065 at both points.
		if ( !( state.VaporFraction.Value < 1d ) && ( !state.VaporFraction.IsValueOpen || fluid.IsGas ) )
		{
			factors[0] = FloatComparer.Power( bulkTemperature / wallTemperature.Convert( TemperatureType.Kelvin ), 0.47d );
			factors[1] = factors[0];
		}
		else
		{
			Viscosity wallViscosity;
			// Isothermal fluids keep the stream's mean vapor fraction at the wall, while other
			// fluids take the quality the fluid reports at the wall temperature.
			if ( !fluid.IsIsoThermal )
			{
				wallViscosity = fluid.GetViscosity( wallTemperature, fluid.GetVaporQuality( wallTemperature ) ).Tertiary;
			}
			else
			{
				wallViscosity = fluid.GetViscosity( wallTemperature, state.VaporFraction ).Tertiary;
			}

			if ( wallViscosity.Value < 0d )
			{
				throw new NegativeViscosityException();
			}

			// Bulk-to-wall viscosity ratio, raised to each point's own exponent taken from the
			// primary entry of the state's coefficient set.
			double ratio = state.Viscosities.Tertiary.Convert( ViscosityType.PAS ) / wallViscosity.Convert( ViscosityType.PAS );
			factors[0] = FloatComparer.Power( ratio, state.Coefficients.Primary[0] );
			factors[1] = FloatComparer.Power( ratio, state.Coefficients.Primary[1] );
		}

		// Both point values are corrected and multiplied before weighting, so the out coefficient
		// is a single weighted W/m²K value for the side.
		coefficient = HeatExchanger.GetWeightedAverage( exchanger, side, new double[] { coefficients[0] * factors[0] * multiplier, coefficients[1] * factors[1] * multiplier } );
	}

	/// <summary>
	/// Turns an inlet/outlet boundary pair into one StreamState per side. Each state holds mean
	/// temperature, mean vapor fraction, phase and fluid properties, some evaluated now and some
	/// through deferred or lazy sets, together with channel results and velocity exponents.
	/// </summary>
	internal static StreamState[] SplitSegments( HeatExchanger exchanger, HeatExchangerModel model, Common.InOut<ExchangerSegment2> pair )
	{
		StreamState[] result = new StreamState[2];

		for ( int index = 0; index < 2; index++ )
		{
			int side = index;
			StreamState state = new StreamState();
			state.InletTemperature = new Common.InOut<Temperature>( pair.Inlet.Temperatures[side], pair.Outlet.Temperatures[side] );
			// The cell temperature is the arithmetic mean of inlet and outlet, for example (80 +
			// 60) / 2 = 70.
			state.Temperature = ( state.InletTemperature.Inlet + state.InletTemperature.Outlet ) / 2d;
			Fluids.Fluid fluid = model.Fluids[side];

			VaporFraction inletFraction = pair.Inlet.VaporFractions[side];
			// An open vapor fraction is resolved from the fluid's quality at that boundary
			// temperature before the two fractions are averaged.
			if ( inletFraction.IsValueOpen )
			{
				inletFraction = fluid.GetVaporQuality( pair.Inlet.Temperatures[side] );
			}
			VaporFraction outletFraction = pair.Outlet.VaporFractions[side];
			if ( outletFraction.IsValueOpen )
			{
				outletFraction = fluid.GetVaporQuality( pair.Outlet.Temperatures[side] );
			}

			state.VaporFractionInOut = new Common.InOut<VaporFraction>( inletFraction, outletFraction );
			// Mean vapor fraction is the average of the inlet and outlet mass fractions, so 0.2
			// and 0.6 give 0.4.
			double meanFraction = ( state.VaporFractionInOut.Inlet.Convert( VaporFractionType.Mass, fluid ) + state.VaporFractionInOut.Outlet.Convert( VaporFractionType.Mass, fluid ) ) * 0.5d;
			state.VaporFraction = new VaporFraction( VaporFractionType.Mass, meanFraction );

			FluidPhase phase = FluidPhase.TwoPhase;
			// Only an exact 1 counts as vapor and an exact 0 as liquid; any other mean, including
			// a liquid inlet with a vapor outlet, is two-phase.
			if ( state.VaporFraction.Value == 1d )
			{
				phase = FluidPhase.Vapor;
			}
			else if ( state.VaporFraction.Value == 0d )
			{
				phase = FluidPhase.Liquid;
			}

			// The deferred getters capture these locals, which are declared afresh on each loop
			// pass, so each side's lambdas use that side's own fluid and boundary values.
			Common.InOut<Temperature> temperatures = state.InletTemperature;
			Common.InOut<VaporFraction> vaporFractions = state.VaporFractionInOut;
			Temperature temperature = state.Temperature;
			VaporFraction vaporFraction = state.VaporFraction;

			state.DensityInOut = new DeferredInOut<ValueSet<Density>>(
				() => fluid.GetDensity( temperatures.Inlet, vaporFractions.Inlet ),
				() => fluid.GetDensity( temperatures.Outlet, vaporFractions.Outlet ) );
			state.ThermalConductivityInOut = new DeferredInOut<ValueSet<ThermalConductivity>>(
				() => fluid.GetThermalConductivity( temperatures.Inlet, vaporFractions.Inlet ),
				() => fluid.GetThermalConductivity( temperatures.Outlet, vaporFractions.Outlet ) );
			state.ViscosityInOut = new DeferredInOut<ValueSet<Viscosity>>(
				() => fluid.GetViscosity( temperatures.Inlet, vaporFractions.Inlet ),
				() => fluid.GetViscosity( temperatures.Outlet, vaporFractions.Outlet ) );
			state.HeatInOut = new DeferredInOut<ValueSet<IHeat>>(
				() => fluid.GetSpecificHeat( temperatures.Inlet, vaporFractions.Inlet ),
				() => fluid.GetSpecificHeat( temperatures.Outlet, vaporFractions.Outlet ) );

			state.Densities = fluid.GetDensity( temperature, vaporFraction );
			state.ThermalConductivities = fluid.GetThermalConductivity( temperature, vaporFraction );
			state.Viscosities = fluid.GetViscosity( temperature, vaporFraction );
			ValueSet<IHeat> specificHeat = fluid.GetSpecificHeat( temperature, vaporFraction );

			// Checks the inlet, outlet and mean property sets, throwing PropertyRangeException
			// before any of them is used to build the property model.
			ValidateProperties( model.SideSwapped[side], state, fluid, temperatures, temperature, specificHeat );

			state.PropertyModel = new ThermalPropertyModel( specificHeat, state.Viscosities, state.ThermalConductivities, phase );

			// Two-phase states fill five slots, with the last two holding empty results.
			// Single-phase states hold two values plus the phase. In the spiral-exchanger
			// single-phase case, the values are computed at once.
			if ( !exchanger.IsSpiral )
			{
				// The non-spiral path computes channel results from the tube passes, the flow and
				// the side's channel models, using the nozzle factor as the ratio.
				double ratio = exchanger.Nozzles[side].FactorB;
				int[] passes = exchanger.TubePasses[side];
				IFlow flow = model.StreamMassFlows[side];
				ChannelModel[] channels = exchanger.Segments[side];

				if ( phase == FluidPhase.TwoPhase )
				{
					state.PhaseList = new LazyValueSet<ChannelResult>(
						() => ChannelResult.ComputeChannels( exchanger, passes, flow, channels, state.Viscosities.Primary, ratio ),
						() => ChannelResult.ComputeChannels( exchanger, passes, flow, channels, state.Viscosities.Secondary, ratio ),
						() => ChannelResult.ComputeChannels( exchanger, passes, flow, channels, state.Viscosities.Tertiary, ratio ),
						() => new ChannelResult(),
						() => new ChannelResult() );
					state.Coefficients = new LazyValueSet<double[]>(
						() => ComputeExponents( state.PhaseList.Primary ),
						() => ComputeExponents( state.PhaseList.Secondary ),
						() => ComputeExponents( state.PhaseList.Tertiary ),
						() => ComputeExponents( state.PhaseList.Quaternary ),
						() => ComputeExponents( state.PhaseList.Quinary ) );
				}
				else
				{
					state.PhaseList = new LazyValueSet<ChannelResult>(
						() => ChannelResult.ComputeChannels( exchanger, passes, flow, channels, state.Viscosities.Primary, ratio ),
						() => ChannelResult.ComputeChannels( exchanger, passes, flow, channels, state.Viscosities.Secondary, ratio ),
						phase );
					state.Coefficients = new LazyValueSet<double[]>(
						() => ComputeExponents( state.PhaseList.Primary ),
						() => ComputeExponents( state.PhaseList.Secondary ),
						phase );
				}
			}
			else if ( phase == FluidPhase.TwoPhase )
			{
				state.PhaseList = new LazyValueSet<ChannelResult>(
					() => ChannelResult.CreateFromFlow( side, model.StreamMassFlows[side], exchanger, state.Densities.Primary, state.Viscosities.Primary ),
					() => ChannelResult.CreateFromFlow( side, model.StreamMassFlows[side], exchanger, state.Densities.Secondary, state.Viscosities.Secondary ),
					() => ChannelResult.CreateFromFlow( side, model.StreamMassFlows[side], exchanger, state.Densities.Tertiary, state.Viscosities.Tertiary ),
					() => new ChannelResult(),
					() => new ChannelResult() );
				state.Coefficients = new LazyValueSet<double[]>(
					() => ComputeExponents( state.PhaseList.Primary ),
					() => ComputeExponents( state.PhaseList.Secondary ),
					() => ComputeExponents( state.PhaseList.Tertiary ),
					() => ComputeExponents( state.PhaseList.Quaternary ),
					() => ComputeExponents( state.PhaseList.Quinary ) );
			}
			else
			{
				state.PhaseList = new ValueSet<ChannelResult>(
					ChannelResult.CreateFromFlow( side, model.StreamMassFlows[side], exchanger, state.Densities.Primary, state.Viscosities.Primary ),
					ChannelResult.CreateFromFlow( side, model.StreamMassFlows[side], exchanger, state.Densities.Secondary, state.Viscosities.Secondary ),
					phase );
				state.Coefficients = new ValueSet<double[]>(
					ComputeExponents( state.PhaseList.Primary ),
					ComputeExponents( state.PhaseList.Secondary ),
					phase );
			}

			result[side] = state;
		}

		return result;
	}

	/// <summary>
	/// Validates every property set the state holds, in a fixed order: inlet density, conductivity
	/// and viscosity, then the outlet ones, then the mean properties and specific heat. The first
	/// failure throws.
	/// </summary>
	private static void ValidateProperties( bool swapped, StreamState state, Fluids.Fluid fluid, Common.InOut<Temperature> temperatures, Temperature temperature, ValueSet<IHeat> specificHeat )
	{
		ValidateProperty<Density>( state.DensityInOut.Inlet, fluid.Name, swapped, temperatures.Inlet );
		ValidateProperty<ThermalConductivity>( state.ThermalConductivityInOut.Inlet, fluid.Name, swapped, temperatures.Inlet );
		ValidateProperty<Viscosity>( state.ViscosityInOut.Inlet, fluid.Name, swapped, temperatures.Inlet );
		ValidateProperty<Density>( state.DensityInOut.Outlet, fluid.Name, swapped, temperatures.Outlet );
		ValidateProperty<ThermalConductivity>( state.ThermalConductivityInOut.Outlet, fluid.Name, swapped, temperatures.Outlet );
		ValidateProperty<Viscosity>( state.ViscosityInOut.Outlet, fluid.Name, swapped, temperatures.Outlet );
		ValidateProperty<Density>( state.Densities, fluid.Name, swapped, temperature );
		ValidateProperty<ThermalConductivity>( state.ThermalConductivities, fluid.Name, swapped, temperature );
		ValidateProperty<Viscosity>( state.Viscosities, fluid.Name, swapped, temperature );
		ValidateProperty<IHeat>( specificHeat, fluid.Name, swapped, temperature );
	}

	private static void ValidateProperty<T>( ValueSet<T> values, string fluidName, bool swapped, Temperature temperature ) where T : IMeasurement
	{
		// The unit label is the measurement's type name with its last four characters removed and
		// lowercased, so a type named ViscosityType gives viscosity; a name shorter than four
		// characters makes Substring throw ArgumentOutOfRangeException.
		string typeName = values.Tertiary.MeasurementUOM.GetType().Name;
		string unit = typeName.Substring( 0, typeName.Length - 4 ).ToLower();

		if ( unit == StringTable.GetText2( 91259 ) )
		{
			unit = StringTable.GetText2( 91279 );
		}
		if ( unit == StringTable.GetText2( 91300 ) )
		{
			unit = StringTable.GetText2( 91313 );
		}

		// The tertiary value is checked first, then primary, then secondary, each with its own
		// message, so only the first negative value found is reported.
		if ( values.Tertiary.Value < 0d )
		{
			throw new PropertyRangeException( fluidName, swapped, temperature, unit, StringTable.GetText2( 91327 ) );
		}
		if ( values.Primary.Value < 0d )
		{
			throw new PropertyRangeException( fluidName, swapped, temperature, unit, StringTable.GetText2( 22306 ) );
		}
		if ( values.Secondary.Value < 0d )
		{
			throw new PropertyRangeException( fluidName, swapped, temperature, unit, StringTable.GetText2( 22313 ) );
		}
	}

	/// <summary>
	/// Each point's exponent is 0.3 / (v + 6)^0.125 for that point's velocity; v = 10 gives 0.3 /
	/// √2 ≈ 0.212. The method reads only Velocities[0] and [1].
	/// </summary>
	public static double[] ComputeExponents( ChannelResult result )
	{
		double[] exponents = new double[2];
		exponents[0] = 0.3d / FloatComparer.Power( result.Velocities[0] + 6d, 0.125d );
		exponents[1] = 0.3d / FloatComparer.Power( result.Velocities[1] + 6d, 0.125d );
		return exponents;
	}

	/// <summary>
	/// Relative test on the ratio of two coefficients: 1000 against 1000.05 differs by 5e-5 and
	/// counts as unchanged, while 1000 against 1000.2 (2e-4) counts as changed.
	/// </summary>
	public static bool IsCoefficientChanged( HeatCoefficient current, HeatCoefficient previous )
	{
		return Math.Abs( current / previous - 1d ) >= RelativeTolerance;
	}

	/// <summary>
	/// Same relative test on plain doubles. A previous value of zero makes the division infinite or
	/// NaN.
	/// </summary>
	public static bool IsRelativeChange( double current, double previous )
	{
		return Math.Abs( current / previous - 1d ) >= RelativeTolerance;
	}

	/// <summary>
	/// Chooses the saturation temperature for a fixed side, the bubble point when the side is
	/// swapped and the dew point otherwise, and passes null for a free side. Everything else,
	/// including the ref arrays the caller reads back, goes straight to the calculator.
	/// </summary>
	internal static HeatCoefficient[] ComputeSideCoefficients( HeatExchanger exchanger,
		HeatExchangerModel model,
		int side,
		int segment,
		bool isFixed,
		StreamState state,
		StreamState previousState,
		double geometryValue,
		TemperatureInterval interval,
		double tolerance,
		HeatCoefficient[] coefficients,
		ref HeatCoefficient[] previousCoefficients,
		ref int[] iterations )
	{
		Temperature saturation = isFixed
			? ( model.SideSwapped[side] ? model.Fluids[side].GetBubTemperature() : model.Fluids[side].GetDewTemperature() )
			: null;

		return HeatCoefficientCalculator.CalculateCoefficients( exchanger, model, side, state, previousState, segment, isFixed, saturation, tolerance, geometryValue, interval, coefficients, ref previousCoefficients, ref iterations );
	}

	/// <summary>
	/// U = Q / (ΔT × A) in W/m²°C. For example 10000 W across 20°C and 1 m² gives 500.
	/// </summary>
	internal static HeatCoefficient OverallCoefficient( HeatUnit duty, TemperatureInterval interval, Area area )
	{
		return new HeatCoefficient( HeatCoefficientType.WATTS_M2C, duty.Convert( HeatUnitType.Watts ) / ( interval.Convert( TemperatureIntervalType.Celsius ) * area.Convert( AreaType.MeterSqrd ) ) );
	}

	/// <summary>
	/// Duty-weighted sum of each process state's LMTD. For example states carrying 40% and 60% of
	/// the duty at 30 and 20 degrees give 12 + 12 = 24. A null list is built from the model first.
	/// </summary>
	internal static TemperatureInterval SumLayerIntervals( HeatExchangerModel model, List<ProcessState> states = null )
	{
		if ( states == null )
		{
			states = ExchangerSegment2.BuildHeatUnits( model, true );
		}

		TemperatureInterval total = new TemperatureInterval();
		foreach ( ProcessState state in states )
		{
			TemperatureInterval interval = LogMeanTemperatureDifference( model.FlowDirection,
				state.Input.InOutStreams[0].Inlet.StreamTemperature,
				state.Input.InOutStreams[0].Outlet.StreamTemperature,
				state.Input.InOutStreams[1].Inlet.StreamTemperature,
				state.Input.InOutStreams[1].Outlet.StreamTemperature );
			total = total + interval * ( state.Input.HeatUnit / model.Duty );
		}

		return total;
	}

	/// <summary>
	/// LMTD from the two end differences, paired by flow direction. Counter-current hot 100→60 and
	/// cold 20→50 give ends 50 and 40, so (50 - 40) / ln(50/40) ≈ 44.8°C. When the ends differ by
	/// 1e-06 or less, the first difference is returned to avoid dividing by ln(1) = 0.
	/// </summary>
	public static TemperatureInterval LogMeanTemperatureDifference( Common.FlowDirectionFluid direction, Temperature hotInlet, Temperature hotOutlet, Temperature coldInlet, Temperature coldOutlet )
	{
		double first;
		double second;

		if ( direction == Common.FlowDirectionFluid.CounterCurrent )
		{
			first = Math.Abs( hotInlet.Convert( TemperatureType.Celsius ) - coldOutlet.Convert( TemperatureType.Celsius ) );
			second = Math.Abs( hotOutlet.Convert( TemperatureType.Celsius ) - coldInlet.Convert( TemperatureType.Celsius ) );
		}
		else
		{
			first = Math.Abs( hotInlet.Convert( TemperatureType.Celsius ) - coldInlet.Convert( TemperatureType.Celsius ) );
			second = Math.Abs( hotOutlet.Convert( TemperatureType.Celsius ) - coldOutlet.Convert( TemperatureType.Celsius ) );
		}

		if ( Math.Abs( first - second ) > 1e-06d )
		{
			return new TemperatureInterval( TemperatureIntervalType.Celsius, ( first - second ) / Math.Log( first / second ) );
		}

		return new TemperatureInterval( TemperatureIntervalType.Celsius, first );
	}

	#endregion
}
