/*
 * Turns the conversion form's control values into request objects for a plate-coil sizing
 * calculation and raises the calculation event for a chosen result. BuildThermalInput fills an
 * ExchangerSpecification with measurement objects, while BuildPlatecoilInput fills a remoting
 * PlatecoilInput with numbers converted to database units plus the user's chosen unit enum, using
 * FillFluidSide for each fluid. Both builders read the same controls and apply the same
 * optional-field checks, so a new form input usually has to be added to both. Accept and Complete
 * register the form's inputs with a ControlGroup and later reset it. SubmitRequest pairs lastInput
 * with a result taken from the selected list item and hands both to the stateChanged subscribers.
 */
using System;
using System.Windows.Forms;
using HxData.Model;

public partial class ConversionForm : CustomForms.PersistStateForm, IConversionView
{
    /// <summary>
    /// Reads every tank-side, plate-coil-side and design control into a new specification; optional
    /// inputs left blank are skipped, so those properties keep whatever default
    /// ExchangerSpecification gives them.
    /// </summary>
    internal ExchangerSpecification BuildThermalInput()
    {
        ExchangerSpecification spec = new ExchangerSpecification();
        spec.ProductionLocation = ProductionLocation;
        spec.Customer = customerPresenter.Model.Customer;
        spec.IsPlatecoilInput = true;
        spec.SequenceNumber = ItemNumber;

        spec.IsImmersionApplication = immersionRadio.Checked;

        //Tank Side
        spec.IsTankCovered = !disableOptionCheckBox.Checked;
        // The shape comes from the entry selected in contextHolder; if that entry is not a
        // ConversionSource, the as-cast yields null and reading ShapeType throws.
        ConversionMode tankShape = (contextHolder.SelectedEntry as ConversionSource).ShapeType;
        spec.TankType = (int)tankShape;
        spec.TankHeight = coneHeightInput.SelectedLength;
        spec.TankWidthOrDiameter = diameterInput.SelectedLength;
        spec.TankLength = cylinderLengthInput.SelectedLength;

        // Liquid height and fluid volume are optional and are only copied when IsMeasurementEmpty
        // reports the control holds a value.
        if (!IsMeasurementEmpty(capHeightInput))
        {
            spec.LiquidHeight = capHeightInput.SelectedLength;
        }

        if (!IsMeasurementEmpty(volumeInput))
        {
            spec.FluidVolume = volumeInput.SelectedVolume;
        }

        spec.HasInsulation = exportCheckBox.Checked;

        spec.AmbientTemperature = temperatureInput.SelectedTemperature;

        // Air velocity is optional; an empty text box leaves AirVelocity unset rather than
        // converting a blank value.
        if (velocityInput.Text.Length != 0)
        {
            spec.AirVelocity = velocityInput.SelectedVelocity;
        }

        spec.TankOutletTemperature = coldTemperatureInput.SelectedTemperature;

        //Plate Coil Side
        spec.HxResistance = resistanceInput.SelectedHxResistance;

        // Throughput flow and temperature count only in a maintain application and only when both
        // controls are filled and valid; otherwise the flag is set but neither value is copied.
        if (altHeatCheck.Checked)
        {
            spec.IsMaintainApplication = true;
            if (flowInput.Text.Length != 0 && flowInput.IsValid && altTemperatureInput.Text.Length != 0 && altTemperatureInput.IsValid)
            {
                // The unit selected in the flow control decides which property is written: a
                // mass-flow unit fills ThruputMassFlowRate, any other unit fills
                // VolumetricFlowRate, and the other property is not touched.
                if (Measurements.Flow.IsMassFlow(flowInput.SelectedFlow.MeasurementUOM))
                {
                    spec.ThruputMassFlowRate = flowInput.SelectedItem as Measurements.MassFlow;
                }
                else
                {
                    spec.VolumetricFlowRate = flowInput.SelectedItem as Measurements.VolumeFlow;
                }
                spec.ThruputTemperature = altTemperatureInput.SelectedTemperature;
            }
        }
        else
        {
            spec.IsMaintainApplication = false;
        }

        // The heat-up or cool-down period and the tank inlet temperature are read only when that
        // option is checked.
        if (alternateTempCheckBox.Checked)
        {
            spec.IsHeatingApplication = true;
            spec.HeatUpCoolDownPeriod = timeInput.SelectedTime;
            spec.TankInletTemperature = alternateTemperatureInput.SelectedTemperature;
        }
        else
        {
            spec.IsHeatingApplication = false;
        }

        spec.PlatecoilInletTemperature = hotTemperatureInput.SelectedTemperature;
        spec.PlatecoilOutletTemperature = inletTemperatureInput.SelectedTemperature;

        // Load override and additional load are each optional and copied only when their text box
        // has text.
        if (secondHeatUnitInput.Text.Length != 0)
        {
            spec.LoadOverride = secondHeatUnitInput.SelectedHeatUnit;
        }

        if (heatUnitInput.Text.Length != 0)
        {
            spec.AdditionalLoad = heatUnitInput.SelectedHeatUnit;
        }

        // Convert.ToInt32 throws FormatException if the rotation-speed text is not a whole number,
        // so that box must hold an integer whenever agitation is checked.
        if (agitatedCheckBox.Checked)
        {
            spec.IsAgitated = true;
            spec.ImpellerDiameter = fourthLengthInput.SelectedLength;
            spec.ImpellerRotationSpeed = System.Convert.ToInt32(countInput.Text);
        }
        else
        {
            spec.IsAgitated = false;
        }

        // The tank fluid is cloned before its concentration is set. A concentration is applied
        // only when the box has input and parses as a double; otherwise the fluid keeps its own
        // concentration.
        Fluids.Fluid tankFluid = tankFluidSelector.CheckedFluid.Clone();
        double tankConcentration;
        if (concentrationBInput.InputLength > 0 && double.TryParse(concentrationBInput.Text, out tankConcentration))
            tankFluid.Concentration = tankConcentration;

        spec.TankFluid = tankFluid;

        // A parsed concentration is written onto the fluid object returned by
        // coldFluidSelector.CheckedFluid.
        Fluids.Fluid platecoilFluid = coldFluidSelector.CheckedFluid;
        double platecoilConcentration;
        if (concentrationAInput.InputLength > 0 && double.TryParse(concentrationAInput.Text, out platecoilConcentration))
            platecoilFluid.Concentration = platecoilConcentration;

        spec.PlatecoilFluid = platecoilFluid;

        // These maintain and heating blocks run after the earlier ones, so their assignments are
        // what spec holds on return; this heating block also fills StartingTemperature from the
        // same control as TankInletTemperature.
        if (altHeatCheck.Checked)
        {
            spec.IsMaintainApplication = true;
            if (flowInput.Text.Length != 0 && flowInput.IsValid && altTemperatureInput.Text.Length != 0 && altTemperatureInput.IsValid)
            {
                if (Measurements.Flow.IsMassFlow(flowInput.SelectedFlow.MeasurementUOM))
                {
                    spec.ThruputMassFlowRate = flowInput.SelectedFlow as Measurements.MassFlow;
                }
                else
                {
                    spec.VolumetricFlowRate = flowInput.SelectedFlow as Measurements.VolumeFlow;
                }
                spec.ThruputTemperature = altTemperatureInput.SelectedTemperature;
            }
        }
        else
        {
            spec.IsMaintainApplication = false;
        }

        if (alternateTempCheckBox.Checked)
        {
            spec.IsHeatingApplication = true;
            spec.HeatUpCoolDownPeriod = timeInput.SelectedTime;
            spec.StartingTemperature = alternateTemperatureInput.SelectedTemperature;
        }
        else
        {
            spec.IsHeatingApplication = false;
        }

        // The Econocoil flag is taken from IsRefreshPending.
        spec.IsEconocoil = IsRefreshPending;

        // A material code or thickness is added only when one is selected and DefaultChecks does
        // not report it as the default entry, so the lists may stay empty.
        GuiMetalMatlCode matlCode = platecoilSource.SelectedEntry as GuiMetalMatlCode;
        if (matlCode != null && !DefaultChecks.IsDefaultCode<GuiMetalMatlCode>(matlCode))
        {
            spec.PlateMatlCode.Add((MetalMatlCode)matlCode);
        }

        PlateThickness thickness = materialBinder.SelectedEntry as PlateThickness;
        if (thickness != null && !DefaultChecks.IsDefaultCode<PlateThickness>(thickness))
        {
            spec.PlateThickness.Add(thickness);
        }

        // Length and width are bit sets: the Multiplier of each checked dimension is OR-ed
        // together, e.g. checked items with 2 and 8 give 10. A first value of -1 already has every
        // bit set, so the loop is skipped. At least one item must be checked in each list, since
        // CheckedItems[0] throws on an empty collection.
        int tempPlateLen = (alloyCheckList.CheckedItems[0] as PlatecoilCatalog.PlateDimension).Multiplier;
        if (tempPlateLen != -1)
        {
            for (int i = 1; i < alloyCheckList.CheckedItems.Count; i++)
            {
                tempPlateLen |= (alloyCheckList.CheckedItems[i] as PlatecoilCatalog.PlateDimension).Multiplier;
            }
        }

        int tempPlateWidth = (firstCheckList.CheckedItems[0] as PlatecoilCatalog.PlateDimension).Multiplier;
        if (tempPlateWidth != -1)
        {
            for (int i = 1; i < firstCheckList.CheckedItems.Count; i++)
            {
                tempPlateWidth |= (firstCheckList.CheckedItems[i] as PlatecoilCatalog.PlateDimension).Multiplier;
            }
        }

        spec.PlatecoilLength = tempPlateLen;
        spec.PlatecoilWidth = tempPlateWidth;

        //set designs
        spec.CertificationDescription = certificationComboBox.SelectedItem.ToString();
        spec.DesignTemperature = defaultTemp.SelectedTemperature;
        spec.DesignPressure = pressureInput.SelectedPressure;
        // The style number is the Parent of the selected LabelledItem cast to int.
        spec.Style = (int)(geometrySlot.SelectedEntry as LabelledItem).Parent;

        // Serpentine is decided by comparing the trimmed display text of the selected style with a
        // string-table entry, so it depends on the text of the current language matching exactly.
        string styleText = geometrySlot.SelectedEntry.ToString().Trim();
        if (styleText == StringTable.GetText2(55590))
        {
            spec.IsSerpentine = true;
        }
        else
        {
            spec.IsSerpentine = false;
        }

        // Single-embossed follows the imperialRadio button.
        spec.IsSingleEmbossed = imperialRadio.Checked;

        return spec;
    }

