/*
 * Fills the conversion form's controls from a stored input, coming in one of two shapes.
 * PopulateFromInput takes an ExchangerSpecification whose values are already measurement objects.
 * PopulateFromPlatecoil takes a PlatecoilInput that holds raw numbers in base units, each with a
 * unit code, and converts every number into its stored unit before wrapping it. Both walk the
 * sections in the same order: tank shape, filling, ambient conditions, thermal cycling, steady
 * state, agitator, fluids, plate material and dimensions, design conditions, style, customer, and
 * the identity of the saved input. Each sets isDirtyTrackingEnabled at the start and clears it
 * just before the final measurement refresh. SetSelectorItems is a small helper that
 * PopulateFromInput uses for its selectors.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using HxRemoting.Input;

public partial class ConversionForm : CustomForms.PersistStateForm, IConversionView
{
    /// <summary>
    /// Loads a specification whose fields are measurement objects, so they are assigned to the
    /// controls without conversion. inputInfo may be null. For example, null gives an empty user
    /// name, id 0 and UpdateDirtyMarker(true). InputId 5 with RunNumber 12 gives ItemNumber 12,
    /// currentInputId 5 and UpdateDirtyMarker(false).
    /// </summary>
    internal void PopulateFromInput(ExchangerSpecification specification, InputInfo inputInfo)
    {
        isDirtyTrackingEnabled = true;

        #region Setting Tank Configuration

        // ClearInputs runs before any control is assigned. The null checks further down skip a
        // control when its value is absent, so that control keeps whatever state this clearing
        // left.
        ClearInputs();
        // The two radios take opposite values of the same flag.
        immersionRadio.Checked = specification.IsImmersionApplication;
        imperialRadio.Checked = !specification.IsImmersionApplication;
        disableOptionCheckBox.Checked = !specification.IsTankCovered;
        // TankType is one-based and the selector index is zero-based, so TankType 1 selects index
        // 0.
        contextHolder.SelectedItemIndex = specification.TankType - 1;
        contextHolder.SelectedItemIndex = specification.TankType - 1;
        cylinderLengthInput.SelectedItem = specification.TankLength;
        diameterInput.SelectedItem = specification.TankWidthOrDiameter;
        // The cone height is set to null first, so a missing TankHeight leaves the control empty.
        coneHeightInput.SelectedItem = null;
        if (specification.TankHeight != null)
            coneHeightInput.SelectedItem = specification.TankHeight;

        #endregion Setting Tank Configuration

        #region Filling

        if (specification.LiquidHeight != null)
        {
            // Resets the control's colour and font to the system defaults before the stored liquid
            // height is shown.
            capHeightInput.ForeColor = System.Windows.Forms.Control.DefaultForeColor;
            capHeightInput.Font = System.Windows.Forms.Control.DefaultFont;
            capHeightInput.SelectedItem = specification.LiquidHeight;
        }

        if (specification.FluidVolume != null)
        {
            volumeInput.ForeColor = System.Windows.Forms.Control.DefaultForeColor;
            volumeInput.Font = System.Windows.Forms.Control.DefaultFont;
            // The volume control first gets zero in its current volume unit and then gets the
            // stored volume, so its selected item changes twice in that order.
            volumeInput.SelectedItem = new Measurements.Volume(volumeInput.SelectedVolumeType, 0d);
            volumeInput.SelectedItem = specification.FluidVolume;
        }

        exportCheckBox.Checked = specification.HasInsulation;

        #endregion Filling

        #region Ambiant

        temperatureInput.SelectedItem = specification.AmbientTemperature;
        if (specification.AirVelocity != null)
            velocityInput.SelectedItem = specification.AirVelocity;

        coldTemperatureInput.SelectedItem = specification.TankOutletTemperature;

        // Starts from the current unit system's default fouling resistance. The control is
        // assigned only when the specification carries its own value.
        Measurements.HxResistance fouling = new Measurements.HxResistance(CurrentUnitSystem.DefaultFoulingResistance);
        if (specification.HxResistance != null)
        {
            fouling = specification.HxResistance;
            resistanceInput.SelectedItem = fouling;
        }

        #endregion Ambiant

        #region Thermal Cycling

        alternateTempCheckBox.Checked = specification.IsHeatingApplication;
        // The heat-up/cool-down period and the starting temperature are read only for heating
        // applications.
        if (specification.IsHeatingApplication)
        {
            timeInput.SelectedItem = specification.HeatUpCoolDownPeriod;
            alternateTemperatureInput.SelectedItem = specification.StartingTemperature;
        }

        #endregion Thermal Cycling

        #region Steady State Operation

        altHeatCheck.Checked = specification.IsMaintainApplication;
        // A mass flow rate is used when present. Otherwise the volumetric rate is assigned, even
        // if it is null.
        if (specification.ThruputMassFlowRate != null)
            flowInput.SelectedItem = specification.ThruputMassFlowRate;
        else
            flowInput.SelectedItem = specification.VolumetricFlowRate;

        altTemperatureInput.SelectedItem = specification.ThruputTemperature;
        hotTemperatureInput.SelectedItem = specification.PlatecoilInletTemperature;
        inletTemperatureInput.SelectedItem = specification.PlatecoilOutletTemperature;

        if (specification.LoadOverride != null)
            secondHeatUnitInput.SelectedItem = specification.LoadOverride;

        if (specification.AdditionalLoad != null)
            heatUnitInput.SelectedItem = specification.AdditionalLoad;

        #endregion Steady State Operation

        #region Agitator

        // Agitator fields are touched only when the tank is agitated. The checkbox is set to true
        // here and is never set to false in this method.
        if (specification.IsAgitated)
        {
            agitatedCheckBox.Checked = true;
            fourthLengthInput.SelectedItem = specification.ImpellerDiameter;
            // The rotation speed reaches the control as text through ToString.
            countInput.Text = specification.ImpellerRotationSpeed.ToString();

            // raiseEvent is invoked only when a diameter was actually assigned.
            if (specification.ImpellerDiameter != null)
                fourthLengthInput.raiseEvent();
        }

        #endregion Agitator

        // The delegate is created once on first use and stored in fluidApplier, so later loads
        // reuse the same instance.
        if (fluidApplier == null)
            fluidApplier = new Action<Fluids.Fluid, FluidSelector>(RouteFluid);
        Action<Fluids.Fluid, FluidSelector> applyFluid = fluidApplier;

        Fluids.Fluid tankFluid = specification.TankFluid;
        applyFluid(tankFluid, tankFluidSelector);
        Fluids.Fluid platecoilFluid = specification.PlatecoilFluid;
        applyFluid(platecoilFluid, coldFluidSelector);
        // Concentration is read from both fluids without a null check, so the specification must
        // supply a tank fluid and a platecoil fluid.
        concentrationBInput.Text = tankFluid.Concentration.ToString();
        concentrationAInput.Text = platecoilFluid.Concentration.ToString();

        // IsEconocoil decides which of the two radios is checked. Both are set explicitly, so
        // neither keeps its earlier state.
        if (specification.IsEconocoil)
        {
            rateRadioA.Checked = true;
            metricRadioButton.Checked = false;
        }
        else
        {
            rateRadioA.Checked = false;
            metricRadioButton.Checked = true;
        }

        // With no production location stored, the combo falls back to the entry whose value is 1.
        if (specification.ProductionLocation == null)
            locationCombo.SelectedValue = 1;
        else
            locationCombo.SelectedItem = specification.ProductionLocation;

        certificationComboBox.Text = specification.CertificationDescription;

        // Each list picks its first element, or index 0 when the list is empty (see
        // SetSelectorItems).
        SetSelectorItems(platecoilSource, specification.PlateMatlCode);
        SetSelectorItems(materialBinder, specification.PlateThickness);

        // -1 means no lengths were stored. Otherwise the value is a bit mask matched against each
        // item's Multiplier, starting at index 1 so item 0 is never checked. For example, 6 with
        // multipliers 1, 2 and 4: 6&1=0 fails, while 6&2=2 and 6&4=4 match. Items are only ever
        // checked, never unchecked.
        if (specification.PlatecoilLength != -1)
        {
            for (int index = 1; index < alloyCheckList.Items.Count; index++)
            {
                int flag = (alloyCheckList.Items[index] as PlatecoilCatalog.PlateDimension).Multiplier;
                if (flag == (specification.PlatecoilLength & flag))
                    alloyCheckList.SetItemChecked(index, true);
            }
        }

        // Widths use the same bit-mask matching against the second checklist.
        if (specification.PlatecoilWidth != -1)
        {
            for (int index = 1; index < firstCheckList.Items.Count; index++)
            {
                int flag = (firstCheckList.Items[index] as PlatecoilCatalog.PlateDimension).Multiplier;
                if (flag == (specification.PlatecoilWidth & flag))
                    firstCheckList.SetItemChecked(index, true);
            }
        }

        // After the design temperature is assigned, raiseEvent is called on the control.
        if (specification.DesignTemperature != null)
        {
            defaultTemp.SelectedItem = specification.DesignTemperature;
            defaultTemp.raiseEvent();
        }

        if (specification.DesignPressure != null)
        {
            pressureInput.SelectedItem = specification.DesignPressure;
            pressureInput.raiseEvent();
        }

        // Style is one-based like TankType, so Style 1 selects index 0.
        geometrySlot.SelectedItemIndex = specification.Style - 1;

        // The presenter is reset before either branch assigns a new model. With a customer, a
        // CustomerDetails is built from it, its reference is loaded with false, and HasData
        // becomes true. Without one, an empty model with HasData false is loaded and the help link
        // gets its text from the string table.
        customerPresenter.ResetForm();
        if (specification.Customer != null)
        {
            customerPresenter.Model = new CustomerDetails(specification.Customer);
            customerPresenter.Model.LoadReference(specification.Customer.ReferenceNumber, false);
            customerPresenter.Model.HasData = true;
            customerPresenter.LoadFieldsFromModel();
        }
        else
        {
            customerPresenter.Model = new CustomerDetails();
            customerPresenter.Model.HasData = false;
            customerPresenter.LoadFieldsFromModel();
            helpLink.Text = StringTable.GetText2(21637);
        }

        // Only a positive InputId records the user name, run number and input id. In the other
        // branch ItemNumber is not assigned.
        if (inputInfo != null && inputInfo.InputId > 0)
        {
            lastUserName = inputInfo.UserName;
            ItemNumber = inputInfo.RunNumber;
            currentInputId = inputInfo.InputId;
        }
        else
        {
            lastUserName = string.Empty;
            currentInputId = 0;
        }

        // The flag is cleared before the dirty marker, the validation and the refresh below.
        isDirtyTrackingEnabled = false;

        // A positive RunNumber passes false to UpdateDirtyMarker. A missing inputInfo or a run
        // number of 0 passes true.
        if (inputInfo != null && inputInfo.RunNumber > 0)
            UpdateDirtyMarker(false);
        else
            UpdateDirtyMarker(true);

        // The temperature validation is invoked directly with a null sender and a new
        // CancelEventArgs. Its Cancel result is not read.
        ValidateTemperatureRanges(null, new CancelEventArgs());
        RefreshMeasurements(false, false);
    }

    /// <summary>
    /// Loads a PlatecoilInput whose numbers are stored in base units (metres, kelvin, seconds,
    /// watts and so on), each paired with a unit code. Every value goes through Convert from the
    /// base unit to the stored unit and is wrapped in a measurement of that unit. Unlike
    /// PopulateFromInput, it does not call ClearInputs, UpdateDirtyMarker or
    /// ValidateTemperatureRanges.
    /// </summary>
    internal void PopulateFromPlatecoil(PlatecoilInput input)
    {
        isDirtyTrackingEnabled = true;

        #region Setting Tank Configuration

        immersionRadio.Checked = input.isImmersion;
        imperialRadio.Checked = !input.isImmersion;
        disableOptionCheckBox.Checked = !input.isTankCovered;
        // tankTypeEnum is read through Value, so it must be present. It is one-based like
        // TankType.
        contextHolder.SelectedItemIndex = input.tankTypeEnum.Value - 1;
        // By default dim1 fills the cone height and dim2 fills the diameter.
        coneHeightInput.SelectedItem = new Measurements.Length((Measurements.LengthType)input.dim1UnitEnum, Measurements.Measurement<Measurements.LengthType, Measurements.Length>.Convert(Measurements.LengthType.Meter, (Measurements.LengthType)input.dim1UnitEnum, (double)input.dim1));
        diameterInput.SelectedItem = new Measurements.Length((Measurements.LengthType)input.dim2UnitEnum, Measurements.Measurement<Measurements.LengthType, Measurements.Length>.Convert(Measurements.LengthType.Meter, (Measurements.LengthType)input.dim2UnitEnum, (double)input.dim2));

        // dim3 is used only when present and non-zero. For the tank type at index 0 the roles of
        // dim1 and dim3 swap, so dim1 becomes the cylinder length and dim3 the cone height.
        if (input.dim3 != null && (double)input.dim3 != 0)
        {
            cylinderLengthInput.SelectedItem = new Measurements.Length((Measurements.LengthType)input.dim3UnitEnum, Measurements.Measurement<Measurements.LengthType, Measurements.Length>.Convert(Measurements.LengthType.Meter, (Measurements.LengthType)input.dim3UnitEnum, (double)input.dim3));

            if (contextHolder.SelectedItemIndex == 0)
            {
                cylinderLengthInput.SelectedItem = new Measurements.Length((Measurements.LengthType)input.dim1UnitEnum, Measurements.Measurement<Measurements.LengthType, Measurements.Length>.Convert(Measurements.LengthType.Meter, (Measurements.LengthType)input.dim1UnitEnum, (double)input.dim1));
                coneHeightInput.SelectedItem = new Measurements.Length((Measurements.LengthType)input.dim3UnitEnum, Measurements.Measurement<Measurements.LengthType, Measurements.Length>.Convert(Measurements.LengthType.Meter, (Measurements.LengthType)input.dim3UnitEnum, (double)input.dim3));
            }
        }

        #endregion Setting Tank Configuration

        #region Filling

        if (input.fluidHeight != null)
        {
            // Focus is called on the liquid-height control before its value is assigned.
            capHeightInput.Focus();
            capHeightInput.SelectedItem = new Measurements.Length((Measurements.LengthType)input.fluidHeightUnitEnum, Measurements.Measurement<Measurements.LengthType, Measurements.Length>.Convert(Measurements.LengthType.Meter, (Measurements.LengthType)input.fluidHeightUnitEnum, (double)input.fluidHeight));
        }

        if (input.fluidVolume != null)
        {
            volumeInput.ForeColor = System.Windows.Forms.Control.DefaultForeColor;
            volumeInput.Font = System.Windows.Forms.Control.DefaultFont;

            // Value is set to the number already converted into the stored unit, and then the unit
            // is selected. This assigns the volume as number and unit rather than through
            // SelectedItem.
            volumeInput.Value = Measurements.Measurement<Measurements.VolumeType, Measurements.Volume>.Convert(Measurements.VolumeType.CubicMeters, (Measurements.VolumeType)input.fluidVolumeUnitEnum, (double)input.fluidVolume);
            volumeInput.SelectedVolumeType = (Measurements.VolumeType)input.fluidVolumeUnitEnum;
        }

        exportCheckBox.Checked = input.isInsulated;

        #endregion Filling

        #region Ambiant

        // Ambient temperature and tank ending temperature are assigned with no presence check, as
        // a converted Value followed by the unit.
        temperatureInput.Value = Measurements.Measurement<Measurements.TemperatureType, Measurements.Temperature>.Convert(Measurements.TemperatureType.Kelvin, (Measurements.TemperatureType)input.ambientTemperatureUnitEnum, (double)input.ambientTemperature);
        temperatureInput.SelectedTemperatureType = (Measurements.TemperatureType)input.ambientTemperatureUnitEnum;

        if (input.airVelocity != null)
        {
            velocityInput.Value = Measurements.Measurement<Measurements.VelocityType, Measurements.Velocity>.Convert(Measurements.VelocityType.MeterPerSec, (Measurements.VelocityType)input.airVelocityUnitEnum, (double)input.airVelocity);
            velocityInput.SelectedVelocityType = (Measurements.VelocityType)input.airVelocityUnitEnum;
        }

        coldTemperatureInput.Value = Measurements.Measurement<Measurements.TemperatureType, Measurements.Temperature>.Convert(Measurements.TemperatureType.Kelvin, (Measurements.TemperatureType)input.tankEndingTemperatureUnitEnum, (double)input.tankEndingTemperature);
        coldTemperatureInput.SelectedTemperatureType = (Measurements.TemperatureType)input.tankEndingTemperatureUnitEnum;

        Measurements.HxResistance fouling = new Measurements.HxResistance(CurrentUnitSystem.DefaultFoulingResistance);
        // Fouling needs both the value and the unit code. The value is copied as stored, without
        // conversion, and labelled with that unit.
        if (input.foulingFactor != null && input.foulingFactorUnitEnum != null)
        {
            fouling.Value = (double)input.foulingFactor;
            fouling.MeasurementUOM = (Measurements.HxResistanceType)input.foulingFactorUnitEnum;
            resistanceInput.SelectedItem = fouling;
        }

        #endregion Ambiant

        #region Thermal Cycling

        alternateTempCheckBox.Checked = input.isHeatCoolApplication;
        // As in PopulateFromInput, period and starting temperature are read only for heat/cool
        // applications.
        if (input.isHeatCoolApplication)
        {
            timeInput.Value = Measurements.Measurement<Measurements.TimeType, Measurements.Time>.Convert(Measurements.TimeType.Second, (Measurements.TimeType)input.heatUpCoolDownPeriodUnitEnum, (double)input.heatUpCoolDownPeriod);
            timeInput.SelectedTimeType = (Measurements.TimeType)input.heatUpCoolDownPeriodUnitEnum;

            alternateTemperatureInput.Value = Measurements.Measurement<Measurements.TemperatureType, Measurements.Temperature>.Convert(Measurements.TemperatureType.Kelvin, (Measurements.TemperatureType)input.startingTemperatureUnitEnum, (double)input.startingTemperature);
            alternateTemperatureInput.SelectedTemperatureType = (Measurements.TemperatureType)input.startingTemperatureUnitEnum;
        }

        #endregion Thermal Cycling

        #region Steady State Operation

        altHeatCheck.Checked = input.isMaintain;
        // The same unit code picks the measurement kind. Codes up to 12 become a mass flow
        // converted from kilograms per second. Higher codes are cast to a volume-flow unit and
        // converted from cubic metres per second. For example, a code of 13 produces a VolumeFlow.
        if (input.thruputMassFlowRate != null)
        {
            if (input.thruputMassFlowRateUnitEnum.Value <= 12)
                flowInput.SelectedItem = new Measurements.MassFlow((Measurements.MassFlowType)input.thruputMassFlowRateUnitEnum, Measurements.Measurement<Measurements.MassFlowType, Measurements.MassFlow>.Convert(Measurements.MassFlowType.KiloGramsPerSec, (Measurements.MassFlowType)input.thruputMassFlowRateUnitEnum, (double)input.thruputMassFlowRate));
            else
                flowInput.SelectedItem = new Measurements.VolumeFlow((Measurements.VolumeFlowType)input.thruputMassFlowRateUnitEnum, Measurements.Measurement<Measurements.VolumeFlowType, Measurements.VolumeFlow>.Convert(Measurements.VolumeFlowType.CubicMetersPerSec, (Measurements.VolumeFlowType)input.thruputMassFlowRateUnitEnum, (double)input.thruputMassFlowRate));

            // The throughput temperature is set only when a throughput flow exists.
            altTemperatureInput.SelectedItem = new Measurements.Temperature((Measurements.TemperatureType)input.thruputTemperatureUnitEnum, Measurements.Measurement<Measurements.TemperatureType, Measurements.Temperature>.Convert(Measurements.TemperatureType.Kelvin, (Measurements.TemperatureType)input.thruputTemperatureUnitEnum, (double)input.thruputTemperature));
        }
        // Platecoil inlet and outlet temperatures are converted with no presence check.
        hotTemperatureInput.SelectedItem = new Measurements.Temperature((Measurements.TemperatureType)input.platecoilInletTemperatureUnitEnum, Measurements.Measurement<Measurements.TemperatureType, Measurements.Temperature>.Convert(Measurements.TemperatureType.Kelvin, (Measurements.TemperatureType)input.platecoilInletTemperatureUnitEnum, (double)input.platecoilInletTemperature));
        inletTemperatureInput.SelectedItem = new Measurements.Temperature((Measurements.TemperatureType)input.platecoilOutletTemperatureUnitEnum, Measurements.Measurement<Measurements.TemperatureType, Measurements.Temperature>.Convert(Measurements.TemperatureType.Kelvin, (Measurements.TemperatureType)input.platecoilOutletTemperatureUnitEnum, (double)input.platecoilOutletTemperature));
        // Load override and additional load are each converted from watts when present.
        if (input.loadOverride != null)
            secondHeatUnitInput.SelectedItem = new Measurements.HeatUnit((Measurements.HeatUnitType)input.loadOverrideUnitEnum, Measurements.Measurement<Measurements.HeatUnitType, Measurements.HeatUnit>.Convert(Measurements.HeatUnitType.Watts, (Measurements.HeatUnitType)input.loadOverrideUnitEnum, (double)input.loadOverride));

        if (input.additionaload != null)
            heatUnitInput.SelectedItem = new Measurements.HeatUnit((Measurements.HeatUnitType)input.additionaloadUnitEnum, Measurements.Measurement<Measurements.HeatUnitType, Measurements.HeatUnit>.Convert(Measurements.HeatUnitType.Watts, (Measurements.HeatUnitType)input.additionaloadUnitEnum, (double)input.additionaload));

        #endregion Steady State Operation

        #region Agitator

        // The agitator block matches PopulateFromInput, except that the impeller diameter is
        // converted and the rotation speed is read through Value.
        if (input.isAgitated)
        {
            agitatedCheckBox.Checked = true;

            fourthLengthInput.SelectedItem = new Measurements.Length((Measurements.LengthType)input.impellerDiameterUnitEnum, Measurements.Measurement<Measurements.LengthType, Measurements.Length>.Convert(Measurements.LengthType.Meter, (Measurements.LengthType)input.impellerDiameterUnitEnum, (double)input.impellerDiameter));
            countInput.Text = input.impellerRotationSpeed.Value.ToString();

            if (input.impellerDiameter != null)
                fourthLengthInput.raiseEvent();
        }

        #endregion Agitator

        // A second cached delegate, fluidApplierB, holds RouteFluidDirect. The two load paths
        // therefore route fluids through different methods.
        if (fluidApplierB == null)
            fluidApplierB = new Action<Fluids.Fluid, FluidSelector>(RouteFluidDirect);
        Action<Fluids.Fluid, FluidSelector> applyFluid = fluidApplierB;

        // FluidFromData is called with false for the tank side and true for the platecoil side. A
        // null result leaves that selector and its concentration box untouched.
        Fluids.Fluid tankFluid = FluidFromData(input.tankSide, false);
        if (tankFluid != null)
        {
            applyFluid(tankFluid, tankFluidSelector);
            concentrationBInput.Text = tankFluid.Concentration.ToString();
        }

        Fluids.Fluid platecoilFluid = FluidFromData(input.platecoilSide, true);
        if (platecoilFluid != null)
        {
            applyFluid(platecoilFluid, coldFluidSelector);
            concentrationAInput.Text = platecoilFluid.Concentration.ToString();
        }

        // Certification is chosen by index from the stored enum value. The plate material and
        // thickness selectors are set directly by value, not through SetSelectorItems.
        certificationComboBox.SelectedIndex = input.certificationEnumValue.Value;
        platecoilSource.SelectedItemValue = input.platecoilMatlCode;
        materialBinder.SelectedItemValue = input.platecoilThicknessId;

        // These length and width loops use the same bit-mask matching as in PopulateFromInput.
        if (input.platecoilLength != -1)
        {
            for (int index = 1; index < alloyCheckList.Items.Count; index++)
            {
                int flag = (alloyCheckList.Items[index] as PlatecoilCatalog.PlateDimension).Multiplier;
                if (flag == (input.platecoilLength & flag))
                    alloyCheckList.SetItemChecked(index, true);
            }
        }

        if (input.platecoilWidth != -1)
        {
            for (int index = 1; index < firstCheckList.Items.Count; index++)
            {
                int flag = (firstCheckList.Items[index] as PlatecoilCatalog.PlateDimension).Multiplier;
                if (flag == (input.platecoilWidth & flag))
                    firstCheckList.SetItemChecked(index, true);
            }
        }

        // Certification is assigned a second time, now through SelectedValue with the same enum
        // value, after the checklists are filled.
        certificationComboBox.SelectedValue = input.certificationEnumValue.Value;

        if (input.designTemperature != null)
        {
            // The design temperature and pressure are converted from kelvin and from gauge
            // pascals. raiseEvent is then called on each.
            defaultTemp.SelectedItem = new Measurements.Temperature((Measurements.TemperatureType)input.designTemperatureUnitEnum, Measurements.Measurement<Measurements.TemperatureType, Measurements.Temperature>.Convert(Measurements.TemperatureType.Kelvin, (Measurements.TemperatureType)input.designTemperatureUnitEnum, (double)input.designTemperature));
            defaultTemp.raiseEvent();
        }

        if (input.designPressure != null)
        {
            pressureInput.SelectedItem = new Measurements.Pressure((Measurements.PressureType)input.designPressureUnitEnum, Measurements.Measurement<Measurements.PressureType, Measurements.Pressure>.Convert(Measurements.PressureType.PascalsGauge, (Measurements.PressureType)input.designPressureUnitEnum, (double)input.designPressure));
            pressureInput.raiseEvent();
        }

        // styleEnumValue must be present. It is one-based like Style.
        geometrySlot.SelectedItemIndex = input.styleEnumValue.Value - 1;

        customerPresenter.ResetForm();
        // A customer counts as present when any of the fourteen contact fields is non-null. A
        // single non-null email is enough.
        bool hasCustomer = input.city != null || input.companyName != null || input.email != null || input.fax != null
            || input.firstName != null || input.lastName != null || input.middleName != null || input.phone != null
            || input.state != null || input.zip != null || input.country != null || input.customerReferenceNumber != null
            || input.addressLine1 != null || input.addressLine2 != null;

        if (hasCustomer)
        {
            // Every missing field becomes an empty string, so the model never holds null text.
            CustomerDetails details = new CustomerDetails();
            details.City = input.city ?? string.Empty;
            details.CompanyName = input.companyName ?? string.Empty;
            details.Reference = input.customerReferenceNumber ?? string.Empty;
            details.LastName = input.lastName ?? string.Empty;
            details.MiddleName = input.middleName ?? string.Empty;
            details.FirstName = input.firstName ?? string.Empty;
            details.Fax = input.fax ?? string.Empty;
            details.Email = input.email ?? string.Empty;
            details.Phone = input.phone ?? string.Empty;
            details.State = input.state ?? string.Empty;
            details.Zip = input.zip ?? string.Empty;
            details.Country = input.country ?? string.Empty;
            details.HasData = true;
            customerPresenter.Model = details;

            // Both address lines are always added after the model is assigned, as empty strings
            // when absent, so the model gets two lines.
            customerPresenter.Model.AddressLines.Add(input.addressLine1 ?? string.Empty);
            customerPresenter.Model.AddressLines.Add(input.addressLine2 ?? string.Empty);

            // When a customer reference number exists, LoadReference is called with
            // ralriroPHEReferenceNumber and false.
            if (input.customerReferenceNumber != null)
                customerPresenter.Model.LoadReference(input.ralriroPHEReferenceNumber, false);

            customerPresenter.Model.HasData = true;
            customerPresenter.LoadFieldsFromModel();
        }
        else
        {
            // This matches the no-customer branch of PopulateFromInput: an empty model, HasData
            // false, and the help link text.
            customerPresenter.Model = new CustomerDetails();
            customerPresenter.Model.HasData = false;
            customerPresenter.LoadFieldsFromModel();
            helpLink.Text = StringTable.GetText2(21637);
        }

        // Here ItemNumber takes the input id itself, not a run number. currentInputId is not
        // assigned by this method.
        if (input.inputId.Value > 0)
        {
            lastUserName = input.userName;
            ItemNumber = input.inputId.Value;
        }
        else
        {
            lastUserName = string.Empty;
            ItemNumber = 0;
        }

        isDirtyTrackingEnabled = false;

        // Refreshes the measurements with the same two false arguments as PopulateFromInput, after
        // the flag is cleared.
        RefreshMeasurements(false, false);
    }

    /// <summary>
    /// Selects the list's first element, or index 0 when the list is empty. Any further elements
    /// are ignored, so [7, 9] selects 7. The list must not be null, since Count is read first.
    /// </summary>
    private void SetSelectorItems<T>(ComboBoxHost selector, List<T> items)
    {
        if (items.Count > 0)
        {
            selector.SelectedEntry = items[0];
            return;
        }

        selector.SelectedItemIndex = 0;
    }
}
