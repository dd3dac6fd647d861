/*
 * Sets up and maintains a heat-exchange conversion form that binds material, thickness, plate-size
 * and unit-of-measure controls and titles its window with a run number. OnLoad fills the
 * lookup-driven lists, stamps every measurement input and column header with the static
 * CurrentUnitSystem's default units, wires validation handlers and then calls them once directly
 * so derived state matches the starting values. PlatesChanged and PlatesheetsChanged rebuild the
 * material list and then the thickness, length and width sources that depend on it.
 * AdjustPlateSizeForPrecision rounds plate lengths in place.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using HxData.Model;
using Measurements;

public partial class ConversionForm : CustomForms.PersistStateForm, IConversionView
{
	#region Events and Properties

	/// <summary>
	/// Static, so the unit system is shared by every instance of the form; only this class can
	/// replace it.
	/// </summary>
	public static Measurements.UnitSystems.UnitSystem CurrentUnitSystem
	{
		get { return defaultUnitSystem; }
		private set { defaultUnitSystem = value; }
	}

	/// <summary>
	/// Forwards subscriptions to the stateChanged delegate field, so raising stateChanged is what
	/// notifies SelectionChanged listeners.
	/// </summary>
	public event EventHandler<PairEventArgs<CalculationInput, CalculationResult>> SelectionChanged
	{
		add { stateChanged += value; }
		remove { stateChanged -= value; }
	}

	public int ItemNumber
	{
		// Reports the run number only when the recorded user matches the signed-in user; for
		// anyone else it reads as 0.
		get { return (lastUserName.Equals(CredentialStore.SharedInstance.UserName) ? currentRunNumber : 0); }
		set
		{
			// The title is rebuilt only on a real change. It is still rebuilt when the getter
			// would report 0.
			if (currentRunNumber != value)
			{
				currentRunNumber = value;
				// The number is zero-padded to six digits, e.g. 42 becomes "000042". An empty or
				// matching recorded user selects the plain title format; any other user selects
				// the format that also shows that user's name.
				if (lastUserName.Equals(CredentialStore.SharedInstance.UserName) || lastUserName.Length == 0)
					Text = String.Format(StringTable.GetText2(51783), Localizer.FormatMessage(currentRunNumber.ToString().PadLeft(6, '0')));
				else
					Text = String.Format(StringTable.GetText2(51812), Localizer.FormatMessage(currentRunNumber.ToString().PadLeft(6, '0')), lastUserName);
			}
		}
	}

	public bool IsReadOnly
	{
		// Returns the isDirty2 flag unchanged.
		get { return isDirty2; }
	}
	#endregion

	#region Event Handlers
	protected override void OnLoad(EventArgs e)
	{
		// Base load runs first, then the lists and controls below are filled.
		base.OnLoad(e);
		isDirtyTrackingEnabled = true;
		foreach (ProductionLocation pl in materialLookup.ProductionLocations)
			productionLocationsBindingList.Add(pl);
		var mats = new List<GuiMetalMatlCode>();
		// First throws InvalidOperationException if a code is absent from the lookup, so codes 18,
		// 70 and 21 must exist.
		mats.Add((GuiMetalMatlCode)materialLookup.MetalMatlCodes.First(m => m.code == 18));
		mats.Add((GuiMetalMatlCode)materialLookup.MetalMatlCodes.First(m => m.code == 70));
		mats.Add((GuiMetalMatlCode)materialLookup.MetalMatlCodes.First(m => m.code == 21));
		platecoilSource.DisplayMemberName = StringTable.GetText2(51082);
		platecoilSource.ValueMemberName = StringTable.GetText2(51847);
		platecoilSource.BoundDataSource = mats;
		// The selection must be set before the next line, which casts SelectedItemValue to int to
		// pick the thickness list.
		platecoilSource.SelectedItemValue = 21;
		locationCombo.SelectedValue = AppSetting.ConfiguredIntValue;
		materialBinder.BoundDataSource = GetPlatecoilPlateThicknesses(true, (int)platecoilSource.SelectedItemValue);
		certificationComboBox.DataSource = materialLookup.EngineeringStandards.Where(es => es.ShowOnGUI).ToList<EngineeringStandard>();
		optionsGroup.Visible = agitatedCheckBox.Checked;
		heatUnitInput.TextChanged += SyncSecondHeatUnit;
		geometrySlot.BoundDataSource = MeasurementSettings.CreateEntries();
		alloyCheckList.DataSource = PlatecoilCatalog.GetPlateLengths(ProductionLocation, IsRefreshPending, DefaultLengthUnit, true);
		firstCheckList.DataSource = PlatecoilCatalog.GetPlateWidths(ProductionLocation, IsRefreshPending, DefaultLengthUnit, true);

		// Appends to the designer-set header text, so each call adds another unit suffix.
		columnMass.HeaderText += StringTable.GetText2(2013) + Measurement<AreaType, Area>.ToString(CurrentUnitSystem.DefaultArea);
		columnVelocity.HeaderText += StringTable.GetText2(2013) + Measurement<LengthType, Length>.ToString(CurrentUnitSystem.DefaultLength);
		columnHeat.HeaderText += StringTable.GetText2(2013) + Measurement<LengthType, Length>.ToString(CurrentUnitSystem.DefaultLength);
		columnArea.HeaderText += StringTable.GetText2(2013) + Measurement<AreaType, Area>.ToString(CurrentUnitSystem.DefaultArea);

		listColumnA.Text += StringTable.GetText2(24098) + Measurement<LengthType, Length>.ToString(CurrentUnitSystem.DefaultLength) + StringTable.GetText2(24101);
		listColumnB.Text += StringTable.GetText2(24098) + Measurement<LengthType, Length>.ToString(CurrentUnitSystem.DefaultLength) + StringTable.GetText2(24101);
		listColumnD.Text += StringTable.GetText2(24098) + Measurement<AreaType, Area>.ToString(CurrentUnitSystem.DefaultArea) + StringTable.GetText2(24101);
		listColumnE.Text += StringTable.GetText2(24098) + Measurement<AreaType, Area>.ToString(CurrentUnitSystem.DefaultArea) + StringTable.GetText2(24101);
		listColumnF.Text += StringTable.GetText2(24098) + AppSettings2.Currency + StringTable.GetText2(24101);

		// Grid columns are declared at design time; disabling auto-generation keeps binding from
		// adding extra columns.
		resultsGrid.RowEnter += OnResultRowSelected;
		resultsGrid.AutoGenerateColumns = false;
		// Every measurement input starts in the current unit system's default unit for its
		// quantity.
		cylinderLengthInput.SelectedLengthType = CurrentUnitSystem.DefaultLength;
		diameterInput.SelectedLengthType = CurrentUnitSystem.DefaultLength;
		coneHeightInput.SelectedLengthType = CurrentUnitSystem.DefaultLength;
		volumeInput.SelectedVolumeType = CurrentUnitSystem.DefaultVolume;
		capHeightInput.SelectedLengthType = CurrentUnitSystem.DefaultLength;
		temperatureInput.SelectedTemperatureType = CurrentUnitSystem.DefaultTemperature;
		velocityInput.SelectedVelocityType = CurrentUnitSystem.DefaultVelocity;
		coldTemperatureInput.SelectedTemperatureType = CurrentUnitSystem.DefaultTemperature;
		hotTemperatureInput.SelectedTemperatureType = CurrentUnitSystem.DefaultTemperature;
		inletTemperatureInput.SelectedTemperatureType = CurrentUnitSystem.DefaultTemperature;
		altTemperatureInput.SelectedTemperatureType = CurrentUnitSystem.DefaultTemperature;
		flowInput.SelectedItem = CurrentUnitSystem.DefaultFlow;
		secondHeatUnitInput.SelectedHeatUnitType = CurrentUnitSystem.DefaultHeatUnit;
		heatUnitInput.SelectedHeatUnitType = CurrentUnitSystem.DefaultHeatUnit;
		timeInput.SelectedTimeType = CurrentUnitSystem.DefaultTime;
		alternateTemperatureInput.SelectedTemperatureType = CurrentUnitSystem.DefaultTemperature;
		fourthLengthInput.SelectedLengthType = CurrentUnitSystem.DefaultLength;
		pressureInput.SelectedPressureType = CurrentUnitSystem.DefaultPressures;
		defaultTemp.SelectedTemperatureType = CurrentUnitSystem.DefaultTemperature;
		resistanceInput.SelectedHxResistanceType = CurrentUnitSystem.DefaultFoulingResistance;

		mainTabs.SelectedIndexChanged += HandleTabChanged;
		geometrySlot.ChildValidating += UpdateToolTipText;
		helpLink.Click += ShowHelp;
		customerPresenter.DataSubmitted += ApplyUpdate;
		temperatureInput.ValueValidating += ValidateTemperature;
		geometrySlot.ValueValidating += ValidateTemperature;
		tankFluidSelector.ValueValidating += InvokeChangeHandlers;
		coldFluidSelector.ValueValidating += InvokeChangeHandlers;
		concentrationBInput.ValueValidating += InvokeChangeHandlers;
		concentrationAInput.ValueValidating += InvokeChangeHandlers;
		tankFluidSelector.ValueChanged += ValidateFluidConcentration;
		coldFluidSelector.ValueChanged += ValidateFluidConcentration;
		coldTemperatureInput.ValueValidating += ValidateTemperatureRanges;
		hotTemperatureInput.ValueValidating += ValidateTemperatureRanges;
		inletTemperatureInput.ValueValidating += ValidateTemperatureRanges;
		flowInput.ValueValidating += ValidateTemperatureRanges;
		altTemperatureInput.ValueValidating += ValidateTemperatureRanges;
		timeInput.ValueValidating += ValidateTemperatureRanges;
		alternateTemperatureInput.ValueValidating += ValidateTemperatureRanges;
		fourthLengthInput.ValueValidating += ValidateLengthRanges;
		countInput.ValueValidating += ValidateLengthRanges;
		altHeatGroup.VisibleChanged += UpdateAltHeatPanel;
		volumeInput.ValueValidating += ValidateInputs;
		contextHolder.ValueValidating += ValidateInputs;
		cylinderLengthInput.ValueValidating += ValidateInputs;
		diameterInput.ValueValidating += ValidateInputs;
		coneHeightInput.ValueValidating += ValidateInputs;
		capHeightInput.ValueValidating += ValidateInputs;
		volumeInput.Leave += HandleMeasurementChanged;
		capHeightInput.Leave += HandleMeasurementChanged;
		pressureInput.ValueValidating += ValidatePressureInput;
		defaultTemp.ValueValidating += ValidateTemperatureInput;
		// defaultTemp gets two validating handlers, run in subscription order: its own check, then
		// the shared range check.
		defaultTemp.ValueValidating += ValidateTemperatureRanges;
		platecoilSource.ValueValidating += ValidateTemperature;
		platecoilSource.ChildValidating += LoadPlateThicknesses;

		// Handlers are invoked once by hand after wiring so dependent state reflects the initial
		// values without waiting for user edits. A null sender is passed where the handler is
		// shared by several controls.
		ValidateInputs(null, new CancelEventArgs());
		ValidateTemperature(null, new CancelEventArgs());
		InvokeChangeHandlers(tankFluidSelector, new CancelEventArgs());
		InvokeChangeHandlers(coldFluidSelector, new CancelEventArgs());
		ValidateTemperatureRanges(null, new CancelEventArgs());
		ValidatePressureInput(null, new CancelEventArgs());
		ValidateTemperatureInput(null, new CancelEventArgs());
		UpdateToolTipText(null, EventArgs.Empty);
		alternateTempCheckBox.Checked = true;
		LoadPlateThicknesses(null, EventArgs.Empty);

		// The first length and width are checked before the ItemCheck handlers are attached, so
		// these initial checks do not reach CheckListItemCheck.
		alloyCheckList.SetItemChecked(0, true);
		firstCheckList.SetItemChecked(0, true);
		alloyCheckList.ItemCheck += new ItemCheckEventHandler(CheckListItemCheck);
		firstCheckList.ItemCheck += new ItemCheckEventHandler(CheckListItemCheck);
		alloyCheckList.MouseUp += new MouseEventHandler(CheckListMouseDown);
		firstCheckList.MouseUp += new MouseEventHandler(CheckListMouseDown);
		isDirtyTrackingEnabled = false;
	}

	// Event handlers
	private void PlatesChanged(object sender, EventArgs e)
	{
		// The first radio button decides the mode: when checked, the list below omits code 21 and
		// the catalog is queried in that mode.
		IsRefreshPending = rateRadioA.Checked;
		List<GuiMetalMatlCode> mats = new List<GuiMetalMatlCode>();
		GuiMetalMatlCode code304SS = (GuiMetalMatlCode)materialLookup.MetalMatlCodes.First(m => m.code == 18);
		mats.Add(code304SS);
		GuiMetalMatlCode code3003Alloy = (GuiMetalMatlCode)materialLookup.MetalMatlCodes.First(m => m.code == 70);
		mats.Add(code3003Alloy);
		// The body runs at most once because of the break. With no production location nothing is
		// rebound, although IsRefreshPending has already been updated.
		while (ProductionLocation != null)
		{
			if (!IsRefreshPending)
			{
				mats.Add((GuiMetalMatlCode)materialLookup.MetalMatlCodes.First(m => m.code == 21));
			}
			// The material source is rebound before its SelectedItemValue is read on the next
			// line, so thicknesses follow the new list's selection.
			platecoilSource.BoundDataSource = mats;
			materialBinder.BoundDataSource = GetPlatecoilPlateThicknesses(true, (int)platecoilSource.SelectedItemValue);
			// Lengths and widths are reloaded for the current location, mode and length unit.
			alloyCheckList.DataSource = PlatecoilCatalog.GetPlateLengths(ProductionLocation, IsRefreshPending, DefaultLengthUnit, true);
			firstCheckList.DataSource = PlatecoilCatalog.GetPlateWidths(ProductionLocation, IsRefreshPending, DefaultLengthUnit, true);
			break;
		}
	}

	/// <summary>
	/// Rebuilds the same material, thickness and plate-size sources as PlatesChanged, but keeps the
	/// current IsRefreshPending and does not check ProductionLocation first.
	/// </summary>
	private void PlatesheetsChanged(object sender, EventArgs e)
	{
		List<GuiMetalMatlCode> mats = new List<GuiMetalMatlCode>();
		GuiMetalMatlCode code304SS = (GuiMetalMatlCode)materialLookup.MetalMatlCodes.First(m => m.code == 18);
		mats.Add(code304SS);
		GuiMetalMatlCode code3003Alloy = (GuiMetalMatlCode)materialLookup.MetalMatlCodes.First(m => m.code == 70);
		mats.Add(code3003Alloy);
		if (!IsRefreshPending)
		{
			mats.Add((GuiMetalMatlCode)materialLookup.MetalMatlCodes.First(m => m.code == 21));
		}
		platecoilSource.BoundDataSource = mats;
		materialBinder.BoundDataSource = GetPlatecoilPlateThicknesses(true, (int)platecoilSource.SelectedItemValue);
		alloyCheckList.DataSource = PlatecoilCatalog.GetPlateLengths(ProductionLocation, IsRefreshPending, DefaultLengthUnit, true);
		firstCheckList.DataSource = PlatecoilCatalog.GetPlateWidths(ProductionLocation, IsRefreshPending, DefaultLengthUnit, true);
	}
	#endregion

	// Supporting functions
	public static List<PlatecoilCatalog.PlateDimension> AdjustPlateSizeForPrecision(List<PlatecoilCatalog.PlateDimension> _platelist)
	{
		// Mutates each entry in place and returns the same list instance. An empty list comes back
		// unchanged.
		foreach (PlatecoilCatalog.PlateDimension _plateobj in _platelist)
		{
			// Entries with Multiplier -1 are left unrounded.
			if (_plateobj.Multiplier == -1) continue;
			// Math.Round with no mode rounds halves to even, so 2.5 becomes 2, 3.5 becomes 4 and
			// 2.4 becomes 2.
			_plateobj.Length = Math.Round(_plateobj.Length);
		}
		return _platelist;
	}
}
