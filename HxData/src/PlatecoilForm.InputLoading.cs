/*
 * Fills the platecoil design form from a saved calculation, either from an ExchangerModel or from
 * a remoting PlatecoilInput. The two loaders follow the same order. They raise isFirstLoad, push
 * each value into its control, pass both fluids through a delegate cached in a field, tick the
 * plate size lists from bitmasks, and set up the customer editor and run identity. Then they lower
 * the flag and recalculate. LoadInput copies measurement objects from the model as they are.
 * LoadPlatecoilInput rebuilds each measurement from a number in a fixed base unit plus a stored
 * unit enum. FillSelector picks a default entry in a combo box from a list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Measurements;
using Fluids;
using HxRemoting.Input;
using CustomForms;
using HxData.Model;

public partial class PlatecoilForm : PersistStateForm, IModelSelectionView
{

    /// <summary>
    /// Copies a saved ExchangerModel into the form. pi supplies the run identity; when it is null
    /// or has no positive id, the identity fields are cleared. The last steps refresh the results,
    /// refresh the plate thicknesses and recalculate, in that order.
    /// </summary>
    internal void LoadInput(ExchangerModel model, InputInfo pi)
    {

        // The flag stays raised while controls are assigned one by one. It is lowered before
        // RefreshResults and RecalculateInputs, so those run once against the fully loaded form.
        isFirstLoad = true;

        // Clears the form first, so that any optional value that is null in the model keeps the
        // cleared state and not data from an earlier load.
        ClearInputs();

        this.immersionRadio.Checked = model.IsImmersion;
        this.indirectRadio.Checked = !model.IsImmersion;

        this.heatEnabledCheck.Checked = !model.IsTankCovered;

        // Tank shape ids start at 1 and combo indexes start at 0. For example, id 1 selects index
        // 0 and id 3 selects index 2.
        this.conversionHolder.SelectedIndex = model.TankShapeId - 1;

        this.dimension3Input.SelectedItem = model.Dimension3;

        this.diameterControl.SelectedItem = model.Dimension2;

        // Dimension1 is cleared explicitly and set only when the model has one, so a null never
        // arrives through the assignment inside the if.
        this.dimension1Input.SelectedItem = null;
        if (model.Dimension1 != null)
        {
            this.dimension1Input.SelectedItem = model.Dimension1;
        }

        if (model.FluidHeight != null)
        {
            // Before the value is assigned, the control's colour and font go back to the system
            // defaults. The same reset is done for the volume input below.
            this.flangeLengthInput.ForeColor = System.Windows.Forms.Control.DefaultForeColor;
            this.flangeLengthInput.Font = System.Windows.Forms.Control.DefaultFont;
            this.flangeLengthInput.SelectedItem = model.FluidHeight;
        }

        if (model.FluidVolume != null)
        {
            this.volumeInput.ForeColor = System.Windows.Forms.Control.DefaultForeColor;
            this.volumeInput.Font = System.Windows.Forms.Control.DefaultFont;
            // The control is first given a zero volume in its current unit and then the model's
            // volume, so it always receives two assignments in this order.
            this.volumeInput.SelectedItem = new Volume(volumeInput.SelectedVolumeType, 0);
            this.volumeInput.SelectedItem = model.FluidVolume;
        }

        this.flowEnabledCheck.Checked = model.IsInsulated;

        this.temperatureInput.SelectedItem = model.AmbientTemperature;

        if (model.AirVelocity != null)
        {
            this.velocityInput.SelectedItem = model.AirVelocity;
        }

        this.bulkTemperatureInput.SelectedItem = model.MinimumTankEndingTemperature;

        // Starts from the unit system's default fouling resistance. The control is assigned only
        // when the model has an operating coefficient, which then replaces this default.
        Measurements.HxResistance measOperatingCoefficientOrFoulingResistance = new Measurements.HxResistance(CurrentUnitSystem.DefaultFoulingResistance);


        if (model.OperatingCoefficient != null)
        {
            measOperatingCoefficientOrFoulingResistance = model.OperatingCoefficient;
            this.foulingResistanceInput.SelectedItem = measOperatingCoefficientOrFoulingResistance;
        }

        this.defaultCheckBox.Checked = model.IsHeatOrCoolApplication;
        // The heat-up or cool-down period and the starting temperature are loaded only for
        // heat/cool applications. Otherwise those controls keep their cleared state.
        if (model.IsHeatOrCoolApplication)
        {
            this.timeInput.SelectedItem = model.HeatOrCoolPeriod;
            this.ambientTemperatureInput2.SelectedItem = model.StartingTemperature;
        }

        this.dualFlowCheck.Checked = model.MaintainInletTemperature;
        // Throughput is stored either as a mass flow or as a volume flow. Mass flow wins when both
        // are present; otherwise the volume flow is shown, even if it is null.
        if (model.ThroughputMassFlowRate != null)
        {
            this.flowInput.SelectedItem = model.ThroughputMassFlowRate;
        }
        else
        {
            this.flowInput.SelectedItem = model.ThroughputVolumeFlowRate;
        }

        this.finalTemp.SelectedItem = model.ThroughputTemperature;

        this.midTemp.SelectedItem = model.PlateCoilInletTemperature;

        this.ambientTemperatureInput.SelectedItem = model.PlateCoilOutletTemperature;

        if (model.LoadOverride != null)
        {
            this.heatInputSecond.SelectedItem = model.LoadOverride;
        }

        if (model.InitialTankedLoad != null)
        {
            this.additionalLoadInput.SelectedItem = model.InitialTankedLoad;
        }

        if (model.IsAgitated)
        {
            this.optionsCheck.Checked = true;
            this.impellerDiameterInput.SelectedItem = model.ImpellerDiameter;
            this.impellerSpeedBox.Text = model.ImpellerRPMs.ToString();
            if (model.ImpellerDiameter != null)
            {
                this.impellerDiameterInput.UpdateFloor();
            }
        }

        // The delegate is created on the first load and kept in the field, so later loads reuse
        // the same instance.
        if (applyFluidToLeft == null)
            applyFluidToLeft = new Action<Fluid, FluidPicker>(ApplyFluidAccess);
        var SetStockFluidUIAction = applyFluidToLeft;

        Fluid tankFluid = model.TankSideFluid;
        SetStockFluidUIAction(tankFluid, this.fluidPrimary);

        Fluid platecoilFluid = model.PlatecoilSideFluid;
        SetStockFluidUIAction(platecoilFluid, this.fluidSecondary);

        // The concentrations are shown as text in their selectors after both fluid pickers are
        // filled.
        this.bulkSelector.Text = tankFluid.Concentration.ToString();
        this.ambientTypeSelector.Text = platecoilFluid.Concentration.ToString();

        if (model.IsHeating)
        {
            this.heatingRadio.Checked = true;
            this.coolingRadio.Checked = false;
        }
        else
        {
            this.heatingRadio.Checked = false;
            this.coolingRadio.Checked = true;
        }

        // When the model has no production location, the combo falls back to the entry whose value
        // is 1.
        if (model.ProductionLocation == null)
        {
            this.locationCombo.SelectedValue = 1;
        }
        else
        {
            this.locationCombo.SelectedItem = model.ProductionLocation;
        }

        this.materialCombo.Text = model.PlateMaterialName;

        //Material Code
        FillSelector(this.platecoilHolder, model.PlateMatlCode);

        //Thickness
        FillSelector(this.plateThicknessSelector, model.PlateThickness);

        // PlateSize is a bitmask of the chosen plate lengths, and -1 means none was chosen. The
        // guard matters because -1 has every bit set and would tick every entry. Index 0 is
        // skipped. An entry is ticked when all bits of its Multiplier are set in the mask. For
        // example, with a mask of 6, Multiplier 4 gives 4 & 6 = 4 and is ticked, while Multiplier
        // 1 gives 1 & 6 = 0 and is not.
        if (model.PlateSize != -1)
        {
            for (int i = 1; i < this.widthList.Items.Count; i++)
            {
                var item = this.widthList.Items[i] as PlatecoilCatalog.PlateDimension;
                if (item.Multiplier == (item.Multiplier & model.PlateSize))
                {
                    this.widthList.SetItemChecked(i, true);
                }
            }
        }

        // Same bitmask test as above, applied to the second list with PlateWidth. Here too -1
        // means nothing was chosen.
        if (model.PlateWidth != -1)
        {
            for (int i = 1; i < this.heightList.Items.Count; i++)
            {
                var item = this.heightList.Items[i] as PlatecoilCatalog.PlateDimension;
                if (item.Multiplier == (item.Multiplier & model.PlateWidth))
                {
                    this.heightList.SetItemChecked(i, true);
                }
            }
        }

        // UpdateFloor is called right after each design value is assigned, and only when the model
        // has that value.
        if (model.DesignTemperature != null)
        {
            this.designTemperatureInput.SelectedItem = (Temperature)model.DesignTemperature;
            this.designTemperatureInput.UpdateFloor();
        }

        if (model.DesignPressure != null)
        {
            this.pressureInput.SelectedItem = (Pressure)model.DesignPressure;
            this.pressureInput.UpdateFloor();
        }

        // Like the tank shape, HTXType is 1-based, so 1 selects index 0.
        this.flowSelector.SelectedIndex = model.HTXType - 1;

        this.customerInfoEditor.ResetFields();

        // For a known customer, the view model is built from the model, the reference number goes
        // through ChangeCustomerId with false, and IsLoaded is set before the fields are redrawn.
        // Without a customer, an empty unloaded view model is used and the help link shows the
        // not-specified text.
        if (model.Customer != null)
        {

            this.customerInfoEditor.Data = new CustomerInfoViewModel(model.Customer);
            this.customerInfoEditor.Data.ChangeCustomerId(model.Customer.ReferenceNumber, false);
            this.customerInfoEditor.Data.IsLoaded = true;
            this.customerInfoEditor.RefreshFields();

        }
        else
        {
            this.customerInfoEditor.Data = new CustomerInfoViewModel();
            this.customerInfoEditor.Data.IsLoaded = false;
            this.customerInfoEditor.RefreshFields();

            this.helpLink.Text = StringTable.Customer_NotSpecified;
        }

        // The run identity is taken from pi only when it carries a positive InputId; otherwise the
        // unit code and input id are reset to empty and 0.
        if (pi != null && pi.InputId > 0)
        {
            this.unitCode = pi.UserName;
            this.DisplayCode = pi.RunNumber;
            this.inputId = pi.InputId;
        }
        else
        {
            this.unitCode = string.Empty;
            this.inputId = 0;
        }

        isFirstLoad = false;

        // The argument to RefreshResults depends only on whether pi has a positive run number. A
        // null pi takes the second branch.
        if (pi != null && pi.RunNumber > 0)
        {
            RefreshResults(false);
        }
        else
        {
            RefreshResults(true);
        }


        // The plate thickness handler is called directly, with a null sender and a new
        // CancelEventArgs, after the plate code and size selections are in place.
        RefreshPlateThicknesses(null, new CancelEventArgs());
        this.RecalculateInputs(false, false);
    }

    /// <summary>
    /// Loads a remoting PlatecoilInput. Each stored number is in one fixed base unit: metres,
    /// kelvin, cubic metres, metres per second, seconds, watts, kilograms or cubic metres per
    /// second, or gauge pascals. Each number is converted into the unit named by its companion unit
    /// enum before it is shown. For example, 1.5 stored with a millimetre length unit is shown as
    /// 1500 mm.
    /// </summary>
    internal void LoadPlatecoilInput(PlatecoilInput input)
    {
        isFirstLoad = true;

        this.immersionRadio.Checked = input.isImmersion;
        this.indirectRadio.Checked = !input.isImmersion;

        this.heatEnabledCheck.Checked = !input.isTankCovered;

        this.conversionHolder.SelectedIndex = (int)input.tankTypeEnum - 1;

        this.dimension1Input.SelectedItem = new Length((LengthType)input.dim1UnitEnum, Length.Convert(LengthType.Meter, (LengthType)input.dim1UnitEnum, (double)input.dim1));

        this.diameterControl.SelectedItem = new Length((LengthType)input.dim2UnitEnum, Length.Convert(LengthType.Meter, (LengthType)input.dim2UnitEnum, (double)input.dim2));

        bool hasDim3 = input.dim3 != null;
        // The third dimension is used only when it is present and not zero. For the tank shape at
        // index 0, dimensions 1 and 3 are swapped: the third control gets dim1 and the first
        // control gets dim3, overriding the assignment just made.
        if (hasDim3 && input.dim3.Value != 0)
        {
            this.dimension3Input.SelectedItem = new Length((LengthType)input.dim3UnitEnum, Length.Convert(LengthType.Meter, (LengthType)input.dim3UnitEnum, (double)input.dim3));
            if (conversionHolder.SelectedIndex == 0)
            {
                this.dimension3Input.SelectedItem = new Length((LengthType)input.dim1UnitEnum, Length.Convert(LengthType.Meter, (LengthType)input.dim1UnitEnum, (double)input.dim1));
                this.dimension1Input.SelectedItem = new Length((LengthType)input.dim3UnitEnum, Length.Convert(LengthType.Meter, (LengthType)input.dim3UnitEnum, (double)input.dim3));
            }
        }

        if (input.fluidHeight != null)
        {
            this.flangeLengthInput.Focus();
            this.flangeLengthInput.SelectedItem = new Length((LengthType)input.fluidHeightUnitEnum, Length.Convert(LengthType.Meter, (LengthType)input.fluidHeightUnitEnum, (double)input.fluidHeight));
        }
        // The value is converted into the stored unit before that unit is selected on the control,
        // so the number and the unit agree once both are set.
        if (input.fluidVolume != null)
        {
            this.volumeInput.ForeColor = System.Windows.Forms.Control.DefaultForeColor;
            this.volumeInput.Font = System.Windows.Forms.Control.DefaultFont;
            this.volumeInput.Value = Volume.Convert(VolumeType.CubicMeters, (VolumeType)input.fluidVolumeUnitEnum, (double)input.fluidVolume);
            this.volumeInput.SelectedVolumeType = (VolumeType)input.fluidVolumeUnitEnum;
        }
        this.flowEnabledCheck.Checked = input.isInsulated;
        this.temperatureInput.Value = Temperature.Convert(TemperatureType.Kelvin, (TemperatureType)input.ambientTemperatureUnitEnum, (double)input.ambientTemperature);
        this.temperatureInput.SelectedTemperatureType = (TemperatureType)input.ambientTemperatureUnitEnum;
        if (input.airVelocity != null)
        {
            this.velocityInput.Value = Velocity.Convert(VelocityType.MeterPerSec, (VelocityType)input.airVelocityUnitEnum, (double)input.airVelocity);
            this.velocityInput.SelectedVelocityType = (VelocityType)input.airVelocityUnitEnum;
        }
        this.bulkTemperatureInput.Value = Temperature.Convert(TemperatureType.Kelvin, (TemperatureType)input.tankEndingTemperatureUnitEnum, (double)input.tankEndingTemperature);
        this.bulkTemperatureInput.SelectedTemperatureType = (TemperatureType)input.tankEndingTemperatureUnitEnum;

        HxResistance measOperatingCoefficientOrFoulingResistance = new Measurements.HxResistance(CurrentUnitSystem.DefaultFoulingResistance);

        // The fouling factor is used only when both the value and its unit enum are present. It is
        // taken as stored, with no base-unit conversion, unlike the other measurements.
        if (input.foulingFactor != null && input.foulingFactorUnitEnum != null)
        {
            measOperatingCoefficientOrFoulingResistance.Value = (double)input.foulingFactor;
            measOperatingCoefficientOrFoulingResistance.MeasurementUOM = (HxResistanceType)input.foulingFactorUnitEnum;
            this.foulingResistanceInput.SelectedItem = measOperatingCoefficientOrFoulingResistance;
        }

        this.defaultCheckBox.Checked = input.isHeatCoolApplication;
        if (input.isHeatCoolApplication)
        {
            this.timeInput.Value = Time.Convert(TimeType.Second, (TimeType)input.heatUpCoolDownPeriodUnitEnum, (double)input.heatUpCoolDownPeriod);
            this.timeInput.SelectedTimeType = (TimeType)input.heatUpCoolDownPeriodUnitEnum;
            this.ambientTemperatureInput2.Value = Temperature.Convert(TemperatureType.Kelvin, (TemperatureType)input.startingTemperatureUnitEnum, (double)input.startingTemperature);
            this.ambientTemperatureInput2.SelectedTemperatureType = (TemperatureType)input.startingTemperatureUnitEnum;
        }

        this.dualFlowCheck.Checked = input.isMaintain;
        // Mass and volume flow share one field. Unit enums up to 12 are read as MassFlowType, and
        // larger ones as VolumeFlowType and converted from cubic metres per second. The throughput
        // temperature is loaded only when a flow rate exists.
        if (input.thruputMassFlowRate != null)
        {
            if (input.thruputMassFlowRateUnitEnum <= 12)
            {
                this.flowInput.SelectedItem = new MassFlow((MassFlowType)input.thruputMassFlowRateUnitEnum, MassFlow.Convert(MassFlowType.KiloGramsPerSec, (MassFlowType)input.thruputMassFlowRateUnitEnum, (double)input.thruputMassFlowRate));
            }
            else
            {
                this.flowInput.SelectedItem = new VolumeFlow((VolumeFlowType)input.thruputMassFlowRateUnitEnum, VolumeFlow.Convert(VolumeFlowType.CubicMetersPerSec, (VolumeFlowType)input.thruputMassFlowRateUnitEnum, (double)input.thruputMassFlowRate));
            }

            this.finalTemp.SelectedItem = new Temperature((TemperatureType)input.thruputTemperatureUnitEnum, Temperature.Convert(TemperatureType.Kelvin, (TemperatureType)input.thruputTemperatureUnitEnum, (double)input.thruputTemperature));
        }

        this.midTemp.SelectedItem = new Temperature((TemperatureType)input.platecoilInletTemperatureUnitEnum, Temperature.Convert(TemperatureType.Kelvin, (TemperatureType)input.platecoilInletTemperatureUnitEnum, (double)input.platecoilInletTemperature));
        this.ambientTemperatureInput.SelectedItem = new Temperature((TemperatureType)input.platecoilOutletTemperatureUnitEnum, Temperature.Convert(TemperatureType.Kelvin, (TemperatureType)input.platecoilOutletTemperatureUnitEnum, (double)input.platecoilOutletTemperature));
        if (input.loadOverride != null)
        {
            this.heatInputSecond.SelectedItem = new HeatUnit((HeatUnitType)input.loadOverrideUnitEnum, HeatUnit.Convert(HeatUnitType.Watts, (HeatUnitType)input.loadOverrideUnitEnum, (double)input.loadOverride));
        }
        if (input.additionaload != null)
        {
            this.additionalLoadInput.SelectedItem = new HeatUnit((HeatUnitType)input.additionaloadUnitEnum, HeatUnit.Convert(HeatUnitType.Watts, (HeatUnitType)input.additionaloadUnitEnum, (double)input.additionaload));
        }
        if (input.isAgitated)
        {
            this.optionsCheck.Checked = true;
            // A missing impeller diameter clears the control, and UpdateFloor runs only when a
            // diameter was set.
            this.impellerDiameterInput.SelectedItem = input.impellerDiameter == null ? null : new Length((LengthType)input.impellerDiameterUnitEnum, Length.Convert(LengthType.Meter, (LengthType)input.impellerDiameterUnitEnum, (double)input.impellerDiameter));
            // The rotation speed is cast to int before it becomes text, so any fractional part is
            // dropped; for example, 120.7 shows as "120".
            this.impellerSpeedBox.Text = ((int)input.impellerRotationSpeed).ToString();
            if (input.impellerDiameter != null)
            {
                this.impellerDiameterInput.UpdateFloor();
            }
        }

        if (applyFluidToRight == null)
            applyFluidToRight = new Action<Fluid, FluidPicker>(ApplyFluidAccessAlt);
        var SetStockFluidUIAction = applyFluidToRight;

        // ConvertFluid is called with false for the tank side and true for the platecoil side. A
        // side whose conversion yields null leaves its fluid picker and concentration text
        // untouched.
        Fluid tankFluid = ConvertFluid(input.tankSide, false);
        if (tankFluid != null)
        {
            SetStockFluidUIAction(tankFluid, this.fluidPrimary);
            this.bulkSelector.Text = tankFluid.Concentration.ToString();
        }

        Fluid platecoilFluid = ConvertFluid(input.platecoilSide, true);
        if (platecoilFluid != null)
        {
            SetStockFluidUIAction(platecoilFluid, this.fluidSecondary);
            this.ambientTypeSelector.Text = platecoilFluid.Concentration.ToString();
        }

        // The certification value is applied as an index here and again as a SelectedValue after
        // the plate lists are ticked.
        this.materialCombo.SelectedIndex = (int)input.certificationEnumValue;

        // The material code and thickness are selected by value. LoadInput instead uses
        // FillSelector on lists.
        this.platecoilHolder.SelectedValue = input.platecoilMatlCode;
            
        this.plateThicknessSelector.SelectedValue = input.platecoilThicknessId;

        // Same bitmask test as in LoadInput: -1 skips the list, and an entry is ticked when its
        // Multiplier's bits are all set in the stored value.
        if (input.platecoilLength != -1)
        {
            for (int i = 1; i < this.widthList.Items.Count; i++)
            {
                var item = this.widthList.Items[i] as PlatecoilCatalog.PlateDimension;
                if (item.Multiplier == (item.Multiplier & input.platecoilLength))
                {
                    this.widthList.SetItemChecked(i, true);
                }
            }
        }

        if (input.platecoilWidth != -1)
        {
            for (int i = 1; i < this.heightList.Items.Count; i++)
            {
                var item = this.heightList.Items[i] as PlatecoilCatalog.PlateDimension;
                if (item.Multiplier == (item.Multiplier & input.platecoilWidth))
                {
                    this.heightList.SetItemChecked(i, true);
                }
            }
        }

        this.materialCombo.SelectedValue = input.certificationEnumValue;


        if (input.designTemperature != null)
        {
            this.designTemperatureInput.SelectedItem = new Temperature((TemperatureType)input.designTemperatureUnitEnum, Temperature.Convert(TemperatureType.Kelvin, (TemperatureType)input.designTemperatureUnitEnum, (double)input.designTemperature));
            this.designTemperatureInput.UpdateFloor();
        }

        if (input.designPressure != null)
        {
            this.pressureInput.SelectedItem = new Pressure((PressureType)input.designPressureUnitEnum, Pressure.Convert(PressureType.PascalsGauge, (PressureType)input.designPressureUnitEnum, (double)input.designPressure));
            this.pressureInput.UpdateFloor();
        }

        this.flowSelector.SelectedIndex = (int)input.styleEnumValue - 1;

        this.customerInfoEditor.ResetFields();

        // Any single non-null customer field is enough to build a loaded customer view model.
        // Inside it, each null field becomes an empty string.
        if (input.city != null
            || input.companyName != null
            || input.email != null
            || input.fax != null
            || input.firstName != null
            || input.lastName != null
            || input.middleName != null
            || input.phone != null
            || input.state != null
            || input.zip != null
            || input.country != null
            || input.customerReferenceNumber != null
            || input.addressLine1 != null
            || input.addressLine2 != null)
        {
            this.customerInfoEditor.Data = new CustomerInfoViewModel()
            {
                City = input.city == null ? String.Empty : input.city,
                CompanyName = input.companyName == null ? String.Empty : input.companyName,
                Rfq = input.customerReferenceNumber == null ? String.Empty : input.customerReferenceNumber,
                LastName = input.lastName == null ? String.Empty : input.lastName,
                MiddleName = input.middleName == null ? String.Empty : input.middleName,
                FirstName = input.firstName == null ? String.Empty : input.firstName,
                Fax = input.fax == null ? String.Empty : input.fax,
                Email = input.email == null ? String.Empty : input.email,
                Phone = input.phone == null ? String.Empty : input.phone,
                State = input.state == null ? String.Empty : input.state,
                Zip = input.zip == null ? String.Empty : input.zip,
                CountryName = input.country == null ? String.Empty : input.country,
                IsLoaded = true
            };

            // Two address entries are appended. A missing line is added as an empty string, so the
            // second line keeps its position.
            if (input.addressLine1 != null)
                this.customerInfoEditor.Data.AddressLines.Add(input.addressLine1);
            else
                this.customerInfoEditor.Data.AddressLines.Add(String.Empty);

            if (input.addressLine2 != null)
                this.customerInfoEditor.Data.AddressLines.Add(input.addressLine2);
            else
                this.customerInfoEditor.Data.AddressLines.Add(String.Empty);

            if(input.customerReferenceNumber != null)
                this.customerInfoEditor.Data.ChangeCustomerId(input.ralriroPHEReferenceNumber,false);

            this.customerInfoEditor.Data.IsLoaded = true;

            this.customerInfoEditor.RefreshFields();
        }
        else
        {
            this.customerInfoEditor.Data = new CustomerInfoViewModel();
            this.customerInfoEditor.Data.IsLoaded = false;
            this.customerInfoEditor.RefreshFields();
            this.helpLink.Text = StringTable.Customer_NotSpecified;
        }
        // Here the display code comes from the input id. When the id is not positive, the unit
        // code and display code are reset to empty and 0.
        if (input.inputId.Value > 0)
        {
            this.unitCode = input.userName;
            this.DisplayCode = input.inputId.Value;
        }
        else
        {
            this.unitCode = string.Empty;
            this.DisplayCode = 0;
        }

        // This path only recalculates inputs. RefreshResults and RefreshPlateThicknesses are not
        // called here, unlike in LoadInput.
        isFirstLoad = false;
        this.RecalculateInputs(false, false);
    }

    /// <summary>
    /// Selects the first list item when the list has entries. For an empty list it falls back to
    /// index 0 of the combo box.
    /// </summary>
    private void FillSelector<T>(BindableComboBox selector, List<T> items)
    {
        if (items.Count > 0)
        {
            selector.SelectedItem = items[0];
            return;
        }
        selector.SelectedIndex = 0;
    }
}
