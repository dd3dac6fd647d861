/*
 * Turns the platecoil form's current entries into two request objects and publishes the user's
 * selected result. BuildMeasurementInput fills a local ExchangerModel from each control's selected
 * measurement. BuildPlatecoilInput fills a remoting PlatecoilInput in which each measured value is
 * converted to the database unit and paired with an enum of the unit the user chose; it also adds
 * customer and user details and relies on FillSideFluid to record each fluid's identifier. A
 * results-grid selection change calls SaveSelectedRecord, which builds or fetches a
 * PlatecoilCosting and raises changedHandler together with pendingInput.
 */
using System;
using System.Windows.Forms;
using Fluids;
using MetalMaterial = GuiMetalMatlCode;

public partial class PlatecoilForm : CustomForms.PersistStateForm, IModelSelectionView
{
	/// <summary>
	/// Copies control values into the model as they are, without unit conversion. Optional values
	/// such as fluid height, volume, air velocity and load override are only set when their control
	/// has text or no custom fore color; otherwise the model keeps its defaults.
	/// </summary>
	internal ExchangerModel BuildMeasurementInput()
	{
		ExchangerModel model = new ExchangerModel();
		model.ProductionLocation = ProductionLocation;
		model.Customer = AppContext.CustomerInfo.Customer;
		model.IsDefined = true;
		model.DisplayCode = DisplayCode;
		model.IsImmersion = immersionRadio.Checked;
		model.IsTankCovered = !heatEnabledCheck.Checked;
		// The selected conversion item must be an ElementOption; any other item, or none, makes
		// the Kind access throw.
		AreaCategory tankType = (conversionHolder.SelectedItem as ElementOption).Kind;
		model.TankType = (int)tankType;
		// Dim3 comes from dimension1Input and Dim1 from dimension3Input, the same crossing that
		// BuildPlatecoilInput uses for dim1 and dim3.
		model.Dim3 = dimension1Input.SelectedLength;
		model.Dim2 = diameterControl.SelectedLength;
		model.Dim1 = dimension3Input.SelectedLength;
		// Fluid height and, below, fluid volume are only taken when HasCustomForeColor is false
		// for their control.
		if (!HasCustomForeColor(flangeLengthInput))
			model.FluidHeight = flangeLengthInput.SelectedLength;
		if (!HasCustomForeColor(volumeInput))
			model.FluidVolume = volumeInput.SelectedVolume;
		model.IsInsulated = flowEnabledCheck.Checked;
		model.AmbientTemperature = temperatureInput.SelectedTemperature;
		if (velocityInput.Text.Length != 0)
			model.AirVelocity = velocityInput.SelectedVelocity;
		model.TankEndingTemperature = bulkTemperatureInput.SelectedTemperature;
		model.FoulingFactor = foulingResistanceInput.SelectedHxResistance;
		// IsMaintain follows the checkbox even when the flow fields are empty; throughput flow and
		// temperature are only filled when both controls have text and report IsValid.
		if (dualFlowCheck.Checked)
		{
			model.IsMaintain = true;
			if (flowInput.Text.Length != 0 && ((ControlBase)flowInput).IsValid && finalTemp.Text.Length != 0 && ((ControlBase)finalTemp).IsValid)
			{
				// The unit of the selected flow decides which of the two throughput properties is
				// set; the other keeps its default.
				if (Measurements.Flow.IsMassFlow(flowInput.SelectedFlow.MeasurementUOM))
					model.ThruputMassFlow = flowInput.SelectedItem as Measurements.MassFlow;
				else
					model.ThruputVolumeFlow = flowInput.SelectedItem as Measurements.VolumeFlow;
				model.ThruputTemperature = finalTemp.SelectedTemperature;
			}
		}
		else
		{
			model.IsMaintain = false;
		}
		if (defaultCheckBox.Checked)
		{
			model.IsHeatCoolApplication = true;
			model.HeatUpCoolDownPeriod = timeInput.SelectedTime;
			model.StartingTemperature = ambientTemperatureInput2.SelectedTemperature;
		}
		else
		{
			model.IsHeatCoolApplication = false;
		}
		model.PlatecoilInletTemperature = midTemp.SelectedTemperature;
		model.PlatecoilOutletTemperature = ambientTemperatureInput.SelectedTemperature;
		if (heatInputSecond.Text.Length != 0)
			model.LoadOverride = heatInputSecond.SelectedHeatUnit;
		if (additionalLoadInput.Text.Length != 0)
			model.AdditionalLoad = additionalLoadInput.SelectedHeatUnit;
		if (optionsCheck.Checked)
		{
			model.IsAgitated = true;
			model.ImpellerDiameter = impellerDiameterInput.SelectedLength;
			// The impeller speed text must parse as an Int32, or Convert.ToInt32 throws.
			model.ImpellerRotationSpeed = System.Convert.ToInt32(impellerSpeedBox.Text);
		}
		else
		{
			model.IsAgitated = false;
		}
		// The concentration override is written to the object returned by Clone, not to the
		// SelectedFluid itself.
		Fluid tankFluid = fluidPrimary.SelectedFluid.Clone();
		double tankConcentration;
		// The concentration is only replaced when text was entered and it parses as a double;
		// otherwise the fluid keeps the concentration it already has.
		if (bulkSelector.InputLength > 0 && double.TryParse(bulkSelector.Text, out tankConcentration))
			tankFluid.Concentration = tankConcentration;
		model.TankFluid = tankFluid;
		Fluid platecoilFluid = fluidSecondary.SelectedFluid;
		double platecoilConcentration;
		if (ambientTypeSelector.Text.Length != 0 && double.TryParse(ambientTypeSelector.Text, out platecoilConcentration))
			platecoilFluid.Concentration = platecoilConcentration;
		model.PlatecoilFluid = platecoilFluid;
		// Sets the maintain and throughput fields again, this time reading SelectedFlow instead of
		// SelectedItem; because this runs last, these are the values the model holds when the
		// conditions pass.
		if (dualFlowCheck.Checked)
		{
			model.IsMaintain = true;
			if (flowInput.Text.Length != 0 && ((ControlBase)flowInput).IsValid && finalTemp.Text.Length != 0 && ((ControlBase)finalTemp).IsValid)
			{
				if (Measurements.Flow.IsMassFlow(flowInput.SelectedFlow.MeasurementUOM))
					model.ThruputMassFlow = (object)flowInput.SelectedFlow as Measurements.MassFlow;
				else
					model.ThruputVolumeFlow = (object)flowInput.SelectedFlow as Measurements.VolumeFlow;
				model.ThruputTemperature = finalTemp.SelectedTemperature;
			}
		}
		else
		{
			model.IsMaintain = false;
		}
		// Repeats the heat-up choice and puts the same starting temperature in
		// HeatUpStartTemperature, next to StartingTemperature.
		if (defaultCheckBox.Checked)
		{
			model.IsHeatCoolApplication = true;
			model.HeatUpCoolDownPeriod = timeInput.SelectedTime;
			model.HeatUpStartTemperature = ambientTemperatureInput2.SelectedTemperature;
		}
		else
		{
			model.IsHeatCoolApplication = false;
		}
		// IsDoublePipe is copied from IsLoading.
		model.IsDoublePipe = IsLoading;
		MetalMaterial material = platecoilHolder.SelectedItem as MetalMaterial;
		// The material is only added to the list when it is non-null and
		// ValidityHelper.IsValidItem returns false; the thickness below follows the same rule.
		if (material != null && !ValidityHelper.IsValidItem(material))
			model.PlateMatlCode.Add((HxData.Model.MetalMatlCode)material);
		HxData.Model.PlateThickness thickness = plateThicknessSelector.SelectedItem as HxData.Model.PlateThickness;
		if (thickness != null && !ValidityHelper.IsValidItem(thickness))
			model.PlateThickness.Add(thickness);

		// Combines the Multiplier of every checked width item with bitwise OR. CheckedItems[0]
		// needs at least one checked item. If the first Multiplier is -1 the loop is skipped and
		// -1 is kept. Example: multipliers 2 and 8 give 2 | 8 = 10. A later -1 also yields -1,
		// because -1 has every bit set.
		int platecoilLength = (widthList.CheckedItems[0] as PlatecoilCatalog.PlateDimension).Multiplier;
		if (platecoilLength != -1)
		{
			for (int i = 1; i < widthList.CheckedItems.Count; i++)
			{
				platecoilLength |= (widthList.CheckedItems[i] as PlatecoilCatalog.PlateDimension).Multiplier;
			}
		}

		// Same OR combination over heightList; its result becomes PlatecoilWidth, while the
		// widthList result becomes PlatecoilLength.
		int platecoilWidth = (heightList.CheckedItems[0] as PlatecoilCatalog.PlateDimension).Multiplier;
		if (platecoilWidth != -1)
		{
			for (int i = 1; i < heightList.CheckedItems.Count; i++)
			{
				platecoilWidth |= (heightList.CheckedItems[i] as PlatecoilCatalog.PlateDimension).Multiplier;
			}
		}

		model.PlatecoilLength = platecoilLength;
		model.PlatecoilWidth = platecoilWidth;
		// The certification is stored as the display text of the selected item, whereas
		// BuildPlatecoilInput sends the EngineeringStandard enumValue.
		model.CertificationName = materialCombo.SelectedItem.ToString();
		model.DesignTemperature = designTemperatureInput.SelectedTemperature;
		model.DesignPressure = pressureInput.SelectedPressure;
		model.StyleEnumValue = (int)(flowSelector.SelectedItem as ErrorDetail).Code;
		string style = flowSelector.SelectedValue.ToString().Trim();
		// The style counts as special when the trimmed selected value equals string-table entry
		// 53224.
		model.IsSpecialStyle = style == StringTable.Get(53224);
		model.IsIndirect = indirectRadio.Checked;
		return model;
	}

