using Common;
using CustomCommon.Conversion;
using HxData.Model;
using Measurements;

/// <summary>
/// The side readers and the tightening-dimension match the plate-exchanger report's rows use, as
/// ReportBuilder has them for its report: each side reads its own control of a pair on the results
/// window.
/// </summary>
public static partial class ReportWriter2
{
    private delegate void SideValueGetter(HeatExchangerSide side, out double value, out string unit);

    /// <summary>
    /// What BuildExchangerReport's flow rows read: the results window's flow boxes, the output
    /// form's flow choice and the two sides of the calculation.
    /// </summary>
    private sealed class ReportContext
    {
        public SideValueGetter SteamValueGetter;
        public SideValueGetter DefaultValueGetter;
        public ExchangerDataForm ConversionControls;
        public OutputReportForm SteamOptionsSource;
        public ExchangerSpecification SideDataSet;

        /// <summary>The side's volume flow box: the first stream's, or the second's.</summary>
        public void ReadPrimaryMeasurement(HeatExchangerSide side, out double value, out string unit)
        {
            ReadSideMeasurement(side, ConversionControls.inletVolumeFlow, ConversionControls.outletVolumeFlow, out value, out unit);
        }

        /// <summary>The side's mass flow box.</summary>
        public void ReadAlternateMeasurement(HeatExchangerSide side, out double value, out string unit)
        {
            ReadSideMeasurement(side, ConversionControls.inletMassFlow, ConversionControls.outletMassFlow, out value, out unit);
        }

        /// <summary>
        /// The output form's first flow choice (the mass flow) forces the default reader for every
        /// side. Otherwise the steam reader is used only when the side is not two-phase and its
        /// fluid is not steam.
        /// </summary>
        public void ReadSideValue(HeatExchangerSide side, out double value, out string unit)
        {
            if (SteamOptionsSource.UseVolumeFlow)
            {
                DefaultValueGetter(side, out value, out unit);
                return;
            }
            if (SideDataSet.Sides[(int)side].IsTwoPhase || SideDataSet.Sides[(int)side].Fluid.IsFluidHackSteam)
            {
                DefaultValueGetter(side, out value, out unit);
                return;
            }
            SteamValueGetter(side, out value, out unit);
        }
    }

    /// <summary>The first side reads the first control; any other side the second.</summary>
    private static void ReadSideMeasurement(HeatExchangerSide side, MeasurementUserControl firstControl, MeasurementUserControl secondControl, out double value, out string unit)
    {
        if (side == HeatExchangerSide.Side1)
        {
            ConvertSelectedMeasure(firstControl, out value, out unit);
            return;
        }
        ConvertSelectedMeasure(secondControl, out value, out unit);
    }

    private static void GetPressureLabels(HeatExchangerSide side, MeasurementUserControl firstControl, MeasurementUserControl secondControl, string format, PressureType pressureType, out string text, out string unit)
    {
        if (side == HeatExchangerSide.Side1)
        {
            FormatSelectedPressureUnits(firstControl, format, pressureType, out text, out unit);
            return;
        }
        FormatSelectedPressureUnits(secondControl, format, pressureType, out text, out unit);
    }

    /// <summary>
    /// The run type's label when the calculation is of that kind, else the other label; forContinuous
    /// selects the continuous pair (any run that is not a batch) or the batch pair.
    /// </summary>
    private static string GetRunTypeLabel(ExchangerSpecification spec, bool forContinuous)
    {
        if (forContinuous)
        {
            return spec.RunType != RunType.Batch ? Localizer.LocalizedText019 : Localizer.LocalizedText124;
        }
        return spec.RunType == RunType.Batch ? Localizer.LocalizedText018 : Localizer.LocalizedText051;
    }

    /// <summary>Holds the design and the request the tightening-dimension lookup matches against.</summary>
    private sealed class ItemState
    {
        public ModelOutput PlateThicknessSource;
        public ExchangerSpecification LocationSource;

        /// <summary>
        /// A dimension matches only when it serves the request's production location and has the
        /// design's plate thickness id. Both fields must be set first.
        /// </summary>
        public bool IsMatchingDimension(HxData.Model.TighteningDimension dimension)
        {
            return dimension.HasProductionLocation(LocationSource.ProductionLocation) && dimension.plateThicknessId == PlateThicknessSource.Answer.PlateThickness.plateThicknessId;
        }
    }
}
