/*
 * Rates one heat exchanger design by turning an exchanger model into calculation inputs, running
 * the external calculation and converting its result into a HeatExchangerSpec. Calculate is the
 * entry point: BuildTransferContext packs run settings into a BaseExchanger and the stream data
 * into a HeatExchangerModel, then RunCalculation hands both to CalculationRunner and passes the
 * returned planner to BuildSpec. BuildSpec writes the summary and one answer per side, then
 * attaches a tree of detail records built recursively from the planner's zones and segments.
 * RunInput.woc chooses between the plate branch, which needs ChannelComb and PlateConstant, and
 * the spiral branch, which needs the width, pitch and spacing values.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Common;
using Fluids;
using HxData.Model;
using Measurements;
using Fluid = Fluids.Fluid;

public class ExchangerRating
{
	public const double HalfValue = 0.5;

	/// <summary>
	/// Filled by the first Calculate call that gets a non-null result; a null result is not kept,
	/// so a run that found no solution is repeated in full on the next call.
	/// </summary>
	private HeatExchangerSpec cachedSpec;

	internal IHxModelSource   Context { get; private set; }
	internal ExchangerModel   RunInput { get; private set; }
	internal ModelComb        ModelComb { get; private set; }
	internal ChannelComb      ChannelComb { get; private set; }
	internal InOut<ScheduleNominalSize>[] NozzleSizes { get; private set; }
	internal PlateConstant    PlateConstant { get; private set; }
	internal ModelControl     ModelControl { get; private set; }
	internal MetalMatlCode    PlateMatlCode { get; private set; }
	internal PlateThickness   PlateThickness { get; private set; }
	internal int              MaxNoOfPlates { get; private set; }
	internal InputModelMapper ModelInput { get; private set; }
	internal GasketMatlCode[] GasketMatlCode { get; private set; }
	/// <summary>
	/// Set only inside BuildTransferContext and only for the Maxchanger family, so it stays
	/// unassigned until Calculate has run for such a model.
	/// </summary>
	internal MxCornerAngle CornerAngle { get; private set; }
	internal MxCoverPlate CoverPlate { get; private set; }
	/// <summary>
	/// A new tracker per instance; Calculate passes it to RunCalculation, so progress from one
	/// rating stays on this object.
	/// </summary>
	internal ProgressTracker  FlowOptions { get; private set; }
	internal Length           SpiralPlateWidth { get; private set; }
	internal Length[]         WidthStudPitch { get; private set; }
	internal Length[]         LengthStudPitch { get; private set; }
	internal Length[]         ChannelSpacing { get; private set; }

	/// <summary>
	/// Constructor for the plate branch: it takes a channel combination and reads ModelComb and
	/// PlateConstant from inputModel, which BuildTransferContext and MinimumPlateCounts later read.
	/// </summary>
	public ExchangerRating(
		IHxModelSource          context,
		ExchangerModel          input,
		InputModelMapper        inputModel,
		ModelControl            modelControl,
		ChannelComb             channelComb,
		InOut<ScheduleNominalSize>[] nominalSizes,
		MetalMatlCode           plateMatlCode,
		PlateThickness          plateThickness,
		int                     maxNoOfPlates,
		GasketMatlCode[]        gasketMatlCode)
	{
		Context         = context;
		RunInput        = input;
		ModelComb       = inputModel.ModelComb;
		NozzleSizes     = nominalSizes;
		GasketMatlCode  = gasketMatlCode;
		ChannelComb     = channelComb;
		ModelControl        = modelControl;
		ModelInput      = inputModel;
		MaxNoOfPlates   = maxNoOfPlates;
		FlowOptions     = new ProgressTracker();
		PlateMatlCode   = plateMatlCode;
		PlateThickness  = plateThickness;
		PlateConstant   = inputModel.ModelComb.GetPlateConstant();
	}

	/// <summary>
	/// Constructor with the spiral plate width, stud pitches and channel spacing that the woc
	/// branch of BuildTransferContext copies into the inputs; it assigns neither ChannelComb nor
	/// PlateConstant.
	/// </summary>
	public ExchangerRating(
		IHxModelSource          context,
		ExchangerModel          input,
		InputModelMapper        inputModel,
		ModelControl            modelControl,
		InOut<ScheduleNominalSize>[] nominalSizes,
		MetalMatlCode           plateMatlCode,
		PlateThickness          plateThickness,
		int                     maxNoOfPlates,
		GasketMatlCode[]        gasketMatlCode,
		Length  SpiralPlateWidth,
		Length[] widthStudPitch,
		Length[] lengthStudPitch,
		Length[] ChannelSpacing)
	{
		Context         = context;
		RunInput        = input;
		ModelComb       = inputModel.ModelComb;
		NozzleSizes     = nominalSizes;
		ModelControl        = modelControl;
		GasketMatlCode  = gasketMatlCode;
		ModelInput      = inputModel;
		MaxNoOfPlates   = maxNoOfPlates;
		FlowOptions     = new ProgressTracker();
		PlateMatlCode   = plateMatlCode;
		PlateThickness  = plateThickness;
		this.SpiralPlateWidth = SpiralPlateWidth;
		WidthStudPitch = widthStudPitch;
		LengthStudPitch = lengthStudPitch;
		this.ChannelSpacing = ChannelSpacing;
	}

	/// <summary>
	/// Rates the heat exchanger once and keeps the result for later calls.
	/// </summary>
	/// <param name="exceedCriteria">a function that controls the exceed criteria</param>
	/// <returns>the rated heat exchanger</returns>
	public HeatExchangerSpec Calculate(Func<bool> exceedCriteria)
	{
		// The inputs are built and the calculation run only while no result is cached; later calls
		// return the same object and ignore a different exceedCriteria.
		if (cachedSpec == null)
		{
			TransferContext transfer = BuildTransferContext();
			// When both sides have channels and their first split channel counts differ, the
			// method is forced to Normal after BuildTransferContext set it; for example counts 10
			// and 9 force Normal. This check runs in both branches, so it can also replace
			// CalcMethods.Spiral.
			if (transfer.Origin.EnabledFlags[0]
				&& transfer.Origin.EnabledFlags[1]
				&& transfer.Origin.ColumnIndexes[0][0] != transfer.Origin.ColumnIndexes[1][0])
			{
				transfer.Origin.CalcMethod = CalcMethods.Normal;
			}
			cachedSpec = RunCalculation(transfer, exceedCriteria, FlowOptions);
		}
		return cachedSpec;
	}

	#region	private Methods

	/// <summary>
	/// To construct the input to the rating calculation.
	/// </summary>
	/// <returns>Returns the model inputs together with the heat exchanger model.</returns>
	private TransferContext BuildTransferContext()
	{
		// One velocity limit per side for each of three uses, indexed 0 and 1 to match SideInputs.
		Velocity[] velocities = new Velocity[2];
		Velocity[] slotVelocities = new Velocity[2];
		Velocity[] outputVelocities = new Velocity[2];
		for (int j = 0; j < 2; j++)
		{
			// The gas check comes first, so a gas side uses the gas limits even when IsTwoPhase is set.
			// Only non-gas IsTwoPhase sides get fixed limits: 150 m/s for family codes below 30, else 120
			// m/s.
			if (RunInput.SideInputs[j].Fluid.IsGas)
			{
				velocities[j] = RunInput.wlx;
				slotVelocities[j] = RunInput.wly;
				outputVelocities[j] = RunInput.wlz;
			}
			else if (RunInput.SideInputs[j].IsTwoPhase)
			{
				if (ModelComb.Model.FamilyCode.code < 30)
				{
					velocities[j] = new Velocity(VelocityType.MeterPerSec, 150.0);
					slotVelocities[j] = new Velocity(VelocityType.MeterPerSec, 150.0);
					outputVelocities[j] = new Velocity(VelocityType.MeterPerSec, 150.0);
				}
				else
				{
					velocities[j] = new Velocity(VelocityType.MeterPerSec, 120.0);
					slotVelocities[j] = new Velocity(VelocityType.MeterPerSec, 120.0);
					outputVelocities[j] = new Velocity(VelocityType.MeterPerSec, 120.0);
				}
			}
			else
			{
				velocities[j] = RunInput.wma;
				slotVelocities[j] = RunInput.wmb;
				outputVelocities[j] = RunInput.wmc;
			}
		}

		// Collects the run settings and geometry the calculation runner reads; the stream data
		// goes into a separate HeatExchangerModel below.
		BaseExchanger inputs = new BaseExchanger();
		inputs.RunMode = RunInput.wkv;
		inputs.IsBatchRun = RunInput.wlt;
		inputs.IsDryRun = RunInput.wlu;
		inputs.IsExtended = false;
		inputs.Velocities = new Velocity[] { velocities[0], velocities[1] };
		// The same slot velocity serves as both the inlet and the outlet limit on each side.
		inputs.VelocitySlots = new InOut<Velocity>[] { new InOut<Velocity>(slotVelocities[0], slotVelocities[0]), new InOut<Velocity>(slotVelocities[1], slotVelocities[1]) };
		inputs.VelocityOutputs = new InOut<Velocity>[] { new InOut<Velocity>(outputVelocities[0], outputVelocities[0]), new InOut<Velocity>(outputVelocities[1], outputVelocities[1]) };
		// Falls back to 5 when there is no ModelControl or its maxPasses is zero or negative.
		inputs.Phase = ((ModelControl != null) && (ModelControl.maxPasses > 0)) ? ModelControl.maxPasses : 5;
		inputs.Pressures = new Pressure[] { RunInput.SideInputs[0].MaxPressureDrop, RunInput.SideInputs[1].MaxPressureDrop };
		inputs.MaxPressure = RunInput.wlv;
		inputs.Variant = ModelComb.Model.model;
		inputs.FamilyCode = ModelComb.Model.FamilyCode.Code;
		inputs.SwitchStates = new InOut<bool>[] { new InOut<bool>(RunInput.SideInputs[0].ConsiderDoubleInlet, RunInput.SideInputs[0].ConsiderDoubleOutlet), new InOut<bool>(RunInput.SideInputs[1].ConsiderDoubleInlet, RunInput.SideInputs[1].ConsiderDoubleOutlet) };
		inputs.RowIndexes = new int[][] { new int[] { RunInput.SideInputs[0].NoOfPassesSplit1, RunInput.SideInputs[0].NoOfPassesSplit2 }, new int[] { RunInput.SideInputs[1].NoOfPassesSplit1, RunInput.SideInputs[1].NoOfPassesSplit2 } };
		inputs.Revision = RunInput.wky;
		// Revision and IsMetric both come from wky, which counts as metric when it is positive.
		inputs.IsMetric = RunInput.wky > 0;

		// The minimum number of times that the fluid travels across the channel. 
		inputs.Level = Math.Max(1, RunInput.wkz);
		inputs.ColumnIndexes = new int[][] { new int[] { RunInput.SideInputs[0].NoOfChannelsSplit1, RunInput.SideInputs[0].NoOfChannelsSplit2 }, new int[] { RunInput.SideInputs[1].NoOfChannelsSplit1, RunInput.SideInputs[1].NoOfChannelsSplit2 } };
		inputs.Ratio = RunInput.wlg;
		// Enabled only when the model has at least one L-frame entry.
		inputs.IsEnabled = ModelComb.Model.ModelLFrames.Count > 0;
		// Both lines index NozzleSizes at 0 and 1, so the array needs an entry per side with inlet
		// and outlet sizes set.
		inputs.AreaSlots = new InOut<Area>[] { new InOut<Area>(this.NozzleSizes[0].Inlet.FlowArea, this.NozzleSizes[0].Outlet.FlowArea), new InOut<Area>(this.NozzleSizes[1].Inlet.FlowArea, this.NozzleSizes[1].Outlet.FlowArea) };
		inputs.LengthSlots = new InOut<Length>[] { new InOut<Length>(this.NozzleSizes[0].Inlet.NominalSize.Size, this.NozzleSizes[0].Outlet.NominalSize.Size), new InOut<Length>(this.NozzleSizes[1].Inlet.NominalSize.Size, this.NozzleSizes[1].Outlet.NominalSize.Size) };

		// Plate branch only: the method comes from the channel combination, and Sequence is the
		// larger of the two per-side minimum plate counts, which is -1 when MinimumPlateCounts
		// does not apply.
		if (RunInput.woc == false)
		{
			inputs.CalcMethod = ChannelComb.ChnlCombination.CalcMethod.Method;
			inputs.Stage = MaxNoOfPlates;

			//get minimum plate count
			inputs.Sequence = MinimumPlateCounts().Max();
		}

		if (ModelControl != null
			&& ModelControl.PlateCountGroup != null
			&& ModelControl.PlateCountGroup.PlateCountGroupDetail.Count > 0)
		{
			// Plate counts are sorted ascending with duplicates kept; details of 40, 20 and 30
			// give [20, 30, 40]. An empty or missing group leaves SelectedIndexes untouched.
			inputs.SelectedIndexes = new List<int>(
				from pc in ModelControl.PlateCountGroup.PlateCountGroupDetail
				orderby pc.plateCount
				select pc.plateCount);
		}

		// For Maxchanger models the corner angle and cover plate are looked up with the same key
		// values, and their thicknesses become Height and Width.
		if (ModelComb.Model.FamilyCode.Code == FamilyCodes.Maxchanger)
		{
			CornerAngle = MxPartLookup.GetMxCornerAngle(
				Context.MxCornerAngles,
				RunInput.ProductionLocation,
				RunInput.EngineeringStandard,
				RunInput.wlv,
				RunInput.MaxSideTemperature,
				RunInput.wli,
				RunInput.wlj,
				PlateMatlCode);

			CoverPlate = MxPartLookup.GetMxCoverPlate(
				Context.MxCoverPlates,
				RunInput.ProductionLocation,
				RunInput.EngineeringStandard,
				RunInput.wlv,
				RunInput.MaxSideTemperature,
				RunInput.wli,
				RunInput.wlj,
				PlateMatlCode);

			inputs.Height = CornerAngle.Thickness;
			inputs.Width = CoverPlate.Thickness;
			inputs.IsArchived = CornerAngle.IsHalfPipe;
		}

		if (RunInput.woc == false)
		{
			// Casts the two channel constants of each side to ChannelModel; BuildSpec later reads
			// the channel names from these cells.
			inputs.Cells = new ChannelModel[][]
			{
				new ChannelModel[] { (ChannelModel)ChannelComb.ChnlConstants[0][0], (ChannelModel)ChannelComb.ChnlConstants[0][1] },
				new ChannelModel[] { (ChannelModel)ChannelComb.ChnlConstants[1][0], (ChannelModel)ChannelComb.ChnlConstants[1][1] }
			};
		}

		// Welded families with a first channel name ending in "DB" get ActiveFlags set; BuildSpec
		// then reports empty port lengths for that side.
		bool isWeldedFamily = this.ModelComb.Model.FamilyCode.Code == FamilyCodes.DPW ||
		                      this.ModelComb.Model.FamilyCode.Code == FamilyCodes.SPW ||
		                      this.ModelComb.Model.FamilyCode.Code == FamilyCodes.SuperMax ||
		                      this.ModelComb.Model.FamilyCode.Code == FamilyCodes.HPW;
		inputs.ActiveFlags = new bool[2]
		{
			isWeldedFamily && this.ChannelComb.ChnlConstants[0][0].chnlName.EndsWith("DB"),
			isWeldedFamily && this.ChannelComb.ChnlConstants[1][0].chnlName.EndsWith("DB")
		};
		// A side counts as enabled when its two channel split counts add up to more than zero;
		// Calculate reads these flags.
		inputs.EnabledFlags = new bool[2] { inputs.ColumnIndexes[0].Sum() > 0, inputs.ColumnIndexes[1].Sum() > 0 };

		// A single factor set is built here and used for both sides at the end of this block.
		LossFactors factors = new LossFactors();
		factors.coefficient = RunInput.wld.FactorA;
		factors.baseTemperature = RunInput.wld.FactorB;
		factors.firstLossPercent = RunInput.wld.FactorC;
		factors.baseValue = PerformanceFactorSet.MaxFactor;
		factors.minimumFactor = PerformanceFactorSet.MinFactor;

		// The exception tables are consulted only when factor A, B or C or the performance value
		// is non-zero, or the label is "default"; otherwise scale and second loss keep their
		// initial values.
		if (RunInput.wld.FactorA != 0.0 || RunInput.wld.FactorB != 0.0 || RunInput.wld.FactorC != 0.0 || RunInput.wld.PerformanceValue != 0 || RunInput.wld.Label == "default")
		{
			// The first exception matching both this model combination and the factor level wins;
			// with no match the values stay as they were.
			PerformanceFactorException pfe = Context.PerformanceFactorExceptions
				.Where(delegate(PerformanceFactorException pfe1)
					{
						return pfe1.modelCombId == ModelComb.modelCombId &&
						       pfe1.performanceFactorId == RunInput.wld.Level;
					})
				.FirstOrDefault();
			if (pfe != null)
			{
				factors.scale = pfe.CoefficientA;
				factors.secondLossPercent = pfe.CoefficientC;
			}

			// For DRARETRA models these values replace the performance-factor exception. An DRARETRA model
			// without a matching DRARETRA exception gets zero scale and second loss, even if pfe was
			// found.
			if (ModelComb.IsDRARETRA)
			{
				DRARETRAPerformanceFactorException Apf = Context.DRARETRAPerformanceFactorExceptions
					.Where(delegate(DRARETRAPerformanceFactorException Apf1)
						{
							return Apf1.modelCombId == ModelComb.modelCombId;
						})
					.FirstOrDefault();

				if (Apf != null)
				{
					// The DRARETRA coefficients are interpolated linearly on wle in Celsius between 1
					// and 5, and the formula meets Amax at 1 and Amin at 5. For example, wle = 3
					// gives (Amin - Amax) * (-2) / 4 + Amin, the midpoint of Amin and Amax.
					if (RunInput.wle.Convert(TemperatureIntervalType.Celsius) >= 5)
					{
						factors.scale = Apf.Amin;
						factors.secondLossPercent = Apf.Cmin;
					}
					else if (RunInput.wle.Convert(TemperatureIntervalType.Celsius) <= 1)
					{
						factors.scale = Apf.Amax;
						factors.secondLossPercent = Apf.Cmax;
					}
					else
					{
						factors.scale =
							(Apf.Amin - Apf.Amax)*(RunInput.wle.Convert(TemperatureIntervalType.Celsius) - 5)/4 + Apf.Amin;
						factors.secondLossPercent =
							(Apf.Cmin - Apf.Cmax)*(RunInput.wle.Convert(TemperatureIntervalType.Celsius) - 5)/4 + Apf.Cmin;
					}
				}
				else
				{
					factors.scale = 0.0;
					factors.secondLossPercent = 0.0;
				}
			}
		}

		// All-welded models turn both factor groups off, whatever values were found above.
		if (ModelComb.Model.IsAllWelded)
		{
			factors.scaleEnabled = false;
			factors.usesLossPercents = false;
		}
		else
		{
			// Scaling is enabled by a positive coefficient, or by positive scale and base value
			// together; for example a coefficient of 0 with scale 0.2 and base 1 still enables it.
			// The loss flag follows the same pattern with the loss percents.
			factors.scaleEnabled = (factors.coefficient > 0.0) || ((factors.scale > 0.0) && (factors.baseValue > 0.0));
			factors.usesLossPercents = (factors.firstLossPercent > 0.0) || ((factors.secondLossPercent > 0.0) && (factors.minimumFactor > 0.0));
		}
		inputs.Elements = new LossFactors[] { factors, factors };

		if (RunInput.woc == false)
		{
			// Plate geometry comes from PlateConstant and the first channel of side 0; the radius
			// is half of DepthHeight, and a missing slit resistance counts as 0.
			ShellGeometry plate = new ShellGeometry();
			plate.CrossSection = new Area(AreaType.MeterSqrd, PlateConstant.AllowablePressure);
			plate.SegmentCounts = new int[] {PlateConstant.depth1, PlateConstant.depth2};
			plate.Fouling = new HxResistance(HxResistanceType.DIMENSIONLESS, ChannelComb.ChnlConstants[0][0].slitResistance ?? 0);
			plate.Radius = new Length(LengthType.Meter, PlateConstant.DepthHeight/2);
			plate.ShapeFactor = PlateConstant.EnlargedLength;
			plate.FlowRate = PlateConstant.AreaCoefficient;
			plate.Spacing = new Length(LengthType.Meter, PlateConstant.Length);
			plate.Conductivity = PlateMatlCode.ThermalConductivity;
			plate.WallThickness = PlateThickness.Thickness;
			plate.Width = new Length(LengthType.Meter, PlateConstant.Width);
			plate.Velocity = PlateConstant.portPressureConstant;
			// -1 marks a missing alternate port pressure constant.
			plate.Temperature = PlateConstant.portPressureConstantAlt == null ? -1 : (double)PlateConstant.portPressureConstantAlt;
			plate.FlowType = PlateConstant.portPressure;
			plate.TubeCounts = new int[] {PlateConstant.split1, PlateConstant.split2};
			inputs.CalcConfig = plate;

			// The outlet port length uses the alternate diameter only when it is present and
			// positive, and otherwise repeats the main port diameter.
			inputs.CalcConfig.PortLengths =  new InOut<Length>(
				ChannelComb.ChnlConstants[0][0].PortDiameter, 
				(ChannelComb.ChnlConstants[0][0].portDiameterAlt != null && ChannelComb.ChnlConstants[0][0].portDiameterAlt.Value > 0) ? 
					ChannelComb.ChnlConstants[0][0].PortDiameterAlt : 
					ChannelComb.ChnlConstants[0][0].PortDiameter);
			inputs.HasSelection = RunInput.woz && ModelComb.IsModularModel;
			// For SPW model 42 the batch and dry-run flags copied from RunInput are turned off
			// again.
			if ((ModelComb.Model.FamilyCode.Code == FamilyCodes.SPW) && (ModelComb.Model.model == 42))
			{
				inputs.IsBatchRun = false;
				inputs.IsDryRun = false;
			}
		}
		else
		{
			// Spiral geometry sets only conductivity, wall thickness, width and a shape factor of
			// 1; IsLocked is set below, and BuildSpec uses it to pick the spiral result layout.
			ShellGeometry spiral = new ShellGeometry();
			spiral.Conductivity = PlateMatlCode.ThermalConductivity;
			spiral.WallThickness = PlateThickness.Thickness;
			spiral.Width = SpiralPlateWidth;
			spiral.ShapeFactor = 1;
			inputs.CalcConfig = spiral;
			if(RunInput.wkv == RunType.Rating || RunInput.wkv == RunType.BackCalculation)
			{
				inputs.CalcConfig.Spacing = RunInput.won;//a spiral is just one long plate in length
			}
			inputs.CalcMethod = CalcMethods.Spiral;
			inputs.IsLocked = true;
			inputs.SpanLengths = ChannelSpacing;
			inputs.ItemCount = RunInput.woe;
			inputs.MaxLengths = WidthStudPitch;
			inputs.MinLengths = LengthStudPitch;
			inputs.DefaultLength = RunInput.woj;
			inputs.OffsetLengths = RunInput.wok;
		}

		HeatExchangerModel model = new HeatExchangerModel();
		model.FlowDirection = RunInput.wkx;
		model.StreamMassFlows = new MassFlow[2] { RunInput.SideInputs[0].MassFlow, RunInput.SideInputs[1].MassFlow };
		model.FlowReversed = new bool[2] { RunInput.SideInputs[0].AnyFlowUserSpecified, RunInput.SideInputs[1].AnyFlowUserSpecified };
		model.Fluids = new Fluid[2] { RunInput.SideInputs[0].Fluid, RunInput.SideInputs[1].Fluid };
		// Side 0 takes resistance wlf, and side 1 starts empty unless the spiral branch below
		// replaces it with woo; BuildSpec adds both to the fouling.
		model.Resistances = new HxResistance[2] { RunInput.wlf, new HxResistance() };
		model.Duty = RunInput.wkt;
		model.HasPhaseChange = RunInput.wku;
		// At most one entry is true, according to which side wlp names; BuildSpec reads entry 0 to
		// order the result temperatures.
		model.SideSwapped = new bool[2] { RunInput.wlp == HeatExchangerSide.Side1, RunInput.wlp == HeatExchangerSide.Side2 };
		model.TemperatureStates = new InOut<Temperature>[2] { new InOut<Temperature>(RunInput.SideInputs[0].Inlet, RunInput.SideInputs[0].Outlet), new InOut<Temperature>(RunInput.SideInputs[1].Inlet, RunInput.SideInputs[1].Outlet) };
		model.FlagStates = new InOut<bool>[2] { new InOut<bool>(RunInput.SideInputs[0].InletUserSpecified, RunInput.SideInputs[0].OutletUserSpecified), new InOut<bool>(RunInput.SideInputs[1].InletUserSpecified, RunInput.SideInputs[1].OutletUserSpecified) };
		model.VaporQualities = new InOut<VaporFraction>[2] { new InOut<VaporFraction>(RunInput.SideInputs[0].InletVaporQuality, RunInput.SideInputs[0].OutletVaporQuality), new InOut<VaporFraction>(RunInput.SideInputs[1].InletVaporQuality, RunInput.SideInputs[1].OutletVaporQuality) };
		model.FlagOverrides = new InOut<bool>[2] { new InOut<bool>(RunInput.SideInputs[0].InletVaporQualityUserSpecified, RunInput.SideInputs[0].OutletVaporQualityUserSpecified), new InOut<bool>(RunInput.SideInputs[1].InletVaporQualityUserSpecified, RunInput.SideInputs[1].OutletVaporQualityUserSpecified) };
		model.Arrangement = RunInput.wmg;
		if (RunInput.woc)
		{
			model.Resistances[1] = RunInput.woo;
		}

		// Batch runs replace the duty, temperatures and vapor qualities with clones of the batch
		// results, so later edits to the model leave the batch object unchanged.
		if (RunInput.wkv == RunType.Batch)
		{
			BatchResults batch = RunInput.oqg();
			model.Duty = batch.wjd.Clone();
			model.TemperatureStates[0] = new InOut<Temperature>
				(batch.wjb[0].Inlet.Clone(), batch.wjb[0].Outlet.Clone());
			model.TemperatureStates[1] = new InOut<Temperature>
				(batch.wjb[1].Inlet.Clone(), batch.wjb[1].Outlet.Clone());
			model.VaporQualities[0] = new InOut<VaporFraction>
				(batch.wjc[0].Inlet.Clone(), batch.wjc[0].Outlet.Clone());
			model.VaporQualities[1] = new InOut<VaporFraction>
				(batch.wjc[1].Inlet.Clone(), batch.wjc[1].Outlet.Clone());
		}

		// For spirals the double inlet and outlet switches set above are replaced. If the hot side
		// asked for a double inlet, counter-current gives hot (false, true) and cold (true,
		// false), and co-current gives (false, true) to both; otherwise all four switches are
		// cleared.
		if (RunInput.woc)
		{
			int primary = (int)model.HotSide;
			int secondary = (int)model.ColdSide;
			if (inputs.SwitchStates[primary].Inlet && model.FlowDirection == FlowDirectionFluid.CounterCurrent)
			{
				inputs.SwitchStates[primary] = new InOut<bool>(false, true);
				inputs.SwitchStates[secondary] = new InOut<bool>(true, false);
			}
			else if (inputs.SwitchStates[primary].Inlet && model.FlowDirection == FlowDirectionFluid.CoCurrent)
			{
				inputs.SwitchStates[primary] = new InOut<bool>(false, true);
				inputs.SwitchStates[secondary] = new InOut<bool>(false, true);
			}
			else
			{
				inputs.SwitchStates[primary] = new InOut<bool>(false, false);
				inputs.SwitchStates[secondary] = new InOut<bool>(false, false);
			}
		}

		return new TransferContext(inputs, model);
	}

	/// <summary>
	/// To get the minimum number of plates for each channel.
	/// </summary>
	/// <returns>The minimum plate counts, or -1 for each channel when they do not apply.</returns>
	internal int[] MinimumPlateCounts()
	{
		// Counts are computed only for all-welded models when wlk is false and the combination is
		// not a duplicate, one per side from that side's inlet nozzle and first channel name; in
		// every other case both entries are -1.
		int[] counts = new int[2];
		if (ModelComb.Model.IsAllWelded && RunInput.wlk == false && ModelComb.IsDuplicate == false)
		{
			Length dh = new Length(LengthType.Meter, PlateConstant.DepthHeight);
			for (int i = 0; i < 2; i++)
			{
				counts[i] = PlateCountCalc.GetMinimumNoOfPlates(
					ModelComb.Model,
					RunInput,
					PlateThickness.Thickness,
					dh,
					NozzleSizes[i].Inlet,
					ChannelComb.ChnlConstants[i][0].chnlName,
					Context.NozzleRatings,
					Context.FlangeInfos,
					Context.ModularShell,
					Context.ModularPlates,
					Context.ModularShellLengths,
					Context.ModularShellLengthPlateMap,
					Context.modularCoreClosing,
					Context.PressureClassCodes,
					Context.ModularShellThicknesses,
					Context.ModularCoreClosingThicknesses,
					Context.ModularEndConnection,
					Context.ModularReinforcementPad,
					Context.ModularSPWMinimumShellLength,
					ModelComb.IsModularModel);
			}
			return counts;
		}

		for (int i = 0; i < counts.Length; i++)
		{
			counts[i] = -1;
		}
		return counts;
	}

	/// <summary>
	/// Runs the calculation and builds the heat exchanger from its result.
	/// </summary>
	/// <param name="transfer">the model inputs and the heat exchanger model</param>
	/// <param name="exceedCriteria">a function that controls the exceed criteria</param>
	/// <param name="tracker">tracks the progress of the calculation</param>
	/// <returns>the rated heat exchanger, or null when no solution was found</returns>
	private HeatExchangerSpec RunCalculation(TransferContext transfer, Func<bool> exceedCriteria, ProgressTracker tracker = null)
	{
		// Measurement errors from the runner become application errors: an IrrecoverableException
		// is reported as out of scope with the velocity message, any other keeps its message and
		// adds the nominal model.
		SectionPlanner planner;
		try
		{
			planner = CalculationRunner.Calculate(transfer.Origin, transfer.Destination, exceedCriteria, tracker);
		}
		catch (MeasurementException err)
		{
			if (err is IrrecoverableException)
			{
				throw new BaseAppException(ErrorSeverity.OutOfScope, "Solution found exceeds maximum velocity or dimensionless velocity.  Please reduce the maximum velocity or dimensionless velocity if applicable.");
			}
			throw new BaseAppException(ErrorSeverity.Error, err.Message + ".  Model: " + this.ModelComb.nominalModel);
		}

		// exceedCriteria is checked again after a run that did not throw, and a true result fails
		// the rating with the same out-of-scope message.
		if (exceedCriteria())
		{
			throw new BaseAppException(ErrorSeverity.OutOfScope, "Solution found exceeds maximum velocity or dimensionless velocity.  Please reduce the maximum velocity or dimensionless velocity if applicable.");
		}

		if (planner != null)
		{
			return BuildSpec(transfer, planner);
		}

		return null;
	}

	private HeatExchangerSpec BuildSpec(TransferContext transfer, SectionPlanner planner)
	{
		Calculation calc = planner.Source;
		// Quarter flow depends on the channel combination's method, not on the CalcMethod that
		// Calculate may have forced, and is always false for spiral runs.
		bool isQuarterFlow = transfer.Origin.IsLocked == false
		                     && ChannelComb.ChnlCombination.CalcMethod.Method == CalcMethods.Normal;
		// Fouling is (1/U required - 1/U clean) times the flow factor plus both side resistances.
		// For example, with U required 2000 and U clean 2500 W/m2C, the gap is 0.0001; flow counts
		// summing to 10 give a factor of 0.91, so 0.000091 is added to the resistances.
		HxResistance fouling = new HxResistance(HxResistanceType.M2C_WATTS,
			                       (1.0 / calc.wyf.Convert(HeatCoefficientType.WATTS_M2C) - 1.0 / calc.wye.Convert(HeatCoefficientType.WATTS_M2C))
			                       * ComputeFlowFactor(transfer.Origin.BuildModelType(), isQuarterFlow, planner.Layouts))
		                       + transfer.Destination.Resistances[0]
		                       + transfer.Destination.Resistances[1];

		// The planner's area is per item, so it is multiplied by the item count.
		Area totalArea = planner.TotalArea * (double)planner.ItemCount;

		Temperature activeTemperature;
		Temperature otherTemperature;
		// SideSwapped[0] decides which entry of wyj is the active temperature; the spec receives
		// the other temperature first.
		if (planner.Config.SideSwapped[0])
		{
			activeTemperature = calc.wyj[0];
			otherTemperature = calc.wyj[1];
		}
		else
		{
			activeTemperature = calc.wyj[1];
			otherTemperature = calc.wyj[0];
		}

		AnswerSideModel[] sides = new AnswerSideModel[2];
		for (int i = 0; i <= 1; i++)
		{
			Temperature inletTemperature = planner.Config.TemperatureStates[i].Inlet;
			Temperature outletTemperature = planner.Config.TemperatureStates[i].Outlet;
			VaporFraction inletVapor = planner.Config.VaporQualities[i].Inlet;
			VaporFraction outletVapor = planner.Config.VaporQualities[i].Outlet;

			// The reported velocity is the largest of the three channel velocities for the side.
			Velocity[] channelVelocities = new Velocity[3];
			channelVelocities[0] = calc.wyu[i];
			channelVelocities[1] = calc.wyw[i];
			channelVelocities[2] = calc.wyv[i];
			Velocity maxVelocity = channelVelocities.Max();

			Viscosity viscosity = calc.wyk[i];
			MassFlow massFlow = planner.Config.StreamMassFlows[i];
			// Density is evaluated from the side's inlet and outlet temperatures and inlet vapor
			// quality, so that the mass flow can be turned into a volume flow.
			Density density = GetFluidDensity(planner.Config.Fluids[i], inletTemperature, planner.Config.VaporQualities[i].Inlet, outletTemperature);
			VolumeFlow volumeFlow = Flow.ConvertToVolumeFlow(massFlow, density);
			Pressure sidePressure = calc.wyr[i];
			Pressure portPressureDrop = calc.wyq[i].Inlet + calc.wyq[i].Outlet;
			Pressure channelPressureDrop = calc.wyo[i];
			Pressure emptyPressure = new Pressure();
			HeatCoefficient filmCoefficient = calc.wyi[i];
			// Temperature change over MTD, as a magnitude; for example 80 to 60 degrees with an
			// MTD of 10 gives 2.
			double mtdRatio = Math.Abs((planner.Config.TemperatureStates[i].Inlet - planner.Config.TemperatureStates[i].Outlet) / calc.wyh);
			double reynoldsNumber = calc.wyl[i];
			Pressure nozzlePressure = calc.wyx[i];
			Velocity inletPortVelocity = calc.wyt[i].Inlet;
			Velocity outletPortVelocity = calc.wyt[i].Outlet;
			Length inletPortLength = transfer.Origin.ActiveFlags[i] ? new Length() : transfer.Origin.CalcConfig.PortLengths.Inlet;
			Length outletPortLength = transfer.Origin.ActiveFlags[i] ? new Length() : transfer.Origin.CalcConfig.PortLengths.Outlet;
			Velocity inletNozzleVelocity = calc.wys[i].Inlet;
			Velocity outletNozzleVelocity = calc.wys[i].Outlet;
			// The channel count for this side comes from the planner's sizes and layouts, and
			// scales the volume of one channel below.
			int channelCount = AreaCalculator2.DotProductOfPairs(planner.Sizes[i], planner.Layouts[i]);

			Volume volume = new Volume();
			string[] channelNames;
			// Spiral runs have no channel cells, so the names are blank and the volume stays
			// empty.
			if (transfer.Origin.IsLocked)
			{
				channelNames = new string[] { "", "" };
			}
			else
			{
				volume = ChannelComb.ChnlConstants[i][0].Volume * (double)channelCount;
				channelNames = new string[] { transfer.Origin.Cells[i][0].ChannelName, transfer.Origin.Cells[i][1].ChannelName };
			}

			sides[i] = new AnswerSideModel(
				inletTemperature,
				outletTemperature,
				inletVapor,
				outletVapor,
				massFlow,
				volumeFlow,
				viscosity,
				filmCoefficient,
				mtdRatio,
				reynoldsNumber,
				sidePressure,
				nozzlePressure,
				channelPressureDrop,
				maxVelocity,
				emptyPressure,
				inletPortVelocity,
				outletPortVelocity,
				inletPortLength,
				outletPortLength,
				portPressureDrop,
				inletNozzleVelocity,
				outletNozzleVelocity,
				channelNames,
				planner.Layouts[i],
				planner.Sizes[i],
				calc.wym,
				planner.BoolInputs[i].Inlet,
				planner.BoolInputs[i].Outlet,
				volume);
		}

		HeatExchangerSpec spec;
		// Plate results use the constructor with the channel combination; spiral results use the
		// one with the planner's lengths, edges and offsets.
		if (transfer.Origin.IsLocked == false)
		{
			spec = new HeatExchangerSpec(new Energy(), ChannelComb.ChnlCombination,
				calc.wyn,
				planner.Config.Duty,
				totalArea,
				calc.wyh,
				otherTemperature,
				activeTemperature,
				planner.ItemCount,
				planner.Kind,
				calc.wyg,
				fouling,
				calc.wye,
				calc.wyf,
				sides,
				planner.Sides);
		}
		else
		{
			spec = new HeatExchangerSpec(new Energy(),
				calc.wyn,
				planner.Config.Duty,
				totalArea,
				calc.wyh,
				otherTemperature,
				activeTemperature,
				planner.ItemCount,
				planner.Kind,
				calc.wyg,
				fouling,
				calc.wye,
				calc.wyf,
				sides,
				planner.Sides,
				planner.SecondLength,
				planner.FirstLength,
				planner.Clearance,
				planner.Spacing,
				planner.LeftEdge,
				planner.LeftOffset,
				planner.RightEdge,
				planner.RightOffset,
				planner.TopLength,
				planner.BottomLength,
				calc.wyy);
		}

		spec.Details.AddRange(this.BuildAnswerDetails(planner.Zones));

		return spec;
	}

	/// <summary>
	/// Walks the zone tree depth-first, keeping node order, and nests each node's children inside
	/// its own detail.
	/// </summary>
	private List<AnswerDetailModel> BuildAnswerDetails(List<SectionNode> nodes)
	{
		List<AnswerDetailModel> details = new List<AnswerDetailModel>();

		//Iterate through the results
		for (int i = 0; i < nodes.Count; i++)
		{
			AnswerDetailModel detail = this.BuildAnswerDetail(nodes[i]);
			if (nodes[i].Children.Count > 0)
			{
				detail.Details.AddRange(this.BuildAnswerDetails(nodes[i].Children));
			}
			details.Add(detail);
		}
		return details;
	}

	private AnswerDetailModel BuildAnswerDetail(SectionNode node)
	{
		Calculation calc = node.Source;
		// Unlike BuildSpec, a node's fouling is the plain 1/U required - 1/U clean gap, without
		// the flow factor or side resistances.
		HxResistance fouling = new HxResistance(HxResistanceType.M2C_WATTS,
			1.0 / calc.wyf.Convert(HeatCoefficientType.WATTS_M2C) - 1.0 / calc.wye.Convert(HeatCoefficientType.WATTS_M2C));

		AnswerDetailModel detail = new AnswerDetailModel();
		detail.FoulingResistance = fouling;
		detail.HeatLoad = node.Config.Duty;
		detail.HeatTransferArea = node.Area;
		detail.MTD = calc.wyh;
		detail.UClean = calc.wye;
		detail.URequired = calc.wyf;
		detail.FilmCoefficient = calc.wyi;
		detail.ChannelPressureDrop = calc.wyo;
		detail.ReynoldsNumber = calc.wyl;
		detail.UpDownFlow = node.Directions;
		detail.NoOfChannels = node.Layouts;
		detail.AnswerType = node.Answer;
		detail.Oversurface = calc.wyg;
		detail.Temperatures = new InOut<Temperature>[]
		{
			new InOut<Temperature>(node.Config.TemperatureStates[0].Inlet, node.Config.TemperatureStates[0].Outlet),
			new InOut<Temperature>(node.Config.TemperatureStates[1].Inlet, node.Config.TemperatureStates[1].Outlet)
		};
		detail.VaporQualities = new InOut<VaporFraction>[]
		{
			new InOut<VaporFraction>(node.Config.VaporQualities[0].Inlet, node.Config.VaporQualities[0].Outlet),
			new InOut<VaporFraction>(node.Config.VaporQualities[1].Inlet, node.Config.VaporQualities[1].Outlet)
		};

		// Segment details are added here, before BuildAnswerDetails appends any child nodes, so a
		// node's segments come ahead of its children.
		for (int i = 0; i < node.Entries.Count; i++)
		{
			detail.Details.Add(this.BuildSegmentDetail(node.Entries[i]));
		}
		return detail;
	}

	private AnswerDetailModel BuildSegmentDetail(ProcessSegment segment)
	{
		// DefaultCoefficient plays the role of U required and AverageCoefficient that of U clean,
		// as in the fields set below.
		HxResistance fouling = new HxResistance(HxResistanceType.M2C_WATTS,
			1.0 / segment.DefaultCoefficient.Convert(HeatCoefficientType.WATTS_M2C) - 1.0 / segment.AverageCoefficient.Convert(HeatCoefficientType.WATTS_M2C));

		AnswerDetailModel detail = new AnswerDetailModel();
		detail.FoulingResistance = fouling;
		detail.HeatLoad = segment.HeatUnit;
		detail.HeatTransferArea = segment.TotalArea;
		detail.MTD = segment.IntervalValue;
		detail.UClean = segment.AverageCoefficient;
		detail.URequired = segment.DefaultCoefficient;
		detail.FilmCoefficient = segment.AverageCoefficientPair;
		detail.ChannelPressureDrop = segment.TotalPressurePair;
		detail.ReynoldsNumber = segment.AverageRatioPair;
		detail.Oversurface = segment.CoefficientRatio;
		detail.Temperatures = new InOut<Temperature>[]
		{
			new InOut<Temperature>(segment.TemperatureInOuts[0].Inlet, segment.TemperatureInOuts[0].Outlet),
			new InOut<Temperature>(segment.TemperatureInOuts[1].Inlet, segment.TemperatureInOuts[1].Outlet)
		};
		detail.VaporQualities = new InOut<VaporFraction>[]
		{
			new InOut<VaporFraction>(segment.VaporInOuts[0].Inlet, segment.VaporInOuts[0].Outlet),
			new InOut<VaporFraction>(segment.VaporInOuts[1].Inlet, segment.VaporInOuts[1].Outlet)
		};
		return detail;
	}
	#endregion

	#region Internal Functions
	/// <summary>
	/// Without quarter flow the factor is 1 - 0.9 / the sum of all four partition counts; counts 3,
	/// 2, 4 and 1 give 1 - 0.9/10 = 0.91. With quarter flow Single11 gives 1, and any other pattern
	/// uses twice the smaller first count of the two sides, so 3 and 4 give 1 - 0.9/6 = 0.85.
	/// </summary>
	internal static double ComputeFlowFactor(ModelType passPattern, bool isQuarterFlow, int[][] partitionCounts)
	{
		if (isQuarterFlow == false)
		{
			return 1.0 - 0.9/(partitionCounts[0][0] + partitionCounts[0][1] + partitionCounts[1][0] + partitionCounts[1][1]);
		}
		else
		{
			switch(passPattern)
			{
				case ModelType.Single11: return 1.0;
				default:     return 1.0 - 0.9 / (Math.Min(partitionCounts[0][0], partitionCounts[1][0]) * 2);
			}
		}
	}
	
	/// <summary>
	/// Two-phase fluids use temp1 as it is. Other fluids use the mean of both temperatures when
	/// both are set and not open, so 20 and 40 give 30, otherwise whichever one is known, and a
	/// default Temperature when neither is. The bulk density is returned.
	/// </summary>
	public static Density GetFluidDensity(Fluids.Fluid fluid, Temperature temp1, VaporFraction vapor, Temperature temp2)
	{
		Temperature tmpTemp = new Temperature();
		if (fluid.IsTwoPhase)
		{
			tmpTemp = temp1;
		}
		else
		{
			if (temp1 != null && temp1.IsValueOpen == false && temp2 != null && temp2.IsValueOpen == false)
			{
				tmpTemp = (temp1 + temp2)/2;
			}
			else if (temp1 != null && temp1.IsValueOpen == false)
			{
				tmpTemp = temp1;
			}
			else if (temp2 != null && temp2.IsValueOpen == false)
			{
				tmpTemp = temp2;
			}
		}
		
		return fluid.GetDensity(tmpTemp, vapor).Bulk;
	}
	#endregion
}