    /// <summary>
    /// Builds the remoting request. Each measurement is sent twice: as a number converted to the
    /// database unit, and as the enum of the unit the user picked, so the receiver can compute in
    /// one unit and still display in the user's unit.
    /// </summary>
    private HxRemoting.Input.PlatecoilInput BuildPlatecoilInput()
    {
        HxRemoting.Input.PlatecoilInput platecoilInput = new HxRemoting.Input.PlatecoilInput();

        // Both sides are created up front because the concentration and fluid code further down
        // write into them.
        platecoilInput.platecoilSide = new HxRemoting.Input.PlatecoilInputSide();
        platecoilInput.tankSide = new HxRemoting.Input.PlatecoilInputSide();

        platecoilInput.isImmersion = immersionRadio.Checked;

        //Tank Side
        platecoilInput.isTankCovered = !disableOptionCheckBox.Checked;

        platecoilInput.tankTypeEnum = (int)(contextHolder.SelectedEntry as ConversionSource).ShapeType;
        // dim1 is the cylinder length, dim2 the diameter and dim3 the cone height; this order
        // differs from the order used in BuildThermalInput.
        platecoilInput.dim1 = cylinderLengthInput.Convert(Measurements.Length.GetDatabaseUOM());
        platecoilInput.dim1UnitEnum = (int)cylinderLengthInput.SelectedLengthType;
        platecoilInput.dim2 = diameterInput.Convert(Measurements.Length.GetDatabaseUOM());
        platecoilInput.dim2UnitEnum = (int)diameterInput.SelectedLengthType;
        platecoilInput.dim3 = coneHeightInput.Convert(Measurements.Length.GetDatabaseUOM());
        platecoilInput.dim3UnitEnum = (int)coneHeightInput.SelectedLengthType;

        // Optional values follow the same rules as in BuildThermalInput: blank inputs leave the
        // value and unit fields at their defaults.
        if (!IsMeasurementEmpty(capHeightInput))
        {
            platecoilInput.fluidHeight = capHeightInput.Convert(Measurements.Length.GetDatabaseUOM());
            platecoilInput.fluidHeightUnitEnum = (int)capHeightInput.SelectedLengthType;
        }

        if (!IsMeasurementEmpty(volumeInput))
        {
            platecoilInput.fluidVolume = volumeInput.Convert(Measurements.Volume.GetDatabaseUOM());
            platecoilInput.fluidVolumeUnitEnum = (int)volumeInput.SelectedVolumeType;
        }

        platecoilInput.isInsulated = exportCheckBox.Checked;

        platecoilInput.ambientTemperature = temperatureInput.Convert(Measurements.Temperature.GetDatabaseUOM());
        platecoilInput.ambientTemperatureUnitEnum = (int)temperatureInput.SelectedTemperatureType;

        if (velocityInput.Text.Length != 0)
        {
            platecoilInput.airVelocity = velocityInput.Convert(Measurements.Velocity.GetDatabaseUOM());
            platecoilInput.airVelocityUnitEnum = (int)velocityInput.SelectedVelocityType;
        }

        platecoilInput.tankEndingTemperature = coldTemperatureInput.Convert(Measurements.Temperature.GetDatabaseUOM());
        platecoilInput.tankEndingTemperatureUnitEnum = (int)coldTemperatureInput.SelectedTemperatureType;

        //Plate Coil Side
        platecoilInput.foulingFactor = resistanceInput.Convert(Measurements.HxResistance.GetDatabaseUOM());
        platecoilInput.foulingFactorUnitEnum = (int)resistanceInput.SelectedHxResistanceType;

        if (altHeatCheck.Checked)
        {
            platecoilInput.isMaintain = true;
            if (flowInput.Text.Length != 0 && flowInput.IsValid && altTemperatureInput.Text.Length != 0 && altTemperatureInput.IsValid)
            {
                // The target unit is the database mass-flow or volume-flow unit, picked from the
                // selected flow unit; the object cast gives both branches of the conditional one
                // type. The same thruputMassFlowRate field carries either kind, and its unit enum
                // tells which.
                platecoilInput.thruputMassFlowRate = flowInput.Convert(Measurements.Flow.IsMassFlow(flowInput.SelectedFlow.MeasurementUOM) ? (object)Measurements.MassFlow.GetDatabaseUOM() : Measurements.VolumeFlow.GetDatabaseUOM());
                platecoilInput.thruputMassFlowRateUnitEnum = (int)flowInput.SelectedFlow.MeasurementUOM;
                platecoilInput.thruputTemperature = altTemperatureInput.Convert(Measurements.Temperature.GetDatabaseUOM());
                platecoilInput.thruputTemperatureUnitEnum = (int)altTemperatureInput.SelectedTemperatureType;
            }
        }
        else
        {
            platecoilInput.isMaintain = false;
        }

        // Heat-up or cool-down data is sent only when that option is checked; the alternate
        // temperature goes out as the starting temperature.
        if (alternateTempCheckBox.Checked)
        {
            platecoilInput.isHeatCoolApplication = true;
            platecoilInput.heatUpCoolDownPeriod = timeInput.Convert(Measurements.Time.GetDatabaseUOM());
            platecoilInput.heatUpCoolDownPeriodUnitEnum = (int)timeInput.SelectedTimeType;
            platecoilInput.startingTemperature = alternateTemperatureInput.Convert(Measurements.Temperature.GetDatabaseUOM());
            platecoilInput.startingTemperatureUnitEnum = (int)alternateTemperatureInput.SelectedTemperatureType;
        }
        else
        {
            platecoilInput.isHeatCoolApplication = false;
        }

        platecoilInput.platecoilInletTemperature = hotTemperatureInput.Convert(Measurements.Temperature.GetDatabaseUOM());
        platecoilInput.platecoilInletTemperatureUnitEnum = (int)hotTemperatureInput.SelectedTemperatureType;
        platecoilInput.platecoilOutletTemperature = inletTemperatureInput.Convert(Measurements.Temperature.GetDatabaseUOM());
        platecoilInput.platecoilOutletTemperatureUnitEnum = (int)inletTemperatureInput.SelectedTemperatureType;

        if (secondHeatUnitInput.Text.Length != 0)
        {
            platecoilInput.loadOverride = secondHeatUnitInput.Convert(Measurements.HeatUnit.GetDatabaseUOM());
            platecoilInput.loadOverrideUnitEnum = (int)secondHeatUnitInput.SelectedHeatUnitType;
        }

        // Additional load is optional and sent only when its text box has text.
        if (heatUnitInput.Text.Length != 0)
        {
            platecoilInput.additionaload = heatUnitInput.Convert(Measurements.HeatUnit.GetDatabaseUOM());
            platecoilInput.additionaloadUnitEnum = (int)heatUnitInput.SelectedHeatUnitType;
        }

        if (agitatedCheckBox.Checked)
        {
            platecoilInput.isAgitated = true;
            platecoilInput.impellerDiameter = fourthLengthInput.Convert(Measurements.Length.GetDatabaseUOM());
            platecoilInput.impellerDiameterUnitEnum = (int)fourthLengthInput.SelectedLengthType;
            // As in BuildThermalInput, a non-integer rotation-speed text throws here.
            platecoilInput.impellerRotationSpeed = System.Convert.ToInt32(countInput.Text);
        }
        else
        {
            platecoilInput.isAgitated = false;
        }

        // One concentration variable serves both sides; each side's value is set only when its
        // text is non-empty and parses, and FillFluidSide does not write concentration.
        double concentration;

        Fluids.Fluid savedFluidTank = tankFluidSelector.CheckedFluid;
        if (concentrationBInput.Text.Length != 0 && double.TryParse(concentrationBInput.Text, out concentration))
            platecoilInput.tankSide.concentration = concentration;

        FillFluidSide(platecoilInput.tankSide, savedFluidTank);

        Fluids.Fluid savedFluidBundle = coldFluidSelector.CheckedFluid;
        if (concentrationAInput.Text.Length != 0 && double.TryParse(concentrationAInput.Text, out concentration))
            platecoilInput.platecoilSide.concentration = concentration;

        FillFluidSide(platecoilInput.platecoilSide, savedFluidBundle);

        // These casts are not null-checked: if either selected entry is missing or of another
        // type, the as-cast yields null and reading the member throws, so a material and a
        // thickness must be selected before building.
        platecoilInput.platecoilMatlCode = (platecoilSource.SelectedEntry as GuiMetalMatlCode).code;
        platecoilInput.platecoilThicknessId = (materialBinder.SelectedEntry as PlateThickness).plateThicknessId;

        // Same OR-combined length and width bit sets as in BuildThermalInput, with the same
        // requirement that each list has a checked item.
        int tempPlateLen = (alloyCheckList.CheckedItems[0] as PlatecoilCatalog.PlateDimension).Multiplier;
        if (tempPlateLen != -1)
        {
            for (int i = 1; i < alloyCheckList.CheckedItems.Count; i++)
            {
                tempPlateLen |= (alloyCheckList.CheckedItems[i] as PlatecoilCatalog.PlateDimension).Multiplier;
            }
        }

        int tempPlateWidth = (firstCheckList.CheckedItems[0] as PlatecoilCatalog.PlateDimension).Multiplier;
        if (tempPlateWidth != -1)
        {
            for (int i = 1; i < firstCheckList.CheckedItems.Count; i++)
            {
                tempPlateWidth |= (firstCheckList.CheckedItems[i] as PlatecoilCatalog.PlateDimension).Multiplier;
            }
        }

        platecoilInput.platecoilLength = tempPlateLen;
        platecoilInput.platecoilWidth = tempPlateWidth;

        //set designs

        platecoilInput.certificationEnumValue = (certificationComboBox.SelectedItem as EngineeringStandard).enumValue;

        platecoilInput.designTemperature = defaultTemp.Convert(Measurements.Temperature.GetDatabaseUOM());
        platecoilInput.designTemperatureUnitEnum = (int)defaultTemp.SelectedTemperatureType;

        // Pressure is converted to the gauge database unit.
        platecoilInput.designPressure = pressureInput.Convert(Measurements.Pressure.DatabaseUOMGauge);
        platecoilInput.designPressureUnitEnum = (int)pressureInput.SelectedPressureType;

        platecoilInput.styleEnumValue = (int)(geometrySlot.SelectedEntry as LabelledItem).Parent;

        // Customer fields are copied from the presenter's model, which must be non-null here;
        // Reference and PheReferenceNumber are trimmed, so those two must also be non-null.
        CustomerDetails customer = customerPresenter.Model;
        platecoilInput.companyName = customer.CompanyName;
        platecoilInput.firstName = customer.FirstName;
        platecoilInput.middleName = customer.MiddleName;
        platecoilInput.lastName = customer.LastName;
        platecoilInput.city = customer.City;
        platecoilInput.state = customer.State;
        platecoilInput.zip = customer.Zip;
        platecoilInput.country = customer.Country;
        platecoilInput.phone = customer.Phone;
        platecoilInput.fax = customer.Fax;
        platecoilInput.email = customer.Email;
        platecoilInput.customerReferenceNumber = customer.Reference.Trim();
        platecoilInput.ralriroPHEReferenceNumber = customer.PheReferenceNumber.Trim();
        platecoilInput.isMapicsReferenceNumber = 0;

        // Missing or null address lines are sent as empty strings; only the first two lines are
        // used.
        if (customer.AddressLines.Count > 0 && customer.AddressLines[0] != null)
        {
            platecoilInput.addressLine1 = customer.AddressLines[0];
        }
        else
        {
            platecoilInput.addressLine1 = string.Empty;
        }

        if (customer.AddressLines.Count > 1 && customer.AddressLines[1] != null)
        {
            platecoilInput.addressLine2 = customer.AddressLines[1];
        }
        else
        {
            platecoilInput.addressLine2 = string.Empty;
        }

        platecoilInput.inputId = 0;
        // The request is stamped with the current user name and the application version from
        // AboutDialog.
        platecoilInput.userName = CredentialStore.SharedInstance.UserName;
        platecoilInput.version = AboutDialog.Version;

        return platecoilInput;
    }

