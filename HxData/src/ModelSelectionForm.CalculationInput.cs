/*
 * Turns the form's controls into calculation inputs and hands results back to the UI thread.
 * BuildCalculationInput reads one heat exchanger side's controls into an InputSnapshot and returns
 * it. Selector properties read combo boxes and radio buttons and fall back to defaults when
 * nothing is selected. ComputeTemperatureInterval derives a mean temperature difference from four
 * terminal temperatures. PostInputUpdate and PostInputUpdateSync apply a model and its InputInfo
 * through UIContext, either posted or sent.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

using CustomCommon.Conversion;
using CustomForms;
using Fluids;
using HxData.Model;
using HxRemoting.Input;
using Measurements;
using MetalMaterial = GuiMetalMatlCode;
using Fluid = Fluids.Fluid;

public partial class ModelSelectionForm : PersistStateForm, IModelSelectionView
{
	/// <summary>
	/// Falls back to ASME whenever the standards selector has no selected value.
	/// </summary>
	private HxData.Model.EngineeringStandards Certification
	{
		get
		{
			if (ItemSelectorOne.SelectedValue != null)
			{
				return (HxData.Model.EngineeringStandards)ItemSelectorOne.SelectedValue;
			}

			return HxData.Model.EngineeringStandards.ASME;
		}
	}

	private HxData.Model.ProductionLocation ProductionLocation
	{
		get
		{
			return (HxData.Model.ProductionLocation)ProductionLocationCombo.SelectedItem;
		}
	}

	private FlowArrangement SelectedRunMode
	{
		get
		{
			// A checked mode radio button means the alternate flow arrangement; any other state
			// yields Standard.
			if (modeRadioButton.Checked)
			{
				return FlowArrangement.Alternate;
			}

			return FlowArrangement.Standard;
		}
	}

	/// <summary>
	/// Only stores the value that callers assign, unlike CurrentRunType, which reads the side
	/// selector each time.
	/// </summary>
	public Common.RunType SelectedRunType
	{
		get
		{
			return runType;
		}
		set
		{
			runType = value;
		}
	}

	private Common.RunType CurrentRunType
	{
		get
		{
			return GetRunType();
		}
	}

	/// <summary>
	/// When called from a non-UI thread, this method re-invokes itself through Invoke so the
	/// selector is read on the control's own thread. With no selection it reports Rating.
	/// </summary>
	private Common.RunType GetRunType()
	{
		if (this.InvokeRequired)
		{
			var method = new Func<Common.RunType>(this.GetRunType);
			return ((Common.RunType)(this.Invoke(method)));
		}
		else if (SideTwoSelector.SelectedValue != null)
		{
			return ((Common.RunType)SideTwoSelector.SelectedValue);
		}
		else
		{
			return Common.RunType.Rating;
		}
	}

	/// <summary>
	/// Computes the log-mean temperature difference in Celsius. Counter-current flow pairs the
	/// fluid inlet with the process outlet; any other direction pairs inlet with inlet and outlet
	/// with outlet. Example: terminal differences of 40 and 20 give (40 - 20) / ln(2) ≈ 28.85 °C.
	/// </summary>
	private static TemperatureInterval ComputeTemperatureInterval(Common.FlowDirectionFluid flowDirection, Temperature temperatureFluidInlet, Temperature temperatureFluidOutlet, Temperature processTemperatureInlet, Temperature processTemperatureOutlet)
	{
		double fluidDelta = 0;
		double processDelta = 0;

		switch (flowDirection)
		{
			case Common.FlowDirectionFluid.CounterCurrent:
				fluidDelta = Math.Abs(temperatureFluidInlet.Convert(TemperatureType.Celsius) - processTemperatureOutlet.Convert(TemperatureType.Celsius));
				processDelta = Math.Abs(temperatureFluidOutlet.Convert(TemperatureType.Celsius) - processTemperatureInlet.Convert(TemperatureType.Celsius));
				break;

			default:
				fluidDelta = Math.Abs(temperatureFluidInlet.Convert(TemperatureType.Celsius) - processTemperatureInlet.Convert(TemperatureType.Celsius));
				processDelta = Math.Abs(temperatureFluidOutlet.Convert(TemperatureType.Celsius) - processTemperatureOutlet.Convert(TemperatureType.Celsius));
				break;
		}

		// Equal differences would make the formula 0/0, so within 1E-6 the difference itself is
		// returned, which is the formula's limit.
		if (Math.Abs(fluidDelta - processDelta) > 1E-6)
		{
			return new TemperatureInterval(TemperatureIntervalType.Celsius, (fluidDelta - processDelta) / Math.Log(fluidDelta / processDelta));
		}

		return new TemperatureInterval(TemperatureIntervalType.Celsius, fluidDelta);
	}

	/// <summary>
	/// Copies the side, time and volume of the presenter's current batch input onto the model.
	/// </summary>
	private void ApplyDefaultUnits(ExchangerModel model)
	{
		ExchangerParameters sample = PresenterInstance.Batch.CurrentInput;

		model.BatchSide = sample.Side;
		model.BatchDuration = sample.Time;
		model.BatchCapacity = sample.Volume;
	}

	private static InputSnapshot BuildCalculationInput(FluidPicker fluidPicker, CustomTextBox concentrationTextBox, CheckBox doubleInletCheckBox, CheckBox doubleOutletCheckBox, PressureUserControl designPressureControl, TemperatureUserControl designTemperatureControl, BindableComboBox gasketCombo, PressureUserControl maxPressureDropControl, NumericUpDownHost passesSplit1, NumericUpDownHost passesSplit2, NumericUpDownHost channelsSplit1, NumericUpDownHost channelsSplit2, PressureUserControl testPressureControl, BindableComboBox nominalSizeCombo, BindableComboBox classCodeCombo, BindableComboBox materialCombo, CheckBox doubleConnectionCheckBox, HeatExchangerPanel2 panel, int sideIndex)
	{
		InputSnapshot request;
		// Pressure and concentration below are set on the clone, not on the picker's SelectedFluid
		// object.
		Fluid fluid = fluidPicker.SelectedFluid.Clone();

		// An open pressure entry becomes 0 kPa gauge rather than being left unset.
		if (panel.PressureValue.Value.IsValueOpen)
		{
			fluid.OperatingPressure = new Pressure(PressureType.KilopascalsGauge, 0.0);
		}
		else
		{
			fluid.OperatingPressure = panel.PressureValue.Value;
		}

		// Concentration changes only when the text parses as a double; otherwise the fluid keeps
		// its own value.
		if (concentrationTextBox.CharacterCount > 0)
		{
			double concentration;
			if (double.TryParse(concentrationTextBox.Text, out concentration))
			{
				fluid.Concentration = concentration;
			}
		}

		request = new InputSnapshot();

		request.ConsiderDoubleInlet = (doubleInletCheckBox.Checked);
		request.ConsiderDoubleOutlet = (doubleOutletCheckBox.Checked);
		request.DesignPressure = (designPressureControl.SelectedPressure);
		request.DesignTemperature = (designTemperatureControl.SelectedTemperature);
		request.Fluid = fluid;
		request.MaxPressureDrop = (maxPressureDropControl.SelectedPressure);
		request.NoOfChannelsSplit1 = (int)channelsSplit1.Value;
		request.NoOfChannelsSplit2 = (int)channelsSplit2.Value;
		request.NoOfPassesSplit1 = (int)passesSplit1.Value;
		request.NoOfPassesSplit2 = (int)passesSplit2.Value;
		// Taken from the fluid after the open-pressure substitution, so the snapshot and the fluid
		// agree.
		request.OperatingPressure = fluid.OperatingPressure;
		request.TestPressure = (testPressureControl.SelectedPressure);
		request.IsTwoPhase = panel.IsSecondMode;

		// The combined connection box overrides the separate inlet and outlet boxes by forcing
		// both to true.
		if (doubleConnectionCheckBox.Checked)
		{
			request.ConsiderDoubleInlet = true;
			request.ConsiderDoubleOutlet = true;
		}

		// The entered fluid and side index are stored in ActiveFluid and PendingSideIndex. The
		// request then gets the first fluid matching IsFluidNumber1555; First throws if none
		// matches. The request is forced to two-phase at the feed temperature, with pressure set
		// to the dew pressure at that temperature.
		if (fluid.IsFluidHackSteam)
		{
			ActiveFluid = fluid;
			PendingSideIndex = sideIndex;

			request.Fluid = (Fluid)SeldalixFluid.GetFluids().First(IsFluidNumber1555);

			request.Fluid.OperatingPressure = request.Fluid.GetDewPressure((Temperature)panel.FeedTemperatureValue);
			request.OperatingPressureUserDefined = true;
			request.IsTwoPhase = true;
			request.PhaseChangeTemperature = (Temperature)new PhaseInput<Temperature>((Temperature)panel.FeedTemperatureValue, true);
			request.PhaseChangeTemperatureUserSpecified = true;
			// Inlet and outlet quality are both 1.0 on the primary side and both 0.0 otherwise.
			request.InletVaporQuality = (VaporFraction)new PhaseInput<VaporFraction>(new VaporFraction(VaporFractionType.Mass, panel.IsPrimarySide ? 1.0 : 0.0), true);
			request.InletVaporQualityUserSpecified = true;
			request.OutletVaporQuality = (VaporFraction)new PhaseInput<VaporFraction>(new VaporFraction(VaporFractionType.Mass, panel.IsPrimarySide ? 1.0 : 0.0), true);
			request.OutletVaporQualityUserSpecified = true;
		}
		else
		{
			request.InletVaporQuality = panel.VaporFractionValue.Value;
			request.InletVaporQualityUserSpecified = panel.VaporFractionValue.IsEnabled;
			request.OutletVaporQuality = panel.SecondVaporFractionValue.Value;
			request.OutletVaporQualityUserSpecified = panel.SecondVaporFractionValue.IsEnabled;
			request.OperatingPressureUserDefined = panel.PressureValue.IsEnabled;
		}

		// A gasket material is added only outside batch mode and only when the selected item
		// really is a GasketMatlCode.
		if (!IsBatchMode && gasketCombo.SelectedItem is GasketMatlCode)
		{
			request.GasketMatlCode.Add(gasketCombo.SelectedItem as GasketMatlCode);
		}

		NominalSize nominalSize = nominalSizeCombo.SelectedItem as NominalSize;

		if ((DbObject)nominalSize != null && !ValidityHelper.IsValidItem<NominalSize>(nominalSize))
		{
			request.NozzleDiameterInlet.Add(nominalSize);
		}

		ConnectionCode connectionCode = classCodeCombo.SelectedItem as ConnectionCode;

		if ((DbObject)connectionCode != null && !ValidityHelper.IsValidItem<ConnectionCode>(connectionCode))
		{
			request.NozzleTypeInlet.Add(connectionCode);
		}

		MetalMaterial metalMaterial = materialCombo.SelectedItem as MetalMaterial;

		if (metalMaterial != null && !ValidityHelper.IsValidItem<MetalMaterial>(metalMaterial))
		{
			request.NozzleMatlCodeInlet.Add((MetalMatlCode)metalMaterial);
		}

		request.Inlet = panel.FeedTemperatureValue.Value;
		request.InletUserSpecified = panel.FeedTemperatureValue.IsEnabled;
		request.Outlet = panel.ProductTemperatureValue.Value;
		request.OutletUserSpecified = panel.ProductTemperatureValue.IsEnabled;
		{
			// Density comes from the entered fluid, even in the steam case, and is used to derive
			// both volume and mass flow. Only the flow type the user entered is marked as
			// user-specified.
			IFlow flow = panel.FlowValue.Value;
			bool flowUserSpecified = panel.FlowValue.IsEnabled;
			Density density = DensityCalculator.GetDensity(fluid, request.Inlet, request.InletVaporQuality, request.Outlet);
			request.VolumeFlow = Flow.ConvertToVolumeFlow(flow, density);
			request.MassFlow = Flow.ConvertToMassFlow(flow, density);
			request.VolumeFlowUserSpecified = flow is VolumeFlow && flowUserSpecified;
			request.MassFlowUserSpecified = flow is MassFlow && flowUserSpecified;
		}

		// In the steam branch the phase change temperature was already fixed to the feed
		// temperature, so the panel value is not used there.
		if (!fluid.IsFluidHackSteam)
		{
			request.PhaseChangeTemperature = panel.PanelTemperatureValue.Value;
			request.PhaseChangeTemperatureUserSpecified = panel.PanelTemperatureValue.IsEnabled;
		}

		return request;
	}

	private double ConvertVelocity(VelocityType targetUnit, double value)
	{
		// Converts from the database velocity unit to the target unit and rounds to 6 decimal
		// places.
		return Math.Round(Measurement<VelocityType, Velocity>.Convert(Measurement<VelocityType, Velocity>.GetDatabaseUOM(), targetUnit, value), 6);
	}

	internal void PostInputUpdate(ExchangerModel model, InputInfo inputInfo)
	{
		// The closure carries the model, the info and this form to the callback that runs on
		// UIContext.
		InputClosure closure = new InputClosure();
		closure.input = model;
		closure.inputInfo = inputInfo;
		closure.owner = this;

		// Uses Post, unlike PostInputUpdateSync, which uses Send with a PageInfoApplier.
		UIContext.Post(new SendOrPostCallback(closure.Apply), null);
	}

	internal void PostInputUpdateSync(ExchangerModel model, InputInfo inputInfo)
	{
		PageInfoApplier applier = new PageInfoApplier();
		applier.target = model;
		applier.info = inputInfo;
		applier.owner = this;

		UIContext.Send(new SendOrPostCallback(applier.Apply), null);
	}
}
