/*
 * Turns the form's inputs into sizing data and lets other threads read or update the form's state.
 * BuildSizingData reads a fluid selector, option checkboxes, pressure and temperature controls,
 * code combo boxes and a FluidInputPanel into a new ChannelSpec. When the chosen fluid is flagged
 * IsFluidHackSteam, it swaps in a special fluid with fixed vapor fractions and sets the shared
 * ActiveFluid and ActiveFluidIndex. CalculateTemperatureInterval derives a log-mean temperature
 * difference from four temperatures. The run-type read and the input updates are routed through
 * the UI thread, by Invoke or by UIContext.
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
using CheckBox = System.Windows.Forms.CheckBox;

public partial class HeatExchangerForm : PersistStateForm, IConversionView
{
    #region Methods

    /// <summary>
    /// Converts all four temperatures to Celsius and takes absolute differences; counter-current
    /// pairs hot1 with cold2 and coldOut with hotOut, and any other direction pairs hot1 with
    /// hotOut and coldOut with cold2.
    /// </summary>
    private static TemperatureInterval CalculateTemperatureInterval(Common.FlowDirectionFluid flowDirection, Temperature tempHot1, Temperature tempColdOut, Temperature tempHotOut, Temperature tempCold2)
    {
        double deltaTLo;
        double deltaTHi;

        switch (flowDirection)
        {
            case Common.FlowDirectionFluid.CounterCurrent:
                deltaTLo = Math.Abs(tempHot1.Convert(TemperatureType.Celsius) - tempCold2.Convert(TemperatureType.Celsius));
                deltaTHi = Math.Abs(tempColdOut.Convert(TemperatureType.Celsius) - tempHotOut.Convert(TemperatureType.Celsius));
                break;
            default:
                deltaTLo = Math.Abs(tempHot1.Convert(TemperatureType.Celsius) - tempHotOut.Convert(TemperatureType.Celsius));
                deltaTHi = Math.Abs(tempColdOut.Convert(TemperatureType.Celsius) - tempCold2.Convert(TemperatureType.Celsius));
                break;
        }

        // Log-mean formula, e.g. deltaTLo 30 and deltaTHi 10 give 20 / ln 3 ≈ 18.2; when the two
        // are within 1e-6 the log would be near zero, so deltaTLo itself is returned.
        if (Math.Abs(deltaTLo - deltaTHi) > 1e-6)
            return new TemperatureInterval(TemperatureIntervalType.Celsius, (deltaTLo - deltaTHi) / Math.Log(deltaTLo / deltaTHi));

        return new TemperatureInterval(TemperatureIntervalType.Celsius, deltaTLo);
    }

    /// <summary>
    /// Copies batch side, time and volume from the current batch input onto the given
    /// specification.
    /// </summary>
    private void ApplyResultValues(ExchangerSpecification value)
    {
        ExchangerParameters parameters = ConversionState.batchState.CurrentInput;
        value.BatchSide = parameters.Side;
        value.BatchTime = parameters.Time;
        value.BatchSize = parameters.Volume;
    }

    /// <summary>
    /// Static, so ActiveFluid, ActiveFluidIndex and IsMetricMode used below are static members too.
    /// </summary>
    private static ChannelSpec BuildSizingData(FluidSelector fluid, CaptionLabel lblConcentration, CheckBox cbTrueVapor, CheckBox cbTrueCondensate,
        PressureUserControl upcThermoMechanicalPressure,
        TemperatureUserControl utcThermoMechanicalTemperature, ComboBoxHost cboSelectedGaskethMatlCode, PressureUserControl upcSelectedPressureDrop,
        ConcentrationControl cboSelectedCSA, ConcentrationControl cboSelectedSheetMatlCode, ConcentrationControl cboSelectedTemperatureClassLower,
        ConcentrationControl cboSelectedCoverType, PressureUserControl upcSelectedBreachPressure, ComboBoxHost cboNozzleDiameterInlet,
        ComboBoxHost cboNozzleTypeInlet, ComboBoxHost cboNozzleMatlCodeInlet, CheckBox isHighCounterDiffusion, FluidInputPanel sip, int designFluidSide)
    {
        var designFluid = fluid.SelectedFluid.Clone();

        // An open pressure value is replaced by 0 kPa gauge; the same pressure later becomes
        // sm.OperatingPressure.
        designFluid.OperatingPressure = sip.PressureValue.Value.IsValueOpen
            ? new Pressure(PressureType.KilopascalsGauge, 0d)
            : sip.PressureValue.Value;

        // Concentration is only parsed when the label holds text; text that does not parse leaves
        // the fluid's concentration as it was.
        if (lblConcentration.ValueLength > 0)
        {
            double result;

            if (double.TryParse(lblConcentration.Text, out result))
                designFluid.Concentration = result;
        }

        ChannelSpec sm = new ChannelSpec();

        sm.TrueVapor = cbTrueVapor.Checked;
        sm.TrueCondensate = cbTrueCondensate.Checked;

        sm.MechanicalPressure = upcThermoMechanicalPressure.SelectedPressure;
        sm.MechanicalTemperature = utcThermoMechanicalTemperature.SelectedTemperature;

        sm.DesignFluid = designFluid;

        sm.AllowedPressureDrop = upcSelectedPressureDrop.SelectedPressure;
        sm.TemperatureClassLower = (int)cboSelectedTemperatureClassLower.Value;
        sm.CoverType = (int)cboSelectedCoverType.Value;
        sm.CsaCode = (int)cboSelectedCSA.Value;
        sm.SheetMaterialCode = (int)cboSelectedSheetMatlCode.Value;

        sm.OperatingPressure = designFluid.OperatingPressure;
        sm.BreachPressure = upcSelectedBreachPressure.SelectedPressure;
        sm.IsSecondMode = sip.IsSecondMode;

        // High counter diffusion forces both flags on, overriding the checkbox values set above.
        if (isHighCounterDiffusion.Checked)
        {
            sm.TrueVapor = true;
            sm.TrueCondensate = true;
        }

        // In this branch the design fluid becomes the first fluid matching IsSpecialFluid (First
        // throws if none match), and its pressure is the dew pressure at the inlet temperature,
        // which is why pressure is marked known.
        if (designFluid.IsFluidHackSteam)
        {
            ActiveFluid = designFluid;
            ActiveFluidIndex = designFluidSide;
            sm.DesignFluid = (Fluids.Fluid)SeldalixFluid.GetFluids().First(IsSpecialFluid);

            sm.DesignFluid.OperatingPressure = sm.DesignFluid.GetDewPressure((Temperature)sip.InletTemperatureValue);
            sm.IsPressureKnown = true;
            sm.IsSecondMode = true;
            sm.SideTemperature = (Temperature)new ComputedValue<Temperature>((Temperature)sip.InletTemperatureValue, true);
            sm.IsSideTemperatureKnown = true;

            // Both vapor fractions are 1 when the side is matched and 0 otherwise, e.g. a matched
            // side gives saturated vapor at inlet and outlet.
            sm.InletVaporFraction = (VaporFraction)new ComputedValue<VaporFraction>(new VaporFraction(VaporFractionType.Mass, sip.IsSideMatched ? 1d : 0d), true);
            sm.IsInletVaporFractionKnown = true;

            sm.OutletVaporFraction = (VaporFraction)new ComputedValue<VaporFraction>(new VaporFraction(VaporFractionType.Mass, sip.IsSideMatched ? 1d : 0d), true);
            sm.IsOutletVaporFractionKnown = true;
        }
        else
        {
            // Outside that branch, each known flag mirrors whether the panel holds a value.
            sm.InletVaporFraction = sip.VaporFractionValue.Value;
            sm.IsInletVaporFractionKnown = sip.VaporFractionValue.HasValue;

            sm.OutletVaporFraction = sip.OutletVaporFractionValue.Value;
            sm.IsOutletVaporFractionKnown = sip.OutletVaporFractionValue.HasValue;

            sm.IsPressureKnown = sip.PressureValue.HasValue;
        }

        // A gasket code is added only in non-metric mode and only when the selected entry is a
        // GasketMatlCode.
        if (!IsMetricMode && cboSelectedGaskethMatlCode.SelectedEntry is GasketMatlCode)
            sm.GasketMatlCode.Add(cboSelectedGaskethMatlCode.SelectedEntry as GasketMatlCode);

        // Each nozzle list gets an entry only when the selection has the expected type and is not
        // a default code; otherwise the list is left untouched.
        var isDiameterChkPassed = cboNozzleDiameterInlet.SelectedEntry as NominalSize;
        if (isDiameterChkPassed != null && !DefaultChecks.IsDefaultCode(isDiameterChkPassed))
            sm.NozzleDiameterInlet.Add(isDiameterChkPassed);

        var cCodeChkPassed = cboNozzleTypeInlet.SelectedEntry as ConnectionCode;
        if (cCodeChkPassed != null && !DefaultChecks.IsDefaultCode(cCodeChkPassed))
            sm.NozzleTypeInlet.Add(cCodeChkPassed);


        var matlChkPassed = cboNozzleMatlCodeInlet.SelectedEntry as GuiMetalMatlCode;
        if (matlChkPassed != null && !DefaultChecks.IsDefaultCode(matlChkPassed))
            sm.NozzleMatlCodeInlet.Add((MetalMatlCode)matlChkPassed);

        sm.InletTemperature = sip.InletTemperatureValue.Value;
        sm.IsInletTemperatureKnown = sip.InletTemperatureValue.HasValue;
        sm.OutletTemperature = sip.OutletTemperatureValue.Value;
        sm.IsOutletTemperatureKnown = sip.OutletTemperatureValue.HasValue;

        // The panel's flow may be mass or volume; both forms are computed with a density from the
        // design fluid and the temperatures, but only the form the user entered is marked known,
        // e.g. an entered MassFlow gives IsMassFlowKnown true and IsVolumeFlowKnown false.
        var tmpMassFlow = sip.FlowValue.Value;
        var tmpIsMassVarying = sip.FlowValue.HasValue;
        var tmpFluidDensity = PlateExchangerCalculator.GetFluidDensity(designFluid, sm.InletTemperature, sm.InletVaporFraction, sm.OutletTemperature);
        sm.VolumeFlow = Flow.ConvertToVolumeFlow(tmpMassFlow, tmpFluidDensity);
        sm.MassFlow = Flow.ConvertToMassFlow(tmpMassFlow, tmpFluidDensity);
        sm.IsVolumeFlowKnown = !(tmpMassFlow is VolumeFlow) ? false : tmpIsMassVarying;
        sm.IsMassFlowKnown = !(tmpMassFlow is MassFlow) ? false : tmpIsMassVarying;

        // The special steam branch already set the side temperature from the inlet temperature, so
        // only other fluids take it from the panel.
        if (!designFluid.IsFluidHackSteam)
        {
            sm.SideTemperature = sip.TemperatureOfSide.Value;
            sm.IsSideTemperatureKnown = sip.TemperatureOfSide.HasValue;
        }
        return sm;
    }

    #endregion

    /// <summary>
    /// Falls back to ASME when no standard is selected.
    /// </summary>
    private HxData.Model.EngineeringStandards Certification => engineeringStandardInput.SelectedItemValue != null ? (HxData.Model.EngineeringStandards)engineeringStandardInput.SelectedItemValue : HxData.Model.EngineeringStandards.ASME;

    private HxData.Model.ProductionLocation ProductionLocation => (HxData.Model.ProductionLocation)productionLocationBox.SelectedItem;

    /// <summary>
    /// The checked radio selects Tema; otherwise Asme.
    /// </summary>
    private FlowArrangement SelectedCalculationMode => ascendingRadio.Checked ? FlowArrangement.Tema : FlowArrangement.Asme;

    public Common.RunType CurrentRunType
    {
        get { return currentRunType; }
        set { currentRunType = value; }
    }

    /// <summary>
    /// Lets worker threads read the mode selector without touching the control off its own thread.
    /// </summary>
    private Common.RunType ThreadSafeRunType => ReadRunTypeOnUiThread();

    private Common.RunType ReadRunTypeOnUiThread()
    {
        // Off the UI thread, the method re-runs itself there through Invoke and waits for the
        // result; with no selection it returns Rating.
        if (InvokeRequired)
            return (Common.RunType)Invoke(new Func<Common.RunType>(ReadRunTypeOnUiThread));

        return ModeSelector.SelectedItemValue != null
            ? (Common.RunType)ModeSelector.SelectedItemValue
            : Common.RunType.Rating;
    }

    /// <summary>
    /// Converts the velocity from the given unit to the database unit and rounds it to six decimal
    /// places.
    /// </summary>
    private double ConvertVelocityToDatabase(VelocityType value, double velocity)
    {
        return Math.Round(Measurement<VelocityType, Velocity>.Convert(Measurement<VelocityType, Velocity>.GetDatabaseUOM(), value, velocity), 6);
    }

    /// <summary>
    /// Post queues the handler on the UI context and returns without waiting for it to run.
    /// </summary>
    internal void PostInputUpdate(ExchangerSpecification core, InputInfo value0)
    {
        ApplyInputHandler handler = new ApplyInputHandler();
        handler.Owner = this;
        handler.Info = value0;
        handler.Input = core;
        UIContext.Post(new SendOrPostCallback(handler.ApplyInputInfo), null);
    }

    /// <summary>
    /// Send runs the batch handler on the UI context and blocks the caller until it finishes.
    /// </summary>
    internal void SendInputUpdate(ExchangerSpecification core, InputInfo value0)
    {
        RunBatchInputHandler handler = new RunBatchInputHandler();
        handler.Owner = this;
        handler.Info = value0;
        handler.Input = core;
        UIContext.Send(new SendOrPostCallback(handler.RunBatchInput), null);
    }
}