    /// <summary>
    /// Writes the identifier that matches the fluid's package: Ralriro uses ralriroFluidNumber,
    /// VmgThermo adds a serializable multi-component form along with its id, and Seldalix sets
    /// fluidId plus the IsSeldalixFluid flag. A fluid from any other package leaves the side
    /// without a fluid identifier.
    /// </summary>
    private static void FillFluidSide(HxRemoting.Input.PlatecoilInputSide savedSizingInputSide, Fluids.Fluid volumeFluid)
    {
        switch (volumeFluid.Package)
        {
            case Tier.Ralriro:
                savedSizingInputSide.ralriroFluidNumber = volumeFluid.FluidNumber;

                return;
            case Tier.VmgThermo:
                // A VmgThermo fluid must implement IMultiCompFluid; otherwise the as-cast yields
                // null and the call throws.
                savedSizingInputSide.multiComponentFluid = (volumeFluid as Fluids.IMultiCompFluid).GetSerializableFluid();
                savedSizingInputSide.vmgThermoFluidId = volumeFluid.FluidNumber;

                return;
            case Tier.Seldalix:
                savedSizingInputSide.fluidId = volumeFluid.FluidNumber;
                savedSizingInputSide.IsSeldalixFluid = 1;
                return;
        }
    }

    /// <summary>
    /// Registers the form's measurement, fluid, style and concentration controls with the group in
    /// batches, then the material selector on its own.
    /// </summary>
    public void Accept(ControlGroup group)
    {
        group.Include(new ApplyEventArgs[] { cylinderLengthInput, diameterInput, coneHeightInput, temperatureInput });
        group.Include(new ApplyEventArgs[] { tankFluidSelector, coldFluidSelector, coldTemperatureInput });
        group.Include(new ApplyEventArgs[] { hotTemperatureInput, inletTemperatureInput, flowInput });
        group.Include(new ApplyEventArgs[] { altTemperatureInput, timeInput, alternateTemperatureInput });
        group.Include(new ApplyEventArgs[] { fourthLengthInput, countInput, geometrySlot });
        group.Include(new ApplyEventArgs[] { concentrationBInput, concentrationAInput, volumeInput });
        group.Include(new ApplyEventArgs[] { pressureInput, defaultTemp });
        group.Include(platecoilSource);
    }