	/// <summary>
	/// Fills the request in the same order as BuildMeasurementInput. Each measurement is converted
	/// to its database unit, and the matching UnitEnum field records the unit the user picked.
	/// Optional values and their unit enums are both skipped when their control is empty or has a
	/// custom fore color.
	/// </summary>
	private HxRemoting.Input.PlatecoilInput BuildPlatecoilInput()
	{
		HxRemoting.Input.PlatecoilInput plateCoilInput = new HxRemoting.Input.PlatecoilInput();
		// Both side objects are created first because the concentration assignments and
		// FillSideFluid calls further down write into them.
		plateCoilInput.platecoilSide = new HxRemoting.Input.PlatecoilInputSide();
		plateCoilInput.tankSide = new HxRemoting.Input.PlatecoilInputSide();
		plateCoilInput.isImmersion = immersionRadio.Checked;
		plateCoilInput.isTankCovered = !heatEnabledCheck.Checked;
		plateCoilInput.tankTypeEnum = (int)(conversionHolder.SelectedItem as ElementOption).Kind;
		plateCoilInput.dim1 = dimension3Input.Convert(Measurements.Measurement<Measurements.LengthType, Measurements.Length>.GetDatabaseUOM());
		plateCoilInput.dim1UnitEnum = (int)dimension3Input.SelectedLengthType;
		plateCoilInput.dim2 = diameterControl.Convert(Measurements.Measurement<Measurements.LengthType, Measurements.Length>.GetDatabaseUOM());
		plateCoilInput.dim2UnitEnum = (int)diameterControl.SelectedLengthType;
		plateCoilInput.dim3 = dimension1Input.Convert(Measurements.Measurement<Measurements.LengthType, Measurements.Length>.GetDatabaseUOM());
		plateCoilInput.dim3UnitEnum = (int)dimension1Input.SelectedLengthType;
		if (!HasCustomForeColor(flangeLengthInput))
		{
			plateCoilInput.fluidHeight = flangeLengthInput.Convert(Measurements.Measurement<Measurements.LengthType, Measurements.Length>.GetDatabaseUOM());
			plateCoilInput.fluidHeightUnitEnum = (int)flangeLengthInput.SelectedLengthType;
		}
		if (!HasCustomForeColor(volumeInput))
		{
			plateCoilInput.fluidVolume = volumeInput.Convert(Measurements.Measurement<Measurements.VolumeType, Measurements.Volume>.GetDatabaseUOM());
			plateCoilInput.fluidVolumeUnitEnum = (int)volumeInput.SelectedVolumeType;
		}
		plateCoilInput.isInsulated = flowEnabledCheck.Checked;
		plateCoilInput.ambientTemperature = temperatureInput.Convert(Measurements.Measurement<Measurements.TemperatureType, Measurements.Temperature>.GetDatabaseUOM());
		plateCoilInput.ambientTemperatureUnitEnum = (int)temperatureInput.SelectedTemperatureType;
		if (velocityInput.Text.Length != 0)
		{
			plateCoilInput.airVelocity = velocityInput.Convert(Measurements.Measurement<Measurements.VelocityType, Measurements.Velocity>.GetDatabaseUOM());
			plateCoilInput.airVelocityUnitEnum = (int)velocityInput.SelectedVelocityType;
		}
		plateCoilInput.tankEndingTemperature = bulkTemperatureInput.Convert(Measurements.Measurement<Measurements.TemperatureType, Measurements.Temperature>.GetDatabaseUOM());
		plateCoilInput.tankEndingTemperatureUnitEnum = (int)bulkTemperatureInput.SelectedTemperatureType;
		plateCoilInput.foulingFactor = foulingResistanceInput.Convert(Measurements.Measurement<Measurements.HxResistanceType, Measurements.HxResistance>.GetDatabaseUOM());
		plateCoilInput.foulingFactorUnitEnum = (int)foulingResistanceInput.SelectedHXResistanceType;
		if (dualFlowCheck.Checked)
		{
			plateCoilInput.isMaintain = true;
			if (flowInput.Text.Length != 0 && ((ControlBase)flowInput).IsValid && finalTemp.Text.Length != 0 && ((ControlBase)finalTemp).IsValid)
			{
				// Converts to the mass-flow or the volume-flow database unit depending on the
				// selected flow's unit, yet both cases land in thruputMassFlowRate; the unit enum
				// set next holds the selected unit, which is what separates the two cases.
				plateCoilInput.thruputMassFlowRate = flowInput.Convert(Measurements.Flow.IsMassFlow(flowInput.SelectedFlow.MeasurementUOM) ? (object)Measurements.Measurement<Measurements.MassFlowType, Measurements.MassFlow>.GetDatabaseUOM() : Measurements.Measurement<Measurements.VolumeFlowType, Measurements.VolumeFlow>.GetDatabaseUOM());
				plateCoilInput.thruputMassFlowRateUnitEnum = (int)flowInput.SelectedFlow.MeasurementUOM;
				plateCoilInput.thruputTemperature = finalTemp.Convert(Measurements.Measurement<Measurements.TemperatureType, Measurements.Temperature>.GetDatabaseUOM());
				plateCoilInput.thruputTemperatureUnitEnum = (int)finalTemp.SelectedTemperatureType;
			}
		}
		else
		{
			plateCoilInput.isMaintain = false;
		}
		if (defaultCheckBox.Checked)
		{
			plateCoilInput.isHeatCoolApplication = true;
			plateCoilInput.heatUpCoolDownPeriod = timeInput.Convert(Measurements.Measurement<Measurements.TimeType, Measurements.Time>.GetDatabaseUOM());
			plateCoilInput.heatUpCoolDownPeriodUnitEnum = (int)timeInput.SelectedTimeType;
			plateCoilInput.startingTemperature = ambientTemperatureInput2.Convert(Measurements.Measurement<Measurements.TemperatureType, Measurements.Temperature>.GetDatabaseUOM());
			plateCoilInput.startingTemperatureUnitEnum = (int)ambientTemperatureInput2.SelectedTemperatureType;
		}
		else
		{
			plateCoilInput.isHeatCoolApplication = false;
		}
		plateCoilInput.platecoilInletTemperature = midTemp.Convert(Measurements.Measurement<Measurements.TemperatureType, Measurements.Temperature>.GetDatabaseUOM());
		plateCoilInput.platecoilInletTemperatureUnitEnum = (int)midTemp.SelectedTemperatureType;
		plateCoilInput.platecoilOutletTemperature = ambientTemperatureInput.Convert(Measurements.Measurement<Measurements.TemperatureType, Measurements.Temperature>.GetDatabaseUOM());
		plateCoilInput.platecoilOutletTemperatureUnitEnum = (int)ambientTemperatureInput.SelectedTemperatureType;
		if (heatInputSecond.Text.Length != 0)
		{
			plateCoilInput.loadOverride = heatInputSecond.Convert(Measurements.Measurement<Measurements.HeatUnitType, Measurements.HeatUnit>.GetDatabaseUOM());
			plateCoilInput.loadOverrideUnitEnum = (int)heatInputSecond.SelectedHeatUnitType;
		}
		if (additionalLoadInput.Text.Length != 0)
		{
			plateCoilInput.additionaload = additionalLoadInput.Convert(Measurements.Measurement<Measurements.HeatUnitType, Measurements.HeatUnit>.GetDatabaseUOM());
			plateCoilInput.additionaloadUnitEnum = (int)additionalLoadInput.SelectedHeatUnitType;
		}
		if (optionsCheck.Checked)
		{
			plateCoilInput.isAgitated = true;
			plateCoilInput.impellerDiameter = impellerDiameterInput.Convert(Measurements.Measurement<Measurements.LengthType, Measurements.Length>.GetDatabaseUOM());
			plateCoilInput.impellerDiameterUnitEnum = (int)impellerDiameterInput.SelectedLengthType;
			plateCoilInput.impellerRotationSpeed = System.Convert.ToInt32(impellerSpeedBox.Text);
		}
		else
		{
			plateCoilInput.isAgitated = false;
		}
		Fluid fluid = fluidPrimary.SelectedFluid;
		double num;
		// The concentration is only set on the side when the text parses as a double.
		// FillSideFluid never writes concentration, so calling it afterwards leaves this value in
		// place.
		if (bulkSelector.Text.Length != 0 && double.TryParse(bulkSelector.Text, out num)) plateCoilInput.tankSide.concentration = num;
		FillSideFluid(plateCoilInput.tankSide, fluid);
		fluid = fluidSecondary.SelectedFluid;
		if (ambientTypeSelector.Text.Length != 0 && double.TryParse(ambientTypeSelector.Text, out num)) plateCoilInput.platecoilSide.concentration = num;
		FillSideFluid(plateCoilInput.platecoilSide, fluid);
		// Unlike BuildMeasurementInput, there is no null check here: a MetalMaterial and a
		// PlateThickness must be selected, or these lines throw.
		plateCoilInput.platecoilMatlCode = (platecoilHolder.SelectedItem as MetalMaterial).code;
		plateCoilInput.platecoilThicknessId = (plateThicknessSelector.SelectedItem as HxData.Model.PlateThickness).plateThicknessId;
		// Same bitwise OR of checked Multiplier values as in BuildMeasurementInput, with the same
		// -1 handling and the same need for at least one checked item in each list.
		int platecoilLength = (widthList.CheckedItems[0] as PlatecoilCatalog.PlateDimension).Multiplier;
		if (platecoilLength != -1)
		{
			for (int i = 1; i < widthList.CheckedItems.Count; i++)
			{
				platecoilLength |= (widthList.CheckedItems[i] as PlatecoilCatalog.PlateDimension).Multiplier;
			}
		}

		int platecoilWidth = (heightList.CheckedItems[0] as PlatecoilCatalog.PlateDimension).Multiplier;
		if (platecoilWidth != -1)
		{
			for (int i = 1; i < heightList.CheckedItems.Count; i++)
			{
				platecoilWidth |= (heightList.CheckedItems[i] as PlatecoilCatalog.PlateDimension).Multiplier;
			}
		}

		plateCoilInput.platecoilLength = platecoilLength;
		plateCoilInput.platecoilWidth = platecoilWidth;
		plateCoilInput.certificationEnumValue = (materialCombo.SelectedItem as HxData.Model.EngineeringStandard).enumValue;
		plateCoilInput.designTemperature = designTemperatureInput.Convert(Measurements.Measurement<Measurements.TemperatureType, Measurements.Temperature>.GetDatabaseUOM());
		plateCoilInput.designTemperatureUnitEnum = (int)designTemperatureInput.SelectedTemperatureType;
		// Design pressure is converted to Pressure.DatabaseUOMGauge, not to a unit obtained from
		// GetDatabaseUOM like the other measurements.
		plateCoilInput.designPressure = pressureInput.Convert(Measurements.Pressure.DatabaseUOMGauge);
		plateCoilInput.designPressureUnitEnum = (int)pressureInput.SelectedPressureType;
		plateCoilInput.styleEnumValue = (int)(flowSelector.SelectedItem as ErrorDetail).Code;
		// AppContext.CustomerInfo and its Rfq and ReferenceNumber strings are dereferenced
		// directly, so they must be non-null here; SaveSelectedRecord is where a null CustomerInfo
		// is replaced.
		plateCoilInput.companyName = AppContext.CustomerInfo.CompanyName;
		plateCoilInput.firstName = AppContext.CustomerInfo.FirstName;
		plateCoilInput.middleName = AppContext.CustomerInfo.MiddleName;
		plateCoilInput.lastName = AppContext.CustomerInfo.LastName;
		plateCoilInput.city = AppContext.CustomerInfo.City;
		plateCoilInput.state = AppContext.CustomerInfo.State;
		plateCoilInput.zip = AppContext.CustomerInfo.Zip;
		plateCoilInput.country = AppContext.CustomerInfo.CountryName;
		plateCoilInput.phone = AppContext.CustomerInfo.Phone;
		plateCoilInput.fax = AppContext.CustomerInfo.Fax;
		plateCoilInput.email = AppContext.CustomerInfo.Email;
		plateCoilInput.customerReferenceNumber = AppContext.CustomerInfo.Rfq.Trim();
		plateCoilInput.ralriroPHEReferenceNumber = AppContext.CustomerInfo.ReferenceNumber.Trim();
		plateCoilInput.isMapicsReferenceNumber = 0;
		// The Count check keeps the indexing in range; a missing or null address line becomes
		// String.Empty. Example: one address line gives that line as addressLine1 and an empty
		// addressLine2.
		if (AppContext.CustomerInfo.AddressLines.Count > 0 && AppContext.CustomerInfo.AddressLines[0] != null)
			plateCoilInput.addressLine1 = AppContext.CustomerInfo.AddressLines[0];
		else
			plateCoilInput.addressLine1 = String.Empty;
		if (AppContext.CustomerInfo.AddressLines.Count > 1 && AppContext.CustomerInfo.AddressLines[1] != null)
			plateCoilInput.addressLine2 = AppContext.CustomerInfo.AddressLines[1];
		else
			plateCoilInput.addressLine2 = String.Empty;
		plateCoilInput.inputId = 0;
		plateCoilInput.userName = CredentialStore.SharedInstance.UserName;
		plateCoilInput.version = AboutDialog.Version;
		return plateCoilInput;
	}

