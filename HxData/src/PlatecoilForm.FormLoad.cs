/*
 * Sets up the platecoil selection form when it loads and keeps its dependent lists consistent
 * afterwards. OnLoad fills the location, material, standard and nozzle sources and applies the
 * current unit system to every unit input and column header. It then subscribes the change
 * handlers and calls them once so the lists start in step, with isFirstLoad true for that whole
 * span. RefreshPlateLists and RefreshPlateListsAll rebuild the material choices from IsLoading,
 * then rebuild the thickness and size lists from the newly selected material.
 * RefreshPlateThicknesses keeps the previous thickness when the new list still has it, and
 * HandleListMouseUp keeps item 0 of a size list checked whenever nothing else is.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using HxData;
using HxData.Model;
using Measurements;
using MetalMaterial = GuiMetalMatlCode;

public partial class PlatecoilForm : CustomForms.PersistStateForm, IModelSelectionView
{
	/// <summary>
	/// base.OnLoad runs first. isFirstLoad stays true until the last line, so every handler called
	/// or fired during setup sees it set.
	/// </summary>
	protected override void OnLoad(EventArgs e)
	{
		base.OnLoad(e);
		isFirstLoad = true;

		foreach (ProductionLocation productionLocation in database.ProductionLocations)
		{
			productionLocationsBindingList.Add(productionLocation);
		}

		// The order is fixed: the match for IsMetalCode11, then code 70, then code 21. First
		// throws InvalidOperationException if the database has no match.
		List<MetalMaterial> materials = new List<MetalMaterial>();
		materials.Add((MetalMaterial)database.MetalMatlCodes.First(IsMetalCode11));
		materials.Add((MetalMaterial)database.MetalMatlCodes.First(m => m.code == 70));
		materials.Add((MetalMaterial)database.MetalMatlCodes.First(m => m.code == 21));

		// DisplayMember and ValueMember are set before DataSource, so the binding uses them from
		// the start. SelectedValue 21 then picks the item whose value member equals 21.
		platecoilHolder.DisplayMember = StringTable.tne(49475);
		platecoilHolder.ValueMember = StringTable.tne(49481);
		platecoilHolder.DataSource = materials;
		platecoilHolder.SelectedValue = 21;
		locationCombo.SelectedValue = AppSetting.ConfiguredIntValue;
		plateThicknessSelector.DataSource = GetPlatecoilPlateThicknesses(true, (int)platecoilHolder.SelectedValue);

		// ToList takes a snapshot, so standards whose ShowOnGUI changes later are not reflected
		// until the source is set again.
		materialCombo.DataSource = database.EngineeringStandards.Where(es => es.ShowOnGUI).ToList();

		optionsGroup.Visible = optionsCheck.Checked;
		additionalLoadInput.TextChanged += jhq;
		flowSelector.DataSource = HeatExchangerGeometry.CreateNozzles();

		// widthList is filled from GetPlateLengths and heightList from GetPlateWidths. Both use
		// IsLoading as it stands here, before RefreshPlateLists sets it from heatingRadio.
		widthList.DataSource = PlatecoilCatalog.GetPlateLengths(ProductionLocation, IsLoading, this.DefaultLengthUnit, true);
		heightList.DataSource = PlatecoilCatalog.GetPlateWidths(ProductionLocation, IsLoading, this.DefaultLengthUnit, true);

		// These += calls append to the designer text, so the unit suffix is added once per OnLoad
		// run.
		areaColumn.HeaderText += StringTable.tne(2013) + Measurement<AreaType, Area>.ToString(CurrentUnitSystem.DefaultArea);
		thicknessColumn.HeaderText += StringTable.tne(2013) + Measurement<LengthType, Length>.ToString(CurrentUnitSystem.DefaultLength);
		diameterColumn.HeaderText += StringTable.tne(2013) + Measurement<LengthType, Length>.ToString(CurrentUnitSystem.DefaultLength);
		costColumn.HeaderText += StringTable.tne(2013) + Measurement<AreaType, Area>.ToString(CurrentUnitSystem.DefaultArea);

		// Each unit or currency name is wrapped between the strings tne(24362) and tne(24365).
		headerName.Text += StringTable.tne(24362) + Measurement<LengthType, Length>.ToString(CurrentUnitSystem.DefaultLength) + StringTable.tne(24365);
		headerUnit.Text += StringTable.tne(24362) + Measurement<LengthType, Length>.ToString(CurrentUnitSystem.DefaultLength) + StringTable.tne(24365);
		areaHeader.Text += StringTable.tne(24362) + Measurement<AreaType, Area>.ToString(CurrentUnitSystem.DefaultArea) + StringTable.tne(24365);
		headerMax.Text += StringTable.tne(24362) + Measurement<AreaType, Area>.ToString(CurrentUnitSystem.DefaultArea) + StringTable.tne(24365);
		headerNote.Text += StringTable.tne(24362) + AppSettings2.Currency + StringTable.tne(24365);

		resultsGrid.RowEnter += ShowSelectedRowDetails;
		// With auto-generation off, the grid shows only the columns defined on it.
		resultsGrid.AutoGenerateColumns = false;

		// Units are set before any ulf handler is subscribed below, so these assignments reach
		// none of them.
		dimension3Input.SelectedLengthType = CurrentUnitSystem.DefaultLength;
		diameterControl.SelectedLengthType = CurrentUnitSystem.DefaultLength;
		dimension1Input.SelectedLengthType = CurrentUnitSystem.DefaultLength;
		volumeInput.SelectedVolumeType = CurrentUnitSystem.DefaultVolume;
		flangeLengthInput.SelectedLengthType = CurrentUnitSystem.DefaultLength;
		temperatureInput.SelectedTemperatureType = CurrentUnitSystem.DefaultTemperature;
		velocityInput.SelectedVelocityType = CurrentUnitSystem.DefaultVelocity;
		bulkTemperatureInput.SelectedTemperatureType = CurrentUnitSystem.DefaultTemperature;
		midTemp.SelectedTemperatureType = CurrentUnitSystem.DefaultTemperature;
		ambientTemperatureInput.SelectedTemperatureType = CurrentUnitSystem.DefaultTemperature;
		finalTemp.SelectedTemperatureType = CurrentUnitSystem.DefaultTemperature;
		flowInput.SelectedItem = CurrentUnitSystem.DefaultFlow;
		heatInputSecond.SelectedHeatUnitType = CurrentUnitSystem.DefaultHeatUnit;
		additionalLoadInput.SelectedHeatUnitType = CurrentUnitSystem.DefaultHeatUnit;
		timeInput.SelectedTimeType = CurrentUnitSystem.DefaultTime;
		ambientTemperatureInput2.SelectedTemperatureType = CurrentUnitSystem.DefaultTemperature;
		impellerDiameterInput.SelectedLengthType = CurrentUnitSystem.DefaultLength;
		pressureInput.SelectedPressureType = CurrentUnitSystem.DefaultPressures;
		designTemperatureInput.SelectedTemperatureType = CurrentUnitSystem.DefaultTemperature;
		foulingResistanceInput.SelectedHXResistanceType = CurrentUnitSystem.DefaultFoulingResistance;

		// Several handlers serve many controls; for example jhl is fired by flowSelector and by
		// the validation of the four fluid and ambient selectors.
		mainTabs.SelectedIndexChanged += jhm;
		flowSelector.SelectedIndexChanged += jhl;
		helpLink.Click += jhk;
		customerInfoEditor.ProfileChanged += RefreshPlateLists;

		temperatureInput.ulf += jhn;
		flowSelector.ValueValidating += jhn;

		fluidPrimary.ValueValidating += jhl;
		fluidSecondary.ValueValidating += jhl;
		bulkSelector.ValueValidating += jhl;
		ambientTypeSelector.ValueValidating += jhl;

		fluidPrimary.SelectedIndexChanged += jhp;
		fluidSecondary.SelectedIndexChanged += jhp;

		bulkTemperatureInput.ulf += RefreshPlateThicknesses;
		midTemp.ulf += RefreshPlateThicknesses;
		ambientTemperatureInput.ulf += RefreshPlateThicknesses;
		flowInput.ulf += RefreshPlateThicknesses;
		finalTemp.ulf += RefreshPlateThicknesses;
		timeInput.ulf += RefreshPlateThicknesses;
		ambientTemperatureInput2.ulf += RefreshPlateThicknesses;

		impellerDiameterInput.ulf += jhk;
		impellerSpeedBox.ValueValidating += jhk;
		ambientGroup.VisibleChanged += jhs;

		volumeInput.ulf += jhm;
		conversionHolder.ValueValidating += jhm;
		dimension3Input.ulf += jhm;
		diameterControl.ulf += jhm;
		dimension1Input.ulf += jhm;
		flangeLengthInput.ulf += jhm;

		volumeInput.Leave += jho;
		flangeLengthInput.Leave += jho;

		// Multicast handlers run in the order they were added, so a design temperature change runs
		// RefreshPlateLists before RefreshPlateThicknesses.
		pressureInput.ulf += RefreshPlateListsAll;
		designTemperatureInput.ulf += RefreshPlateLists;
		designTemperatureInput.ulf += RefreshPlateThicknesses;
		platecoilHolder.ValueValidating += jhn;
		// RefreshPlateLists and RefreshPlateListsAll replace this combo's DataSource, which can
		// change the selection and fire this handler as well.
		platecoilHolder.SelectedIndexChanged += RefreshPlateThicknesses;

		// Each handler runs once with a null sender or a named one, so the lists match the
		// defaults without waiting for user input. RefreshPlateListsAll runs before
		// RefreshPlateLists, so it still uses the earlier IsLoading.
		jhm(null, new CancelEventArgs());
		jhn(null, new CancelEventArgs());
		jhl(fluidPrimary, new CancelEventArgs());
		jhl(fluidSecondary, new CancelEventArgs());
		RefreshPlateThicknesses(null, new CancelEventArgs());
		RefreshPlateListsAll(null, new CancelEventArgs());
		RefreshPlateLists(null, new CancelEventArgs());
		jhl(null, EventArgs.Empty);

		defaultCheckBox.Checked = true;
		RefreshPlateThicknesses(null, EventArgs.Empty);

		// Item 0 is checked before ItemCheck is subscribed below, so this initial check does not
		// run OnPlateSizeItemCheck.
		widthList.SetItemChecked(0, true);
		heightList.SetItemChecked(0, true);

		// A check in a size list runs the catch-all handling of item 0; it rebuilds no list, so
		// the checks of both lists stay.
		widthList.ItemCheck += OnPlateSizeItemCheck;
		heightList.ItemCheck += OnPlateSizeItemCheck;

		widthList.MouseUp += HandleListMouseUp;
		heightList.MouseUp += HandleListMouseUp;

		isFirstLoad = false;
	}

	/// <summary>
	/// IsLoading is set before the null check, so it follows heatingRadio even when the lists are
	/// not rebuilt. For example, heatingRadio checked gives two materials and unchecked gives
	/// three.
	/// </summary>
	private void RefreshPlateLists(
		object sender,
		EventArgs e)
	{
		IsLoading = heatingRadio.Checked;

		List<MetalMaterial> suggestedMaterials = new List<MetalMaterial>();
		suggestedMaterials.Add((MetalMaterial)database.MetalMatlCodes.First(IsMetalCode11Variant));
		suggestedMaterials.Add((MetalMaterial)database.MetalMatlCodes.First(IsMetalCode21Variant));

		if (ProductionLocation == null)
			return;

		if (!IsLoading) suggestedMaterials.Add((MetalMaterial)database.MetalMatlCodes.First(m => m.code == 70));

		// A new DataSource resets the selection, so the next line reads the value of whichever
		// item is now selected.
		platecoilHolder.DataSource = suggestedMaterials;
		plateThicknessSelector.DataSource = GetPlatecoilPlateThicknesses(true, (int)platecoilHolder.SelectedValue);
		widthList.DataSource = PlatecoilCatalog.GetPlateLengths(ProductionLocation, IsLoading, this.DefaultLengthUnit, true);
		heightList.DataSource = PlatecoilCatalog.GetPlateWidths(ProductionLocation, IsLoading, this.DefaultLengthUnit, true);
	}

	/// <summary>
	/// Unlike RefreshPlateLists, this method neither reads heatingRadio nor checks
	/// ProductionLocation for null; it uses IsLoading as already set.
	/// </summary>
	private void RefreshPlateListsAll(
		object sender,
		EventArgs e)
	{
		var suggestedMaterials = new List<MetalMaterial>
			{
				(MetalMaterial)database.MetalMatlCodes.First(IsMetalCode11Alternate),
				(MetalMaterial)database.MetalMatlCodes.First(IsMetalCode21Alternate),
			};
		if (!IsLoading)
		{
			suggestedMaterials.Add((MetalMaterial)database.MetalMatlCodes.First(m => m.code == 70));
		}
		platecoilHolder.DataSource = suggestedMaterials;

		plateThicknessSelector.DataSource = GetPlatecoilPlateThicknesses(true, (int)platecoilHolder.SelectedValue);
		widthList.DataSource = PlatecoilCatalog.GetPlateLengths(ProductionLocation, IsLoading, this.DefaultLengthUnit, true);
		heightList.DataSource = PlatecoilCatalog.GetPlateWidths(ProductionLocation, IsLoading, this.DefaultLengthUnit, true);
	}

	/// <summary>
	/// Changes each dimension in place and returns the same list; an empty list comes back
	/// unchanged. Math.Round rounds halves to even, so 12.5 becomes 12 and 13.5 becomes 14, and any
	/// entry with Multiplier -1 keeps its fraction.
	/// </summary>
	public static List<PlatecoilCatalog.PlateDimension> PopulateResultsList(List<PlatecoilCatalog.PlateDimension> dimensions)
	{
		foreach (PlatecoilCatalog.PlateDimension dimension in dimensions)
		{
			if (dimension.Multiplier != -1)
				dimension.Length = Math.Round(dimension.Length);
		}
		return dimensions;
	}

	private void RefreshPlateThicknesses(
		object sender,
		EventArgs e)
	{
		if (platecoilHolder.SelectedValue == null)
			return;

		// The old selection is captured before rebinding, because the new DataSource would replace
		// it. It is restored if the new list holds an item equal to it.
		PlateThickness selectedThickness = plateThicknessSelector.SelectedItem as PlateThickness;
		List<PlateThickness> thicknesses = GetPlatecoilPlateThicknesses(true, (int)platecoilHolder.SelectedValue);
		plateThicknessSelector.DataSource = thicknesses;
		plateThicknessSelector.SelectedItem = selectedThickness;

		// If there is no match, the first thickness is chosen. Index 0 throws if the new list is
		// empty.
		if (plateThicknessSelector.SelectedItem == null)
			plateThicknessSelector.SelectedIndex = 0;
	}

	private void HandleListMouseUp(
		object sender,
		MouseEventArgs e)
	{
		var listBox = sender as CheckedListBox;
		// IndexFromPoint returns -1 when the click falls below the last item.
		int i = listBox.IndexFromPoint(e.X, e.Y);

		// With autoUpdateCheck set, item 0 is unchecked on every click, wherever the click lands.
		if (autoUpdateCheck.Checked)
		{
			listBox.SetItemChecked(0, false);
			return;
		}

		if (i != 0)
			return;

		// When item 0 is clicked and nothing is checked afterward, item 0 is checked again, so the
		// list never ends up empty.
		if (listBox.CheckedItems.Count == 0)
			listBox.SetItemChecked(0, true);
	}
}