    /// <summary>
    /// Resets the whole group rather than only the groups added by Accept.
    /// </summary>
    public void Complete(ControlGroup group)
    {
        group.Reset();
    }

    /// <summary>
    /// A calculation is requested only while the grid has a selected row; clearing the selection
    /// does nothing.
    /// </summary>
    private void OnRowSelectionChanged(object sender, EventArgs e)
    {
        if (resultsGrid.SelectedRows.Count != 0)
        {
            SubmitRequest();
        }
    }

    /// <summary>
    /// Sends the current input and a result to stateChanged subscribers. The handler is copied to a
    /// local so the null check and the call use the same delegate. With no subscribers it returns
    /// before any check or message box.
    /// </summary>
    public void SubmitRequest()
    {
        CalculationResult result;
        EventHandler<PairEventArgs<CalculationInput, CalculationResult>> handler = stateChanged;
        if (handler == null)
            return;

        // Nothing is selected in the results list, so the user sees a message and no event is
        // raised.
        if (resultsList.SelectedIndices.Count <= 0)
        {
            MessageBox.Show(StringTable.GetText2(55610), StringTable.GetText2(17376));
            return;
        }

        // With limitCheck checked, a new lastInput is built and a result is assembled from the
        // CoilSpecification stored in the selected item's Tag.
        if (limitCheck.Checked)
        {
            lastInput = new CalculationInput();
            lastInput.PlatecoilMatlCode = (platecoilSource.SelectedEntry as GuiMetalMatlCode).MetalMatlCode;
            lastInput.IsCustom = customRadio.Checked;
            lastInput.Style = geometrySlot.SelectedEntry as LabelledItem;
            lastInput.IsPlatecoilRequest = true;
            lastInput.IsEconocoil = IsRefreshPending;
            lastInput.ProductionLocation = ProductionLocation;

            CoilSpecification spec = resultsList.SelectedItems[0].Tag as CoilSpecification;
            result = new CalculationResult();

            // Thickness values from the specification are wrapped in the current default length
            // unit.
            Measurements.Length maxThickness = new Measurements.Length(CurrentUnitSystem.DefaultLength, spec.MaxThickness);
            result.MaxThickness = maxThickness;
            Measurements.Length minThickness = new Measurements.Length(CurrentUnitSystem.DefaultLength, spec.MinThickness);
            result.MinThickness = minThickness;
            result.LayerCount = spec.LayerCount;
            // Total area is the nominal thickness value, taken as an area in the default area
            // unit, multiplied by the layer count, e.g. 2.5 with 3 layers gives 7.5.
            Measurements.Area totalArea = new Measurements.Area(CurrentUnitSystem.DefaultArea, spec.NominalThickness) * (double)result.LayerCount;
            result.TotalArea = totalArea;
            result.Material = spec.Material;

            Measurements.Length gaugeThickness;
            // Four specific labels map to fixed millimeter gauge thicknesses; any other label gets
            // a default Length.
            if (spec.Label == StringTable.GetText2(47352))
            {
                gaugeThickness = new Measurements.Length(Measurements.LengthType.MilliMeter, 3.4163);
            }
            else if (spec.Label == StringTable.GetText2(47358))
            {
                gaugeThickness = new Measurements.Length(Measurements.LengthType.MilliMeter, 2.6568);
            }
            else if (spec.Label == StringTable.GetText2(47364))
            {
                gaugeThickness = new Measurements.Length(Measurements.LengthType.MilliMeter, 1.8974);
            }
            else if (spec.Label == StringTable.GetText2(47370))
            {
                gaugeThickness = new Measurements.Length(Measurements.LengthType.MilliMeter, 1.5189);
            }
            else
            {
                gaugeThickness = new Measurements.Length();
            }
            result.GaugeThickness = gaugeThickness;

            result.Style = geometrySlot.SelectedEntry as LabelledItem;
            result.PlateMatlCode = (platecoilSource.SelectedEntry as GuiMetalMatlCode).MetalMatlCode;
        }
        else
        {
            // Otherwise the selected item's Tag must be an InputRecord, whose stored Result is
            // reused, and lastInput keeps the value from an earlier limit-check run, so it must
            // already have been set before this path runs.
            result = (resultsList.SelectedItems[0].Tag as InputRecord).Result;
        }

        // A missing customer is replaced by an empty CustomerDetails, so subscribers never receive
        // a null Customer.
        if (customerPresenter.Model == null)
        {
            lastInput.Customer = new CustomerDetails();
        }
        else
        {
            lastInput.Customer = customerPresenter.Model;
        }

        PairEventArgs<CalculationInput, CalculationResult> args = new PairEventArgs<CalculationInput, CalculationResult>(lastInput, result);
        handler(this, args);
    }
}