	/// <summary>
	/// Writes the fluid identifier into the field that belongs to the fluid's package. Ralriro
	/// fluids set ralriroFluidNumber. VmgThermo fluids must implement IMultiCompFluid, or the cast
	/// yields null and the call throws; they send the serializable fluid plus its number. Seldalix
	/// fluids set fluidId and the flag. Any other package leaves the side unchanged.
	/// </summary>
	private static void FillSideFluid(HxRemoting.Input.PlatecoilInputSide side, Fluid fluid)
	{
		if (fluid.Package == Tier.Ralriro)
		{
			side.ralriroFluidNumber = fluid.FluidNumber;
			return;
		}
		if (fluid.Package == Tier.VmgThermo)
		{
			side.multiComponentFluid = (fluid as IMultiCompFluid).GetSerializableFluid();
			side.vmgThermoFluidId = fluid.FluidNumber;
			return;
		}
		if (fluid.Package == Tier.Seldalix)
		{
			side.fluidId = fluid.FluidNumber;
			side.IsSeldalixFluid = 1;
		}
	}

	/// <summary>
	/// Adds the form's measurement, fluid and selector controls to the group as ISelectable
	/// members; platecoilHolder is added on its own through an explicit cast.
	/// </summary>
	public void RegisterControls(ComponentGroup group)
	{
		group.AddRange(new ISelectable[] { dimension3Input, diameterControl, dimension1Input, temperatureInput });
		group.AddRange(new ISelectable[] { fluidPrimary, fluidSecondary, bulkTemperatureInput });
		group.AddRange(new ISelectable[] { midTemp, ambientTemperatureInput, flowInput });
		group.AddRange(new ISelectable[] { finalTemp, timeInput, ambientTemperatureInput2 });
		group.AddRange(new ISelectable[] { impellerDiameterInput, impellerSpeedBox, flowSelector });
		group.AddRange(new ISelectable[] { bulkSelector, ambientTypeSelector, volumeInput });
		group.AddRange(new ISelectable[] { pressureInput, designTemperatureInput });
		group.Add((ISelectable)platecoilHolder);
	}

	/// <summary>
	/// Undoes RegisterControls by detaching every control from the group.
	/// </summary>
	public void ResetControls(ComponentGroup group)
	{
		group.DetachAll();
	}

	/// <summary>
	/// Selection events that leave no grid row selected are ignored, so SaveSelectedRecord only
	/// runs while a row is selected.
	/// </summary>
	private void OnSelectionChanged(Object sender, EventArgs e)
	{
		if (resultsGrid.SelectedRows.Count != 0)
		{
			SaveSelectedRecord();
		}
	}

	/// <summary>
	/// Does nothing when no handler is attached, and shows a message when no item is selected in
	/// itemsList. Otherwise it gets a costing, either built from a Sample when showAllCheck is
	/// checked or taken from the selected CargoItem's Source, attaches customer data to
	/// pendingInput and raises changedHandler with both.
	/// </summary>
	public void SaveSelectedRecord()
	{
		if (changedHandler == null)
			return;
		if (itemsList.SelectedIndices.Count <= 0)
		{
			MessageBox.Show(StringTable.Get(53244), StringTable.Get(17570));
			return;
		}
		PlatecoilCosting costing;
		if (showAllCheck.Checked)
		{
			// Only this branch creates a new pendingInput; the other branch reuses whatever the
			// field already holds.
			pendingInput = new ExchangerInputs();
			pendingInput.PlatecoilMatlCode = (platecoilHolder.SelectedItem as MetalMaterial).MetalMatlCode;
			pendingInput.IsLocked = descendingRadio.Checked;
			pendingInput.ThermalResults = flowSelector.SelectedItem as ErrorDetail;
			pendingInput.IsValid = true;
			pendingInput.IsDoublePipe = IsLoading;
			pendingInput.ProductionLocation = ProductionLocation;
			Sample sample = itemsList.SelectedItems[0].Tag as Sample;
			costing = new PlatecoilCosting();
			// Height is built from sample.Offset and width from sample.Weight, both read as
			// inches.
			Measurements.Length height = new Measurements.Length(Measurements.LengthType.Inch, sample.Offset);
			costing.Height = height;
			Measurements.Length width = new Measurements.Length(Measurements.LengthType.Inch, sample.Weight);
			costing.Width = width;
			costing.PlatecoilCount = sample.Retries;
			// Total area is the sample's Scale in square feet times the platecoil count. Example:
			// Scale 12 with Retries 3 gives 36 ft².
			Measurements.Area area = new Measurements.Area(Measurements.AreaType.FootSqrd, sample.Scale) * (double)costing.PlatecoilCount;
			costing.Area = area;
			costing.Platecoil = sample.Payload;
			Measurements.Length thickness;
			// The thickness is chosen by matching the sample label against four string-table
			// entries, each tied to a fixed millimetre value; a label that matches none of them
			// gets a default Length.
			if (sample.Label == StringTable.Get(47686))
				thickness = new Measurements.Length(Measurements.LengthType.MilliMeter, 3.4163);
			else if (sample.Label == StringTable.Get(47692))
				thickness = new Measurements.Length(Measurements.LengthType.MilliMeter, 2.6568);
			else if (sample.Label == StringTable.Get(47698))
				thickness = new Measurements.Length(Measurements.LengthType.MilliMeter, 1.8974);
			else if (sample.Label == StringTable.Get(47704))
				thickness = new Measurements.Length(Measurements.LengthType.MilliMeter, 1.5189);
			else
				thickness = new Measurements.Length();
			costing.Thickness = thickness;
			costing.Results = flowSelector.SelectedItem as ErrorDetail;
			costing.PlateMatlCode = (platecoilHolder.SelectedItem as MetalMaterial).MetalMatlCode;
		}
		else
		{
			costing = (itemsList.SelectedItems[0].Tag as CargoItem).Source;
		}
		// A null CustomerInfo is replaced by an empty CustomerInfoViewModel, so the event always
		// carries customer data.
		if (AppContext.CustomerInfo == null)
			pendingInput.AdditionalData = new CustomerInfoViewModel();
		else
			pendingInput.AdditionalData = AppContext.CustomerInfo;
		changedHandler(this, new PairEventArgs<ExchangerInputs, PlatecoilCosting>(pendingInput, costing));
	}
}
